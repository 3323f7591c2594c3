/*
 * Pairs a Notiz text with a list of UrlaubEintrag, which stays null until assigned.
 */
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.RequestObjects
{
    public class UrlaubsantragRequest
    {
        public string Notiz { get; set; }
        public List<UrlaubEintrag> UrlaubEintrags { get; set; }
    }
}
