/*
 * Converts an enum value to its integer, and reads a custom attribute declared on the enum member
 * that has the value's name.
 */
using System;

namespace ZeiterfassungSDK.Extentions
{
    public static class EnumExtention
    {
        public static int ToInt32(this Enum enumerator)
        {
            return Convert.ToInt32(enumerator);
        }
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            var type = value.GetType();
            var memInfo = type.GetMember(value.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            // Only the first attribute of type T counts; when there is none, the result is null.
            return attributes.Length > 0 ? (T)attributes[0] : null;
        }
    }
}
