/*
 * Converts object values into int, decimal, bool and DateTime with fixed fallbacks for null, and
 * builds the first and last moment of a day.
 */
using System;

namespace Captura.Core
{
    public class Conversor
    {
        public static int ConverterParaInteiro(Object value)
        {
            // Null or empty text gives 0; other values go to Convert.ToInt32, which still throws
            // on non-numeric text.
            if (value != null && value.ToString() != String.Empty)
            {
                return Convert.ToInt32(value);
            }
            else
            {
                return 0;
            }
        }

        public static decimal ConverterParaDecimal(Object value)
        {
            // Only null gives 0; an empty string is passed on to Convert.ToDecimal.
            if (value != null)
            {
                return Convert.ToDecimal(value);
            }
            else
            {
                return 0;
            }
        }

        public static Boolean ConverterParaBoolean(Object value)
        {
            if (value == null)
            {
                return false;
            }
            else
            {
                // Text is compared without case, then "0" and "1" are checked; "TRUE" gives true,
                // "2" gives false.
                if (value.ToString().ToLower() == Boolean.FalseString.ToLower())
                {
                    return false;
                }
                else if (value.ToString().ToLower() == Boolean.TrueString.ToLower())
                {
                    return true;
                }
                else if (value.ToString() == "0")
                {
                    return false;
                }
                else if (value.ToString() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static DateTime ConverterParaData(Object value)
        {
            // Null or empty text gives the current date and time.
            if (value != null & (String)value != String.Empty)
            {
                return Convert.ToDateTime(value);
            }
            else
            {
                return DateTime.Now;
            }
        }

        public static DateTime GetEndOfDay(DateTime date)
        {
            // The result has Unspecified kind.
            return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59, 999);
        }

        public static DateTime GetStartOfDay(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, 0);
        }

    }
}
