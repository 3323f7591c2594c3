/*
 * Carries a Fehlzeit list and two flags, Decline and LimitToSelection; both flags default to false
 * and the list to null.
 */
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.RequestObjects
{
    public class UrlaubsantragConfirmRequest
    {
        public List<Fehlzeit> Fehlzeits { get; set; }
        public bool Decline { get; set; }
        public bool LimitToSelection { get; set; }
    }
}
