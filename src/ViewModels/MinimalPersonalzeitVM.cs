/*
 * A flat row for one Personalzeit with its rated times and duration. ZeitenHelper.BuildPzeAzeVM
 * stamps the employee's MitarbeiterPersonalnummer onto it, for example P3 in the tests.
 */
using System;

namespace ZeiterfassungSDK.ViewModels
{
    public class MinimalPersonalzeitVM
    {
        public int PersonalzeitID { get; set; }
        public DateTime? GewertetStart { get; set; }
        public DateTime? GewertetEnde { get; set; }
        public int GewertetDauer { get; set; }
        public DateTime? Exportdatum { get; set; }
        public string Bemerkung { get; set; }
        public string MitarbeiterPersonalnummer { get; set; }
        public string BuchungsgrundBezeichnung { get; set; }
    }
}
