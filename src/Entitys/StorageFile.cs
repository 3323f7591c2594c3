/*
 * Entity class holding only the settable integer key StorageFileID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class StorageFile
    {
        public int StorageFileID { get; set; }
    }
}
