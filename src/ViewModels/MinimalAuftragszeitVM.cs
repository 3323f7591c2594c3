/*
 * A flat row for one Auftragszeit. ZeitenHelper.BuildPzeAzeVM writes AuftragBezeichnung as
 * "Montage (Halle 2)" when a second description is present.
 */
using System;

namespace ZeiterfassungSDK.ViewModels
{
    public class MinimalAuftragszeitVM
    {
        public int AuftragszeitID { get; set; }
        public DateTime Start { get; set; }
        public DateTime? Ende { get; set; }
        public int Dauer { get; set; }
        public DateTime? Exportdatum { get; set; }
        public string AuftragAuftragsnummer { get; set; }
        public string AuftragBezeichnung { get; set; }
    }
}
