/*
 * Turns date text from an import file into a DateTime according to a numeric format code, and
 * lists the selectable formats with readable labels. ParseDate gets a format string through
 * GetInputFormatString and tries exact parsing against it. When the code selects no format string,
 * ParseDate falls back to culture-dependent parsing. GetDateFormats builds one label per Tier from
 * the localized words for year, month and day.
 */
using App.Text;
using Net2CalSyncServer.Resources;
using System;
using System.Globalization;

namespace App.Tiers
{
    public static class DateParser
    {
        /// <summary>
        /// Tries the format with each of two suffixes before the bare format, and the first exact
        /// match wins.
        /// </summary>
        public static DateTime ParseDate(string csvDate, int formatCode)
        {
            string inputFormat = GetInputFormatString(formatCode);

            // Leading or trailing blanks would make every exact match fail, so they are removed
            // first.
            csvDate = csvDate.Trim();
            if (inputFormat != null)
            {
                // The two suffixed variants are tried before the bare format, so text that carries
                // the extra part is matched by the longer pattern.
                string[] supportedCultureFormats = new string[] { inputFormat + StringPool.GetString66(), inputFormat + StringPool.GetString67(), inputFormat };
                DateTime result;
                foreach (string format in supportedCultureFormats)
                {
                    try
                    {
                        result = DateTime.ParseExact(csvDate, format, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // wrong format, try next or throw Exception
                        continue;
                    }
                    return result;
                }
                // Reached only when all three patterns fail. ImportReader.ParseDateTime turns this
                // into an ImportException that names the value and the row.
                throw new Exception();
            }
            else
            {
                // With no format string, the current culture decides how the text is read, so the
                // same text may give different dates on differently configured machines.
                return DateTime.Parse(csvDate);
            }
        }

        private static string GetInputFormatString(int formatCode)
        {
            Tier dateFormat;
            // Whatever value results, one that matches no case below goes to the default branch,
            // which gives the same format as Tier1.
            Enum.TryParse(formatCode.ToString(), out dateFormat);
            switch (dateFormat)
            {
                case Tier.Tier1:
                    return StringPool.GetString68();

                case Tier.Tier2:
                    return StringPool.GetString69();

                case Tier.Tier3:
                    return StringPool.GetString70();

                case Tier.Tier4:
                    return StringPool.GetString71();

                case Tier.Tier5:
                    return StringPool.GetString72();

                case Tier.Tier6:
                    return StringPool.GetString73();

                case Tier.Tier7:
                    return StringPool.GetString74();

                case Tier.Tier8:
                    return StringPool.GetString75();

                case Tier.Tier9:
                    // Tier9 has no fixed pattern, so ParseDate uses DateTime.Parse instead.
                    return null;

                default:
                    return StringPool.GetString68();
            }
        }

        public static DateFormatPair[] GetDateFormats()
        {
            string year = Lang.year;
            string month = Lang.month;
            string day = Lang.day;
            // Tier1 to Tier4 join the date words with one separator and Tier5 to Tier8 with
            // another. Within each group the orders are year-month-day, year-day-month,
            // day-month-year and month-day-year. Tier9 gets a single label of its own.
            return new DateFormatPair[]
            {
                new DateFormatPair(Tier.Tier1, year + StringPool.GetString76() + month + StringPool.GetString76() + day + StringPool.GetString77()),
                new DateFormatPair(Tier.Tier2, year + StringPool.GetString76() + day + StringPool.GetString76() + month + StringPool.GetString78()),
                new DateFormatPair(Tier.Tier3, day + StringPool.GetString76() + month + StringPool.GetString76() + year + StringPool.GetString79()),
                new DateFormatPair(Tier.Tier4, month + StringPool.GetString76() + day + StringPool.GetString76() + year + StringPool.GetString80()),
                new DateFormatPair(Tier.Tier5, year + StringPool.GetString12() + month + StringPool.GetString12() + day + StringPool.GetString81()),
                new DateFormatPair(Tier.Tier6, year + StringPool.GetString12() + day + StringPool.GetString12() + month + StringPool.GetString82()),
                new DateFormatPair(Tier.Tier7, day + StringPool.GetString12() + month + StringPool.GetString12() + year + StringPool.GetString83()),
                new DateFormatPair(Tier.Tier8, month + StringPool.GetString12() + day + StringPool.GetString12() + year + StringPool.GetString84()),
                new DateFormatPair(Tier.Tier9, StringPool.GetString85())
            };
        }

    }
}
