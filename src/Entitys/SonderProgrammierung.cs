/*
 * Entity class carrying just the integer identifier SonderProgrammierungID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class SonderProgrammierung
    {
        public int SonderProgrammierungID { get; set; }
    }
}
