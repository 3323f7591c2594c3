/*
 * Entity class with only the integer key PersonalzeitVerlaufEintragID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class PersonalzeitVerlaufEintrag
    {
        public int PersonalzeitVerlaufEintragID { get; set; }
    }
}
