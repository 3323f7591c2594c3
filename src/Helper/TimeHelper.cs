/*
 * Converts typed time entries into signed minutes and maps day DTOs into view models. TimeHelper
 * accepts either decimal hours written with a comma or an "h:mm" string, and returns null when the
 * text does not match. ZeitenHelper turns a PzeAzeDataDTO into one PzeAzeVM per day.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZeiterfassungSDK.DTOs;
using ZeiterfassungSDK.Entitys;
using ZeiterfassungSDK.ViewModels;

namespace ZeiterfassungSDK.Helper
{
    public class TimeHelper
    {
        public static int? IndustrieTimespanStringToMinutes(string value)
        {
            // An empty or null entry counts as zero minutes rather than as invalid.
            if (string.IsNullOrEmpty(value))
                return 0;

            // The whole input must match, with at most two fraction digits.
            Regex zeiteneingabeRegex = new Regex(@"^[0-9]{1,}([,][0-9]{1,2})?$");
            // The sign is read and stripped first because the pattern allows digits only; a lone
            // "-" becomes empty and therefore returns null.
            bool IsNegative = value[0].Equals('-');

            if (IsNegative == true)
            {
                value = value.Substring(1, value.Length - 1);
            }

            if (zeiteneingabeRegex.IsMatch(value))
            {
                if (value.Contains(","))
                {
                    string[] Values = value.Split(',');

                    int ReturnValue = int.TryParse(Values[0], out int absolutHours) ? absolutHours * 60 : 0;

                    // The fraction is read as hundredths of an hour: "1,5" pads to "50", giving 60
                    // + 60 * 0.50 = 90. For "1,33" the fraction gives 19.8, which Convert.ToInt32
                    // rounds to 20, for 80 minutes.
                    if (int.TryParse(Values[1].PadRight(2, '0'), out int decimalHours))
                    {
                        ReturnValue += Convert.ToInt32(60 * decimal.Divide(decimalHours, 100));
                    }
                    // "-2,25" therefore gives -(120 + 15) = -135.
                    return IsNegative ? ReturnValue * -1 : ReturnValue;
                }
                else
                {
                    int ReturnValue = Convert.ToInt32(value) * 60;
                    return IsNegative ? ReturnValue * -1 : ReturnValue;
                }
            }

            return null;
        }

        public static int? TimeSpanStringToMinutes(string value)
        {
            Regex zeiteneingabeRegex = new Regex(@"^-?[0-9]{1,}[:][0-5][0-9]$");

            // The whole input must match and the minute part must be 00 to 59, so "1:75" returns
            // null.
            if (zeiteneingabeRegex.IsMatch(value))
            {
                // The sign is handled apart from the hours, so "-0:30" keeps its sign and gives
                // -30, and "-1:30" gives -90.
                bool IsNegative = value[0].Equals('-');

                if (IsNegative == true)
                {
                    value = value.Substring(1, value.Length - 1);
                }

                var valueParts = value.Split(':');

                int hh = Convert.ToInt32(valueParts[0]);
                int mm = Convert.ToInt32(valueParts[1]);

                TimeSpan time = new TimeSpan(hh, mm, 0);

                int ReturnValue = Convert.ToInt32(time.TotalMinutes);

                return IsNegative ? ReturnValue * -1 : ReturnValue;
            }

            return null;
        }

    }

    public static class ZeitenHelper
    {
        /// <summary>
        /// Builds one PzeAzeVM per day entry in dto.PzeAzeDTOs. Personal times and order times
        /// become minimal view models, and the employee ID and number come from the parent dto.
        /// </summary>
        public static List<PzeAzeVM> BuildPzeAzeVM(PzeAzeDataDTO dto)
        {
            List<PzeAzeVM> vm = new List<PzeAzeVM>();

            foreach (var PzeAzeDTO in dto.PzeAzeDTOs)
            {
                List<MinimalPersonalzeitVM> lstpersonalzeiten = new List<MinimalPersonalzeitVM>();

                foreach (var item in PzeAzeDTO.MinimalPersonalzeitDTOs)
                {
                    // Each personal time takes the employee number from the parent dto rather than
                    // from its own item.
                    MinimalPersonalzeitVM PersonalzeitVM = new MinimalPersonalzeitVM
                    {
                        PersonalzeitID = item.PersonalzeitID,
                        GewertetStart = item.GewertetStart,
                        GewertetEnde = item.GewertetEnde,
                        GewertetDauer = item.GewertetDauer,
                        Exportdatum = item.Exportdatum,
                        Bemerkung = item.Bemerkung,
                        MitarbeiterPersonalnummer = dto.MitarbeiterPersonalnummer,
                        BuchungsgrundBezeichnung = item.BuchungsgrundBezeichnung
                    };
                    lstpersonalzeiten.Add(PersonalzeitVM);
                }

                List<MinimalAuftragszeitVM> lstauftragszeiten = new List<MinimalAuftragszeitVM>();

                foreach (var item in PzeAzeDTO.MinimalAuftragszeitDTOs)
                {
                    MinimalAuftragszeitVM AuftragszeitVM = new MinimalAuftragszeitVM
                    {
                        AuftragszeitID = item.AuftragszeitID,
                        Start = item.Start,
                        Ende = item.Ende,
                        Dauer = item.Dauer,
                        Exportdatum = item.Exportdatum,
                        AuftragAuftragsnummer = item.AuftragAuftragsnummer,
                        AuftragBezeichnung = item.AuftragBezeichnung
                    };
                    // This replaces the initializer's AuftragBezeichnung: a non-empty second
                    // designation is appended in parentheses, so "A" and "B" become "A (B)";
                    // otherwise the first one stays.
                    if (item.AuftragBezeichnung2 != null && item.AuftragBezeichnung2.Length > 0)
                        AuftragszeitVM.AuftragBezeichnung = item.AuftragBezeichnung + $" ({item.AuftragBezeichnung2})";
                    else
                        AuftragszeitVM.AuftragBezeichnung = item.AuftragBezeichnung;

                    lstauftragszeiten.Add(AuftragszeitVM);
                }


                // Interruptions, absences, sums and distribution flags are taken over from the day
                // DTO as they are, without being recalculated.
                PzeAzeVM vmitem = new PzeAzeVM
                {
                    Datum = PzeAzeDTO.Datum,
                    EndZeit = PzeAzeDTO.EndZeit,
                    MitarbeiterID = dto.MitarbeiterID,
                    MitarbeiterPersonalnummer = dto.MitarbeiterPersonalnummer,
                    MinimalPersonalzeitVMs = lstpersonalzeiten,
                    MinimalAuftragszeitVMs = lstauftragszeiten,
                    PersonalzeitUnterbrechungs = PzeAzeDTO.PersonalzeitUnterbrechungens,
                    StartZeit = PzeAzeDTO.StartZeit,
                    SumAze = PzeAzeDTO.SumAze,
                    SumPze = PzeAzeDTO.SumPZE,
                    Istzeit = PzeAzeDTO.Istzeit,
                    Verteilt = PzeAzeDTO.Verteilt,
                    VerteiltAusreichend = PzeAzeDTO.VerteiltAusreichend,
                    Fehlzeits = PzeAzeDTO.Fehlzeits
                };

                vm.Add(vmitem);
            }

            return vm;
        }
    }
}
