/*
 * A booking for one MitarbeiterID in which Start is always set and a null Ende marks it as still
 * open (the day overview then has no end time). The nullable Gewertet times are kept beside the
 * raw ones.
 */
using System;

namespace ZeiterfassungSDK.Entitys
{
    public class Personalzeit
    {
        public int PersonalzeitID { get; set; }
        public int MitarbeiterID { get; set; }
        public DateTime Start { get; set; }
        public DateTime? Ende { get; set; }
        public DateTime? GewertetDatum { get; set; }
        public DateTime? GewertetStart { get; set; }
        public DateTime? GewertetEnde { get; set; }
        public int? BuchungsgrundID { get; set; }
        public int DeviceID { get; set; }
        public string Bemerkung { get; set; }
    }
}
