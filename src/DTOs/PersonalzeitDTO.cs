/*
 * A reduced view of a Personalzeit: its ID, Start and Ende, taken from the gewertet values where
 * they exist.
 */
using System;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class PersonalzeitDTO
    {
        public PersonalzeitDTO()
        {
        }

        public PersonalzeitDTO(Personalzeit personalzeit)
        {
            PersonalzeitID = personalzeit.PersonalzeitID;
            // Falls back to the raw time only when the gewertet one is null, so Ende stays null
            // only when both ends are null.
            Start = personalzeit.GewertetStart ?? personalzeit.Start;
            Ende = personalzeit.GewertetEnde ?? personalzeit.Ende;
        }

        public int PersonalzeitID { get; set; }
        public DateTime Start { get; set; }
        public DateTime? Ende { get; set; }
    }
}
