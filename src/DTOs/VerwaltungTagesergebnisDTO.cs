/*
 * Carries one employee's daily result for the administration view: identity and plan fields, the
 * raw entry lists, five fixed start/end pairs, and integer time totals. Each int total has an
 * IndustrieTimespan and a Zeitspanne companion that is built anew from it on each read. Their
 * setters are empty, so values assigned to them are discarded and the int property stays the only
 * source. IsOverridden and the AdditionalTimes pair carry NotMapped, which keeps them out of an
 * Entity Framework model mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using ZeiterfassungSDK.Core.Classes;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class VerwaltungTagesergebnisDTO
    {



        public int TagesergebnisID { get; set; }
        public DateTime Datum { get; set; }
        public int MitarbeiterID { get; set; }
        public string MitarbeiterPersonalnummer { get; set; }
        public string MitarbeiterMatchCode { get; set; }
        public int? TagesdatenID { get; set; }

        /// <summary>
        /// True whenever TagesdatenID has a value, whatever that value is.
        /// </summary>
        [NotMapped]
        public bool IsOverridden => this.TagesdatenID != null;
        public int? TagesplanID { get; set; }
        public string TagesplanName { get; set; }
        public int? TagesplanFarbe { get; set; }
        public int? TagesplanParameterGruppeID { get; set; }
        public string TagesplanBezeichnung { get; set; }
        public int? PausenGruppeID { get; set; }
        public string PausenGruppeName { get; set; }

        /// <summary>
        /// Tag and Kalenderwoche are stored values; nothing here derives them from Datum.
        /// </summary>
        public int Tag { get; set; }
        public int Kalenderwoche { get; set; }
        public bool Mehrarbeitfreigabe { get; set; }

        public List<Personalzeit> Personalzeits { get; set; }
        /// <summary>
        /// Kept apart from Personalzeits; every entry here counts toward AdditionalTimes.
        /// </summary>
        public List<Personalzeit> PersonalzeitsNichtGewertet { get; set; }
        public List<Fehlzeit> Fehlzeits { get; set; }
        public List<VerwaltungLogTerminalDTO> VerwaltungLogTerminalDTOs { get; set; }
        public List<TagesergebnisKonto> TagesergebnisKontos { get; set; }

        public List<PersonalzeitUnterbrechung> PersonalzeitUnterbrechungs { get; set; }

        /// <summary>
        /// Counts the Personalzeits beyond the first four plus every entry in
        /// PersonalzeitsNichtGewertet. With 6 Personalzeits and 2 not-counted entries the result is
        /// 2 + 2 = 4. A null list contributes 0.
        /// </summary>
        [NotMapped]
        public int AdditionalTimes
        {
            get
            {
                var first = this.Personalzeits?.Count > 4 ? this.Personalzeits.Count - 4 : 0;
                var second = PersonalzeitsNichtGewertet?.Count ?? 0;
                return first + second;
            }
        }
        /// <summary>
        /// Puts a plus sign before a positive count, so 4 gives "+4"; zero gives an empty string.
        /// </summary>
        [NotMapped]
        public string AdditionalTimesStr
        {
            get
            {
                if (this.AdditionalTimes > 0)
                {
                    return $"+{this.AdditionalTimes}";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Five start/end pairs that are set from outside; nothing in this class fills them from
        /// Personalzeits.
        /// </summary>
        public DateTime? Start { get; set; }
        public DateTime? Ende { get; set; }
        public DateTime? Start1 { get; set; }
        public DateTime? Ende1 { get; set; }
        public DateTime? Start2 { get; set; }
        public DateTime? Ende2 { get; set; }
        public DateTime? Start3 { get; set; }
        public DateTime? Ende3 { get; set; }
        public DateTime? Start4 { get; set; }
        public DateTime? Ende4 { get; set; }

        //Times
        public int Sollzeit { get; set; }
        /// <summary>
        /// Each read builds a new IndustrieTimespan from Sollzeit, and the empty setter drops any
        /// assigned value, so changes must go to Sollzeit. Every total below follows the same
        /// pattern.
        /// </summary>
        public IndustrieTimespan SollzeitIndustrie { get { return new IndustrieTimespan(this.Sollzeit); } set { } }
        public Zeitspanne SollzeitZeitspanne { get { return new Zeitspanne(this.Sollzeit); } set { } }
        public int Pausenzeit { get; set; }
        public IndustrieTimespan PausenzeitIndustrie { get { return new IndustrieTimespan(this.Pausenzeit); } set { } }
        public Zeitspanne PausenzeitZeitspanne { get { return new Zeitspanne(this.Pausenzeit); } set { } }
        /// <summary>
        /// Pausenzeit, Pausenzeitabzug and Pausengewertet are separate stored totals; nothing here
        /// derives one from another or from the break list.
        /// </summary>
        public int Pausenzeitabzug { get; set; }
        public IndustrieTimespan PausenzeitabzugIndustrie { get { return new IndustrieTimespan(this.Pausenzeitabzug); } set { } }
        public Zeitspanne PausenzeitabzugZeitspanne { get { return new Zeitspanne(this.Pausenzeitabzug); } set { } }
        public int Pausengewertet { get; set; }
        public IndustrieTimespan PausengewertetIndustrie { get { return new IndustrieTimespan(this.Pausengewertet); } set { } }
        public Zeitspanne PausengewertetZeitspanne { get { return new Zeitspanne(this.Pausengewertet); } set { } }
        public int Istzeit { get; set; }
        public IndustrieTimespan IstzeitIndustrie { get { return new IndustrieTimespan(this.Istzeit); } set { } }
        public Zeitspanne IstzeitZeitspanne { get { return new Zeitspanne(this.Istzeit); } set { } }
        public int Normalzeit { get; set; }
        public IndustrieTimespan NormalzeitIndustrie { get { return new IndustrieTimespan(this.Normalzeit); } set { } }
        public Zeitspanne NormalzeitZeitspanne { get { return new Zeitspanne(this.Normalzeit); } set { } }
        public int Fehlzeitenzeit { get; set; }
        public IndustrieTimespan FehlzeitenzeitIndustrie { get { return new IndustrieTimespan(this.Fehlzeitenzeit); } set { } }
        public Zeitspanne FehlzeitenzeitZeitspanne { get { return new Zeitspanne(this.Fehlzeitenzeit); } set { } }
        public int Gleitzeit { get; set; }
        public IndustrieTimespan GleitzeitIndustrie { get { return new IndustrieTimespan(this.Gleitzeit); } set { } }
        public Zeitspanne GleitzeitZeitspanne { get { return new Zeitspanne(this.Gleitzeit); } set { } }
        /// <summary>
        /// The three numbered account totals are independent of TagesergebnisKontos;
        /// SumTagesergebnisKontos below sums that list instead.
        /// </summary>
        public int Konto1zeit { get; set; }
        public IndustrieTimespan Konto1zeitIndustrie { get { return new IndustrieTimespan(this.Konto1zeit); } set { } }
        public Zeitspanne Konto1zeitZeitspanne { get { return new Zeitspanne(this.Konto1zeit); } set { } }
        public int Konto2zeit { get; set; }
        public IndustrieTimespan Konto2zeitIndustrie { get { return new IndustrieTimespan(this.Konto2zeit); } set { } }
        public Zeitspanne Konto2zeitZeitspanne { get { return new Zeitspanne(this.Konto2zeit); } set { } }
        public int Konto3zeit { get; set; }
        public IndustrieTimespan Konto3zeitIndustrie { get { return new IndustrieTimespan(this.Konto3zeit); } set { } }
        public Zeitspanne Konto3zeitZeitspanne { get { return new Zeitspanne(this.Konto3zeit); } set { } }
        public string Bemerkung { get; set; }
        /// <summary>
        /// A decimal, unlike the int totals, and it has no timespan companions.
        /// </summary>
        public decimal Urlaubskonto { get; set; }
        public int Anwesendzeit { get; set; }
        public IndustrieTimespan AnwesendzeitIndustrie { get { return new IndustrieTimespan(this.Anwesendzeit); } set { } }
        public Zeitspanne AnwesendzeitZeitspanne { get { return new Zeitspanne(this.Anwesendzeit); } set { } }
        public int NichtGewertetzeit { get; set; }
        public IndustrieTimespan NichtGewertetzeitIndustrie { get { return new IndustrieTimespan(this.NichtGewertetzeit); } set { } }
        public Zeitspanne NichtGewertetzeitZeitspanne { get { return new Zeitspanne(this.NichtGewertetzeit); } set { } }

        /// <summary>
        /// Passes the nullable sum of break Dauer: a null break list hands null to the constructor,
        /// while an empty list hands 0.
        /// </summary>
        public IndustrieTimespan UnterbrechungenIndustrie
        {
            get
            {
                return new IndustrieTimespan(
                this.PersonalzeitUnterbrechungs?.Sum(x => x.Dauer)
                    );
            }
            set { }
        }

        /// <summary>
        /// Uses the same nullable sum as UnterbrechungenIndustrie, wrapped as a Zeitspanne.
        /// </summary>
        public Zeitspanne UnterbrechungenZeitspanne
        {
            get
            {
                return new Zeitspanne(
                   this.PersonalzeitUnterbrechungs?.Sum(x => x.Dauer)
                    );
            }
            set { }
        }

        /// <summary>
        /// Zero when there is no account list.
        /// </summary>
        public int SumTagesergebnisKontos => this.TagesergebnisKontos?.Sum(x => x.Zeit) ?? 0;
        /// <summary>
        /// Built from SumTagesergebnisKontos, so a missing account list gives a wrapper of 0 rather
        /// than null, unlike the break wrappers above.
        /// </summary>
        public IndustrieTimespan SumTagesergebnisKontosIndustrie { get { return new IndustrieTimespan(this.SumTagesergebnisKontos); } set { } }
        public Zeitspanne SumTagesergebnisKontosZeitspanne { get { return new Zeitspanne(this.SumTagesergebnisKontos); } set { } }
    }
}
