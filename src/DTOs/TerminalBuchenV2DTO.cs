/*
 * An Online flag with a Buchungsstatus; it has the same shape as TerminalBuchenDTO.
 */
using ZeiterfassungSDK.Models;

namespace ZeiterfassungSDK.DTOs
{
    public class TerminalBuchenV2DTO
    {
        public bool Online { get; set; }
        public Buchungsstatus Buchungsstatus { get; set; }
    }
}
