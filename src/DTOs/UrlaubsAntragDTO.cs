/*
 * Carries only a list of Fehlzeit entities.
 */
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class UrlaubsAntragDTO
    {
        public List<Fehlzeit> Fehlzeits { get; set; }
    }
}
