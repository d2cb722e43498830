using OfficeOpenXml;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExcelGridData
{
    class ExcelUtils
    {
        public static string GetCellValue(ExcelRange cell)
        {
            if (cell.Value is string)
                return cell.Value.ToString();

            if ((cell.Value is double) || (cell.Value is int))
                return GetDateTimeOrNumericValueAsString(cell); //we want to keep all the same precision when the values may be dates

            if (cell.Value is bool)
                return ((bool)cell.Value).ToString(CultureInfo.InvariantCulture);

            if (cell.Value is DateTime)
                return GetDateTimeOrNumericValueAsString(cell); //this one is put them as string anyway

            // Empty cells and any other value type give null.
            return null;
        }

        public static Boolean WeThinkItsDisplayedAsDate(ExcelRange c)
        {
            string dataTypeFormat = c.Style.Numberformat?.Format;
            if (!string.IsNullOrWhiteSpace(dataTypeFormat))
            {
                // Drops bracketed sections not starting with h, m or s, quoted literals and
                // escaped, padding or fill characters, so their letters are not taken as date
                // codes. Elapsed-time brackets like [h] stay.
                dataTypeFormat = Regex.Replace(dataTypeFormat, @"\[[^hms\]][^\]]*\]|""[^""]*""|[\\_*].", "");
                if (dataTypeFormat.Contains("m") || dataTypeFormat.Contains("d") || dataTypeFormat.Contains("y"))
                {
                    return true;
                }
            }
            return false;
        }

        private static string GetDateTimeOrNumericValueAsString(ExcelRange cell)
        {
            if (cell.Value is DateTime || WeThinkItsDisplayedAsDate(cell))
            {
                DateTime result = DateTime.MinValue;
                if (!(cell.Value is DateTime))
                {
                    try
                    {
                        // An unconvertible value leaves DateTime.MinValue.
                        result = DateTime.FromOADate(Convert.ToDouble(cell.Value));
                    }
                    catch { }
                }
                else
                {
                    result = (DateTime)cell.Value;
                }

                // The default ToString drops milliseconds, so 12:00:59.996 prints as 12:01:00.
                if (result.Millisecond >= 995) //OADate time has more precision than .NET date time and so this function returns with milliseconds
                    result = result.AddSeconds(1);  //round up if there is originally a full second
                // Uses the current culture, unlike the invariant numeric branch.
                return result.ToString();
            }
            else
            {
                double result = 0;
                try
                {
                    // An unconvertible value yields "0".
                    result = Convert.ToDouble(cell.Value);
                }
                catch { }
                return result.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
