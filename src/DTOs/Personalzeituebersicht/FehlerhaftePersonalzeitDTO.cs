/*
 * Pairs a Personalzeit entry with a nullable PersonalzeitErrors value; it has no logic.
 */
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.Enums;

namespace ZeiterfassungSDK.DTOs.Personalzeituebersicht
{
    public class FehlerhaftePersonalzeitDTO
    {
        public PersonalzeitErrors? PersonalzeitFehlertyp { get; set; }
        public Personalzeit Personalzeit { get; set; }

    }
}
