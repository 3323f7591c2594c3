/*
 * One day of one employee, flattened for display. In the tests, BuildPzeAzeVM turns one PzeAzeDTO
 * day into one instance: MitarbeiterID and the Personalnummer come from the surrounding
 * PzeAzeDataDTO, and SumPZE 480 and SumAze 300 carry over unchanged. The lists hold that day's
 * absences, interruptions and row view models.
 */
using System;
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.ViewModels
{
    public class PzeAzeVM
    {
        public DateTime Datum { get; set; }
        public DateTime? StartZeit { get; set; }
        public DateTime? EndZeit { get; set; }
        public int MitarbeiterID { get; set; }
        public string MitarbeiterPersonalnummer { get; set; }
        public int SumAze { get; set; }
        public int SumPze { get; set; }
        public int Istzeit { get; set; }
        public bool Verteilt { get; set; }
        public bool VerteiltAusreichend { get; set; }
        public List<Fehlzeit> Fehlzeits { get; set; }
        public List<PersonalzeitUnterbrechung> PersonalzeitUnterbrechungs { get; set; }
        public List<MinimalPersonalzeitVM> MinimalPersonalzeitVMs { get; set; }
        public List<MinimalAuftragszeitVM> MinimalAuftragszeitVMs { get; set; }
    }
}
