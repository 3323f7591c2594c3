/*
 * One date in a leave request, with a half-day flag that defaults to false.
 */
using System;

namespace ZeiterfassungSDK.DTOs.Urlaubsantrags
{
    public class UrlaubsAntragsDayEntry
    {


        public DateTime Date { get; set; }
        public bool HalberTag { get; set; } = false;

    }
}
