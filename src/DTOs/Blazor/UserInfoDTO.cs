/*
 * Two totals: GesammtStempelZeit as a TimeSpan and GesammtUnterbrechungszeit as a plain int.
 */
using System;

namespace ZeiterfassungSDK.DTOs.Blazor
{
    public class UserInfoDTO
    {
        public TimeSpan GesammtStempelZeit { get; set; }
        public int GesammtUnterbrechungszeit { get; set; }
    }
}
