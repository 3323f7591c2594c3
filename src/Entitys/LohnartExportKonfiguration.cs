/*
 * Entity class holding only the integer key LohnartExportKonfigurationID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class LohnartExportKonfiguration
    {
        public int LohnartExportKonfigurationID { get; set; }
    }
}
