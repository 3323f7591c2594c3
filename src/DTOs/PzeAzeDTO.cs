/*
 * One day of an employee's data. It holds the date, optional start and end times, and int sums for
 * AZE and PZE along with Istzeit. Two flags record Verteilt and VerteiltAusreichend separately. It
 * also carries lists of Fehlzeit, PersonalzeitUnterbrechung and the minimal Personalzeit and
 * Auftragszeit views for that day.
 */
using System;
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class PzeAzeDTO
    {
        public DateTime Datum { get; set; }
        public DateTime? StartZeit { get; set; }
        public DateTime? EndZeit { get; set; }
        public int SumAze { get; set; }
        public int SumPZE { get; set; }
        public int Istzeit { get; set; }
        public bool Verteilt { get; set; }
        public bool VerteiltAusreichend { get; set; }
        public List<Fehlzeit> Fehlzeits { get; set; }
        public List<PersonalzeitUnterbrechung> PersonalzeitUnterbrechungens { get; set; }
        public List<MinimalPersonalzeitDTO> MinimalPersonalzeitDTOs { get; set; }
        public List<MinimalAuftragszeitDTO> MinimalAuftragszeitDTOs { get; set; }
    }
}
