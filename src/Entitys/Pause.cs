/*
 * Entity class with a single settable integer identifier, PauseID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class Pause
    {
        public int PauseID { get; set; }
    }
}
