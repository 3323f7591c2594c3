/*
 * Wraps a single Personalzeit entity.
 */
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.DTOs
{
    public class PersonalzeitOffenDTO
    {
        public Personalzeit Personalzeit { get; set; }
    }
}
