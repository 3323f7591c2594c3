/*
 * An absence entity with its key, a date and its FehlzeitenSchluessel.
 */
using System;

namespace ZeiterfassungSDK.Entitys
{
    public class Fehlzeit
    {
        public int FehlzeitID { get; set; }
        public DateTime Datum { get; set; }
        public FehlzeitenSchluessel FehlzeitenSchluessel { get; set; }
    }
}
