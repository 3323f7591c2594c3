/*
 * Lists the stored files as StorageFile entities and downloads the raw bytes of one file by name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZeiterfassungSDK.DependencyInjection.Base;
using ZeiterfassungSDK.Entitys;
using RestSharp;

namespace ZeiterfassungSDK.DependencyInjection.Modules.User
{
    public class StorageFileService : AuthenticatedServiceBase
	{
		public StorageFileService(AuthenticatedRestClient client) : base(client)
		{
		}

		public async Task<List<StorageFile>> GetAllAsync()
		{
			var webRequest = new RestRequest("StorageFile");
			var webResponse = await this.RestClient.ExecuteAsync<List<StorageFile>>(webRequest);
			return webResponse.IsSuccessful ? webResponse.Data : null;
		}

		public async Task<byte[]> Get(string filename)
		{
			var webRequest = new RestRequest($"StorageFile/download/{filename}");
			// Returns the body bytes without deserializing them. There is no IsSuccessful check
			// here, so the failure result is whatever DownloadDataAsync yields.
			return await this.RestClient.DownloadDataAsync(webRequest);
		}
	}
}
