/*
 * Gives Device entities the standard repository behaviour with int keys.
 */
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Repositories;
public class DeviceRepository : RepositoryBase<DeviceRepository, int, Device> { }
