using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace eLogoBanking.Common.Utility
{
    public static class CommonHelper
    {
        /// <summary>
        /// True when the text has the form of an IBAN: country letters, check digits and 11 to 30
        /// letters or digits.
        /// </summary>
        public static bool IsIbanMatch(string iban) => iban != null && Regex.IsMatch(iban, "^[A-Z]{2}[0-9]{2}[A-Z0-9]{11,30}$");

        public static bool IsAllCharactersZero(string text) => text.All(c => c == '0');
    }

    public static class EnumHelper
    {
        /// <summary>
        /// The member's Description attribute, or its name.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }
    }
}
