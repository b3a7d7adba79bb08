using System;
using System.Globalization;

namespace Utilities
{
    /// <summary>Reads dates typed by users or found in Excel sheets, and writes them in the session's local pattern.</summary>
    public class CDateTimeFormatter
    {
        private static readonly string[] aPatterns =
        {
            "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm:ss", "yyyy/MMM/dd HH:mm", "yyyy/MMM/dd", "dd-MMM-yyyy hh:mm tt", "dd-MMM-yyyy HH:mm", "dd-MMM-yyyy",
            "dd MMM yyyy", "dd.MM.yyyy", "yyyyMMdd"
        };

        /// <summary>The date pattern of the signed-in session (Tools.sLocalDateFormat), else of the current culture.</summary>
        public object LocalDatePatternString
        {
            get
            {
                Shared.Tools oTools = WBizLogics.CAccessGateway.moTools;
                if (oTools != null && !string.IsNullOrEmpty(oTools.sLocalDateFormat)) return oTools.sLocalDateFormat;
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }
        }

        /// <summary>
        /// Reads a date in the local pattern, the fixed patterns the product writes (yyyy/MM/dd HH:mm ...), the
        /// current culture, or as an Excel serial day number. Returns false with the reason in rsErr.
        /// </summary>
        public bool ForceFormat(string rsText, ref DateTime rdtValue, ref string rsErr)
        {
            try
            {
                string sText = (rsText ?? string.Empty).Trim();
                if (sText.Length == 0)
                {
                    rsErr = "No date was given.";
                    return false;
                }
                DateTime dtValue;
                string sLocal = LocalDatePatternString.ToString();
                Shared.Tools oTools = WBizLogics.CAccessGateway.moTools;
                string sLocalDateTime = oTools != null ? oTools.sLocalDateTimeFormat : null;
                foreach (string sPattern in new[] { sLocalDateTime, sLocal })
                {
                    if (!string.IsNullOrEmpty(sPattern) && DateTime.TryParseExact(sText, sPattern, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dtValue))
                    {
                        rdtValue = dtValue;
                        return true;
                    }
                }
                if (DateTime.TryParseExact(sText, aPatterns, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dtValue)
                    || DateTime.TryParse(sText, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dtValue)
                    || DateTime.TryParse(sText, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dtValue))
                {
                    rdtValue = dtValue;
                    return true;
                }
                double dSerial;
                if (double.TryParse(sText, NumberStyles.Float, CultureInfo.InvariantCulture, out dSerial) && dSerial > 0 && dSerial < 2958466)
                {
                    rdtValue = DateTime.FromOADate(dSerial);
                    return true;
                }
                rsErr = "'" + sText + "' is not a valid date.";
                return false;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return false;
            }
        }

        /// <summary>The same day at 23:59:59.</summary>
        public DateTime MakeEndOfTheDay(DateTime rdtValue)
        {
            return rdtValue.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>Writes the date in the given pattern (the local pattern when none is given).</summary>
        public void Format(DateTime rdtValue, object roPattern, ref string rsText, ref string rsErr)
        {
            try
            {
                string sPattern = roPattern == null || roPattern.ToString().Length == 0 ? LocalDatePatternString.ToString() : roPattern.ToString();
                rsText = rdtValue.ToString(sPattern, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
        }
    }
}
