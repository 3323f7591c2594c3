/*
 * Keeps the ID, Start and Dauer of a PersonalzeitUnterbrechung. The parameterless constructor
 * leaves all three at their defaults.
 */
using System;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class PersonalzeitUnterbrechungDTO
    {
        public PersonalzeitUnterbrechungDTO()
        {
        }

        /// <summary>
        /// Copies three value-typed fields, so later changes to the entity don't reach this DTO.
        /// </summary>
        public PersonalzeitUnterbrechungDTO(PersonalzeitUnterbrechung unterbrechung)
        {
            PersonalzeitUnterbrechungID = unterbrechung.PersonalzeitUnterbrechungID;
            Start = unterbrechung.Start;
            Dauer = unterbrechung.Dauer;
        }

        public int PersonalzeitUnterbrechungID { get; set; }
        public DateTime Start { get; set; }
        public int Dauer { get; set; }
    }
}
