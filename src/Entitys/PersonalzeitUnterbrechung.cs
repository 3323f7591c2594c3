/*
 * An interruption of a Personalzeit, linked by PersonalzeitID and the navigation property,
 * starting at Start and lasting Dauer.
 */
using System;

namespace ZeiterfassungSDK.Entitys
{
    public class PersonalzeitUnterbrechung
    {
        public int PersonalzeitUnterbrechungID { get; set; }
        public int PersonalzeitID { get; set; }
        public DateTime Start { get; set; }
        public int Dauer { get; set; }
        public Personalzeit Personalzeit { get; set; }
    }
}
