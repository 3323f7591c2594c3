/*
 * Talks to the DATEV routes: it reads and stores the export settings and fetches a monthly export
 * as raw bytes that it writes to a file in the temp directory. All three calls send a RestObject
 * and poll its Processed flag every loopDelay. The export returns the path of the written file, or
 * null when no response arrives.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using ZeiterfassungSDK.Classes;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Enums;
using ZeiterfassungSDK.Extentions;
using ZeiterfassungSDK.Handler;
using ZeiterfassungSDK.Models;


namespace ZeiterfassungSDK.Repositories {
    public class DatevRepository : SingletonBase<DatevRepository> {
        public async Task<KonfigurationExportDatevSettings?> GetConfig() {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Datev/config",
                Method.Get));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                return JsonConvert.DeserializeObject<KonfigurationExportDatevSettings>(rObj.RestResponse!.Content!);
            }
            return default;
        }

        /// <summary>
        /// Posts the whole settings object. The result only reflects whether a response arrived.
        /// </summary>
        public async Task<bool> SetConfig(KonfigurationExportDatevSettings obj) {
            RestObject rObj = new RestObject(new RestRequest(Configuration.API_ROUTE + "Datev/config", Method.Post).AddJsonBody(obj));
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) await Task.Delay(loopDelay);
            return rObj.RestResponse != null;
        }

        public async Task<string?> ExportMonatsergebnis(DateTime monat, ExportSystem system) {
            // The formatted month is kept in a variable because it is used both in the route and
            // in the file name.
            string requestString = monat.ToZeiterfassungString(false);
            // The export system is sent as its integer enum value. This is the only request in
            // these files that sets a RequestTimeout (1200000) on its RestObject.
            RestObject rObj = new RestObject(new RestRequest($"{Configuration.API_ROUTE}Datev/export/monatsergebnis/{(int) system}/{requestString}",
                Method.Get)) {RequestTimeout = 1200000};
            RequestHandler.SendRequest(rObj);
            while (!rObj.Processed) {
                await Task.Delay(loopDelay);
            }
            if (rObj.RestResponse != null) {
                var tempPath = Path.GetTempPath();
                // The file gets a .dat extension by default, and Lexware exports get .csv instead.
                // For example, the same month yields Zeiterfassung_Export_<month>.csv for Lexware
                // and .dat for every other system.
                var tempFile = Path.Combine(tempPath, "Zeiterfassung_Export_" + requestString + ".dat");
                if (ExportSystem.Lexware == system) tempFile = Path.Combine(tempPath, "Zeiterfassung_Export_" + requestString + ".csv");
                // The old file is deleted first because File.OpenWrite does not truncate an
                // existing file, so a shorter export would otherwise leave stale trailing bytes.
                // Repeated exports for the same month and extension reuse this path.
                if (File.Exists(tempFile)) {
                    File.Delete(tempFile);
                }
                using (FileStream fs = File.OpenWrite(tempFile)) {
                    // Writes the raw response bytes unchanged; the body is not deserialized.
                    await fs.WriteAsync(rObj.RestResponse.RawBytes, 0, rObj.RestResponse.RawBytes.Length);
                }
                // The caller receives the path and is responsible for the file from then on;
                // nothing here deletes it.
                return tempFile;
            }
            return default;
        }
    }
}
