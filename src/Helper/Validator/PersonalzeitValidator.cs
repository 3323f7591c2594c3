/*
 * Checks a personal time booking before it is accepted. Validate runs its tests in a fixed order
 * and returns false with a German message at the first failure, or true with an empty message. A
 * booking without an end time passes every test.
 */
using System;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Helper.Validator
{
    public class PersonalzeitValidator : IValidator<Personalzeit>
    {
        public const int PERSONALZEIT_VALIDATION_THRESHHOLD_MAX = 18;
        public const int PERSONALZEIT_VALIDATION_THRESHHOLD_MIN = 1;
        public const bool ALLOW_END_BEFORE_START = false;
        public const bool ALLOW_FUTURE_BOOKINGS = false;
        public const int FUTURE_BOOKINGS_TOLERANCE = 15;

        public bool Validate(Personalzeit personalzeit, out string Exception)
        {
            if (!IsBelowMaxBooking(personalzeit))
            {
                Exception = "Die Dauer der Personalzeit Buchung überschreitet das Limit von 18 Stunden. Bitte Korrigieren Sie ihre Buchung oder teilen Sie die buchung in zwei Personalzeiten auf.";
                return false;
            }
            if (!TimeInRightOrder(personalzeit))
            {
                Exception = "Der Endzeitpunkt der Personalzeit liegt vor dem Startdatum.";
                return false;
            }
            if (!HasEndtimePassed(personalzeit))
            {
                Exception = "Der Endzeitpunkt der Personalzeit liegt in der Zukunft.";
                return false;
            }
            Exception = "";
            return true;
        }

        /// <summary>
        /// The duration is end minus start in hours, and exactly 18 is still allowed; a span from
        /// 06:00 to 00:30 the next day is 18.5 hours and fails.
        /// </summary>
        private bool IsBelowMaxBooking(Personalzeit personalzeit) => personalzeit.Ende == null || (personalzeit.Ende - personalzeit.Start).Value.TotalHours <= PERSONALZEIT_VALIDATION_THRESHHOLD_MAX;

        private bool IsAboveMinBooking(Personalzeit personalzeit) => personalzeit.Ende == null || (personalzeit.Ende - personalzeit.Start).Value.TotalMinutes <= PERSONALZEIT_VALIDATION_THRESHHOLD_MAX;

        /// <summary>
        /// Equal start and end times count as being in order.
        /// </summary>
        public bool TimeInRightOrder(Personalzeit personalzeit) => personalzeit.Ende == null || personalzeit.Ende >= personalzeit.Start;

        /// <summary>
        /// An end time up to 15 minutes after the current local time is still accepted.
        /// </summary>
        public bool HasEndtimePassed(Personalzeit personalzeit) => personalzeit.Ende == null || personalzeit.Ende <= DateTime.Now.AddMinutes(FUTURE_BOOKINGS_TOLERANCE);
    }
}
