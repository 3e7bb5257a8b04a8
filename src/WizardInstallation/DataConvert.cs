/*
 * Static conversion helpers that turn loosely typed values, which may be DBNull.Value, into typed
 * ones, returning a fixed default for null and DBNull, along with stream, DataTable, date and
 * discount utilities. Each method stands alone and keeps no state. CalculateDiscountAmount checks
 * a small expression of fixed amounts and percentages and returns the discount it gives for a
 * total.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Data;
using System.Globalization;

namespace WizardInstallation
{
    partial class GARLABEX
    {
        public GARLABEX()
        { }
        public static class DataConvert
        {
            public static string MyToString(object obj)
            {
                // Null and DBNull give an empty string; any other value is converted with ToString
                // and trimmed, unlike MyToStringNoTrim.
                return ((obj == null || obj == DBNull.Value) ? string.Empty : obj.ToString().Trim());
            }
            public static string MyToStringNoTrim(object obj)
            {
                return ((obj == null || obj == DBNull.Value) ? string.Empty : obj.ToString());
            }
            public static decimal MyToDecimal(object obj)
            {
                // Only null and DBNull are defaulted; Convert still throws FormatException,
                // InvalidCastException or OverflowException for values it cannot convert, here and
                // in the sibling helpers.
                return ((obj == null || obj == DBNull.Value) ? decimal.Zero : Convert.ToDecimal(obj));
            }
            public static int MyToInt32(object obj)
            {
                return ((obj == null || obj == DBNull.Value) ? 0 : Convert.ToInt32(obj));
            }
            public static long MyToInt64(object obj)
            {
                return ((obj == null || obj == DBNull.Value) ? 0 : Convert.ToInt64(obj));
            }
            public static bool MyToBoolean(object obj)
            {
                return ((obj == null || obj == DBNull.Value) ? false : Convert.ToBoolean(obj));
            }
            public static DateTime MyToDateTime(object obj)
            {
                // DateTime.MinValue stands for a missing value.
                return ((obj == null || obj == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(obj));
            }
            public static string MyToDecimalFormat(int obj)
            {
                // Builds a numeric format string: 0 gives "n0" and 2 gives "0.00"; a count above
                // five or below zero makes Substring throw.
                return ((obj == 0) ? "n0" : "0." + "00000".Substring(0, obj));
            }
            public static TimeSpan MyToTimeSpan(object obj)
            {
                // A missing value becomes the current time of day, not zero; any other value is
                // parsed from its trimmed text.
                return ((obj == null || obj == DBNull.Value) ? DateTime.Now.TimeOfDay : TimeSpan.Parse(MyToString(obj)));
            }
            public static Stream GenerateStreamFromString(string s)
            {
                MemoryStream stream = new MemoryStream();
                // The writer uses UTF-8 without a byte order mark and is flushed but not disposed,
                // so the MemoryStream stays open and belongs to the caller.
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(s);
                writer.Flush();
                // Rewinding lets the caller read from the first byte rather than from the end of
                // what was written.
                stream.Position = 0;
                return stream;
            }
            public static DataTable ListToDataTable<T>(List<T> items)
            {
                // One column per public instance property, named after it; Columns.Add(name) gives
                // each column the default string type.
                DataTable dataTable = new DataTable(typeof(T).Name);

                PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo prop in Props)
                {
                    dataTable.Columns.Add(prop.Name);
                }
                foreach (T item in items)
                {
                    // Values are read in Props order, the same order in which the columns were
                    // added, so each row lines up with its columns.
                    var values = new object[Props.Length];
                    for (int i = 0; i < Props.Length; i++)
                    {
                        values[i] = Props[i].GetValue(item, null);
                    }

                    dataTable.Rows.Add(values);
                }
                return dataTable;
            }
            public static string GenerateStringFromStream(Stream stream)
            {
                StreamReader reader = new StreamReader(stream);
                // Rewinding needs a seekable stream; disposing the reader also closes the stream,
                // so it cannot be used afterwards.
                stream.Position = 0;
                string text = reader.ReadToEnd();
                reader.Dispose();
                return text;
            }
            public static DateTime Truncate(DateTime dateTime)
            {
                // Removes the seconds and sub-second ticks, so the result falls on a whole minute:
                // 10:15:42.300 becomes 10:15:00.000.
                return dateTime.AddSeconds(-dateTime.Second).AddTicks(-(dateTime.Ticks % TimeSpan.TicksPerSecond));
            }
            public static decimal CalculateDiscountAmount(string Discount, decimal Total)
            {
                // The first pass rejects any character other than digits, '+', '.' and '%'.
                for (int i = 0; i < Discount.Length; i++)
                    if (!(Discount.Substring(i, 1) == "%") && !(Discount.Substring(i, 1) == "+")
                        && !(Discount.Substring(i, 1) == ".") && !(Discount.Substring(i, 1) == "0")
                        && !(Discount.Substring(i, 1) == "1") && !(Discount.Substring(i, 1) == "2")
                        && !(Discount.Substring(i, 1) == "3") && !(Discount.Substring(i, 1) == "4")
                        && !(Discount.Substring(i, 1) == "5") && !(Discount.Substring(i, 1) == "6")
                        && !(Discount.Substring(i, 1) == "7") && !(Discount.Substring(i, 1) == "8")
                        && !(Discount.Substring(i, 1) == "9"))
                        throw new ArgumentException("Invalid Discount parameter.(1234567890+&.)");

                // The second pass reads numbers from left to right: '+' adds the pending number as
                // a fixed amount, '%' adds that percentage of what is left after earlier
                // discounts, and a trailing number is added as fixed. With Total 200, "5+10%"
                // gives 5 + 195 × 10 / 100 = 24.5, and "10%+5" gives 20 + 5 = 25.
                decimal newTotal = new decimal();
                string tempNumber = "";
                for (int i = 0; i < Discount.Length; i++)
                {
                    if (Discount[i] == '+')
                    {
                        if (tempNumber.Length > 0)
                        {
                            newTotal += decimal.Parse(tempNumber, CultureInfo.InvariantCulture);
                            tempNumber = "";
                        }
                    }
                    else if (Discount[i] == '%')
                    {
                        // An empty pending number means '%' opened the string or directly followed
                        // '+' or another '%'.
                        if (tempNumber == "") throw new ArgumentException("Duplicate % symbol.");
                        newTotal += ((Total - newTotal) * decimal.Parse(tempNumber, CultureInfo.InvariantCulture) / 100);
                        tempNumber = "";
                    }
                    else if (Discount[i] == '.')
                    {
                        tempNumber += ".";
                    }
                    else
                    {
                        // Parsing the single digit only checks it; the value kept is the character
                        // appended to tempNumber.
                        decimal.Parse(Discount[i].ToString());
                        tempNumber += Discount[i].ToString();
                    }
                }
                if (tempNumber.Length > 0)
                {
                    // A malformed number such as "1.2.3" makes decimal.Parse throw FormatException
                    // here or at the following '+' or '%'.
                    newTotal += decimal.Parse(tempNumber, CultureInfo.InvariantCulture);
                }
                return newTotal;
            }
            public static string GetValidLength(string data, int length)
            {
                // Keeps at most length characters; a negative length makes Substring throw.
                if (data.Length > length)
                    return data.Substring(0, length);
                else
                    return data;
            }
        }
    }
}
