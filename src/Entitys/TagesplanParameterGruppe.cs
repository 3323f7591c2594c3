/*
 * Entity class whose one member is the integer TagesplanParameterGruppeID.
 */
namespace ZeiterfassungSDK.Entitys
{
    public class TagesplanParameterGruppe
    {
        public int TagesplanParameterGruppeID { get; set; }
    }
}
