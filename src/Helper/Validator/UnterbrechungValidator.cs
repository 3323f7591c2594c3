/*
 * Checks a break within a personal time: a parent must be selected, the break must already be
 * over, and it must lie inside a closed parent. Validate stops at the first failing test and
 * returns that test's message.
 */
using System;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Helper.Validator
{
    public class UnterbrechungValidator : IValidator<PersonalzeitUnterbrechung>
    {
        private const bool ALLOW_FUTURE_BOOKINGS = false;
        private const bool ALLOW_BOOKING_OUTSIDE_OF_RANGE = false;

        public bool Validate(PersonalzeitUnterbrechung item, out string Exception)
        {
            if (!HasPersonalzeitSelected(item))
            {
                Exception = "Es wurde keine Personalzeit ausgewählt.";
                return false;
            }
            if (!HasEndtimePassed(item))
            {
                Exception = "Der Endzeitpunkt der Unterbrechung liegt in der Zukunft.";
                return false;
            }
            if (!IsInRange(item))
            {
                Exception = "Die Unterbrechung liegt nicht innerhalb der Personalzeit.";
                return false;
            }

            Exception = "";
            return true;
        }

        /// <summary>
        /// Dauer counts minutes. The break's end is Start plus Dauer, and it is compared with the
        /// current local time with no tolerance.
        /// </summary>
        private bool HasEndtimePassed(PersonalzeitUnterbrechung unterbrechung) => unterbrechung.Start.AddMinutes(unterbrechung.Dauer) <= DateTime.Now;

        private bool IsInRange(PersonalzeitUnterbrechung unterbrechung)
        {
            // A parent that is not loaded, or is still open, gives no limit to check against.
            if (unterbrechung.Personalzeit == null)
                return true;

            if (unterbrechung.Personalzeit.Ende == null)
                return true;
            else
            {
                if (unterbrechung.Start >= unterbrechung.Personalzeit.Start)
                {
                    // For example, with a parent from 08:00 to 12:00, a break starting at 11:45
                    // with Dauer 30 ends at 12:15 and fails.
                    return unterbrechung.Start.AddMinutes(unterbrechung.Dauer) <= unterbrechung.Personalzeit.Ende;
                }
                return false;
            }
        }

        private bool HasPersonalzeitSelected(PersonalzeitUnterbrechung unterbrechung) => unterbrechung.PersonalzeitID != 0;


    }
}
