/*
 * Key plus Antragstatus; a new instance starts at Angetragen, the zero value.
 */
using ZeiterfassungSDK.Enums;

namespace ZeiterfassungSDK.Entitys
{
    public class Urlaubsantrag
    {
        public int UrlaubsantragID { get; set; }
        public Antragstatus Antragstatus { get; set; }
    }
}
