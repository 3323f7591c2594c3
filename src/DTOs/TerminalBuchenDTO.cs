/*
 * An Online flag with a Buchungsstatus; it has the same shape as TerminalBuchenV2DTO.
 */
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DTOs
{
    public class TerminalBuchenDTO
    {
        public bool Online { get; set; }
        public Buchungsstatus Buchungsstatus { get; set; }
    }
}
