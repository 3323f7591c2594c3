/*
 * One employee's ID and Personalnummer with the list of per-day PzeAzeDTO entries.
 */
using System.Collections.Generic;

namespace ZeiterfassungSDK.DTOs
{
    public class PzeAzeDataDTO
    {
        public int MitarbeiterID { get; set; }
        public string MitarbeiterPersonalnummer { get; set; }
        public List<PzeAzeDTO> PzeAzeDTOs { get; set; }
    }
}
