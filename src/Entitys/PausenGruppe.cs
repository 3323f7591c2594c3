/*
 * Entity class carrying only the integer key PausenGruppeID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class PausenGruppe
    {
        public int PausenGruppeID { get; set; }
    }
}
