/*
 * Reads a delimited import file in one of two ways. Read skips comment lines and blank rows,
 * checks the first remaining row as the header through the base class, and passes each later row
 * to ParseRow with its row number. GetAllColumns samples the file instead: it guesses the column
 * separator from the first kept line and the date layout from the first value that matches a date
 * pattern. The sampling helpers share m_defaultFormat, which remembers the first ambiguous date
 * layout seen and is used when no later value settles the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Net2CalSyncServer.Resources; // For Lang
using App.Text;
using Support;
using log4net;

namespace App.Tiers
{
    public class CsvImportSource : ImportReader
    {
        /// <summary>
        /// The date format code is optional; when it is null, DateFormatIndex keeps whatever value
        /// the base class gave it.
        /// </summary>
        public CsvImportSource(string filePath, string separator, int? dateFormat = null) : base(filePath, separator)
        {
            if (dateFormat != null) { DateFormatIndex = (int)dateFormat; }
        }

        /// <summary>
        /// Fallback layout for GetAllColumns. It is only assigned while null, so the first
        /// ambiguous date (both leading parts 12 or less) decides it, and it is never reset on this
        /// instance.
        /// </summary>
        private Tier? m_defaultFormat;

        private static readonly ILog logger = LogManager.GetLogger(typeof(CsvImportSource));

        public override void Read()
        {
            CsvReader reader = null;

            try
            {
                bool isHeader = true;
                int rowNumber = 0;

                reader = new CsvReader(FilePath);

                reader.SetSeparator(ColumnSeparator);

                // Caps comment lines: 50 comments are skipped, and the 51st comment ends the whole
                // read.
                int skipLimit = 50;

                CsvRecord record = new CsvRecord();

                while (!reader.EndOfStream)
                {
                    record.Clear();
                    reader.ReadRecord(record);

                    if (reader.IsComment())
                    {
                        if (skipLimit <= 0) { break; }
                        skipLimit--;
                        // Comment, blank and header rows all advance rowNumber, so the number
                        // passed to ParseRow counts them too. For example, a comment line followed
                        // by the header makes the first data row number 3.
                        rowNumber++;
                        continue;
                    }

                    rowNumber++;

                    // Blank rows do not use up the header slot, so the header is the first row
                    // that is neither blank nor a comment.
                    if (ImportReader.IsBlankSource(record.Count, record.ToArray()))
                    { continue; }

                    if (isHeader)
                    { // Header row
                        isHeader = false;
                        // Any exception thrown here or in ParseRow reaches the catch below, which
                        // rethrows it as an ImportException carrying the file path and the
                        // original message.
                        base.ValidateHeaders(record);
                        continue;
                    }

                    ParseRow(record, rowNumber.ToString());
                }
            }
            catch (Exception ex)
            { throw new ImportException(string.Format(Lang.errorReadingCsv, FilePath, ex.Message)); }
            finally
            {
                // The null check covers a failure in the CsvReader constructor, which happens
                // before reader is assigned.
                if (reader != null) { reader.Close(); }
            }
        }

        /// <summary>
        /// Returns as soon as one date-like value fixes the layout. It falls back to
        /// m_defaultFormat when the file ends, or when an ambiguous value turns up on the 35th or
        /// later data row. It throws if no single separator or no fallback was found.
        /// </summary>
        public SeparatorFormat GetAllColumns()
        {
            CsvReader reader = null;

            bool isFirstLine = true;
            char? separator = null;
            Tier? format = null;
            int maxRows = 35;

            int rowCount = 0;

            // The reader is opened outside the try, so a failure to open propagates directly and
            // never reaches the finally block.
            reader = new CsvReader(FilePath);

            try
            {
                CsvRecord record = new CsvRecord();

                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    line = ((line == null) ? StringPool.GetString11() : line.Trim());

                    // Skipped lines never count as the first line and never advance rowCount.
                    if (line.StartsWith(StringPool.GetString108()) || line.Equals(StringPool.GetString11())) { continue; }

                    if (isFirstLine)
                    {
                        // The first kept line is used only to find the separator and is never
                        // searched for dates.
                        separator = DetectColumnSeparator(line);
                        isFirstLine = false;
                        continue;
                    }

                    // If the first line gave zero or several candidate characters, the first data
                    // line that follows throws here.
                    if (separator == null) { throw new Exception(StringPool.GetString129()); }

                    rowCount++;

                    char[] separators = { (char)separator };
                    // The split ignores quoting; StripQuotes then cleans each piece separately.
                    string[] parts = line.Split(separators);

                    foreach (string part in parts)
                    {
                        string value = StripQuotes(part);

                        Regex regex = new Regex(StringPool.GetString128());
                        Match match = regex.Match(value);

                        // Values that fail the pattern are ignored and are never checked against
                        // the row cap.
                        if (!IsMatch(value, regex)) { continue; }

                        format = DetectFormat(match.Value);
                        if (format != null) { return new SeparatorFormat((Tier)format, (char)separator); }

                        if (rowCount >= maxRows)
                        {
                            return CreateDefaultFormat(separator);
                        }
                    }
                }

                return CreateDefaultFormat(separator);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Needs both a remembered ambiguous layout and a separator. Otherwise it throws, for
        /// example when no sampled value was date-like.
        /// </summary>
        private SeparatorFormat CreateDefaultFormat(char? separator)
        {
            if (m_defaultFormat != null && separator != null)
            {
                return new SeparatorFormat((Tier)m_defaultFormat, (char)separator);
            }
            throw new Exception(StringPool.GetString130());
        }

        private bool IsMatch(string value, Regex regex)
        {
            return regex.IsMatch(value);
        }

        /// <summary>
        /// If the separator first appears after index 2, the value is read as having a long leading
        /// part and is checked with the year-first pattern. A separator at index 0–2, or none at
        /// all (IndexOf gives -1), goes to the two-part check.
        /// </summary>
        private Tier? DetectFormat(string value)
        {
            string dateSeparator = this.GetDateSeparator(value);

            if (value.IndexOf(dateSeparator) > 2)
            {
                string pattern = StringPool.GetString131();
                // If separator characters are still left after every pattern match is removed, the
                // value yields Tier9 at once.
                if (HasRemainingSeparators(value, pattern)) { return Tier.Tier9; }
                return DetectYearFirstFormat(value, pattern, dateSeparator[0]);
            }

            return DetectTwoPartFormat(value, dateSeparator[0]);
        }

        /// <summary>
        /// A first part above 12 cannot be a month, so it picks Tier3 for '-' or Tier7 for any
        /// other separator; a second part above 12 picks Tier4 or Tier8. For example, "25-03" gives
        /// Tier3 and "03-25" gives Tier4. "03-05" records Tier3 as the fallback and returns null.
        /// </summary>
        private Tier? DetectTwoPartFormat(string value, Char separator)
        {
            string[] parts = new Regex(StringPool.GetString132()).Match(value).Value.Split(new char[] { separator });

            if (int.Parse(parts[0]) > 12)
            { return ((separator.Equals('-')) ? Tier.Tier3 : Tier.Tier7); }

            if (int.Parse(parts[1]) > 12)
            { return ((separator.Equals('-')) ? Tier.Tier4 : Tier.Tier8); }

            if (m_defaultFormat == null) { m_defaultFormat = ((separator.Equals('-')) ? Tier.Tier3 : Tier.Tier7); }

            return null;
        }

        /// <summary>
        /// Checks the second and third parts of the match. If they are 2023, 05 and 20, the third
        /// part exceeds 12 and gives Tier1 for '-' (Tier5 otherwise). If the second part exceeds
        /// 12, the result is Tier2 or Tier6; if both are 12 or less, Tier1 or Tier5 becomes the
        /// fallback.
        /// </summary>
        private Tier? DetectYearFirstFormat(string value, string pattern, Char separator)
        {
            string[] parts = Regex.Match(value, pattern).Value.Split(new char[] { separator });

            if (int.Parse(parts[1]) > 12)
            { return ((separator.Equals('-')) ? Tier.Tier2 : Tier.Tier6); }

            if (int.Parse(parts[2]) > 12)
            { return ((separator.Equals('-')) ? Tier.Tier1 : Tier.Tier5); }

            if (m_defaultFormat == null) { m_defaultFormat = ((separator.Equals('-')) ? Tier.Tier1 : Tier.Tier5); }

            return null;
        }

        private bool HasRemainingSeparators(string value, string pattern)
        {
            string rest = Regex.Replace(value, pattern, StringPool.GetString11());
            return (rest.Contains(StringPool.GetString133()) || rest.Contains(StringPool.GetString134())
                || rest.Contains(StringPool.GetString135()) || rest.Contains(StringPool.GetString76()));
        }

        /// <summary>
        /// Only the first five characters are inspected, so the value must be at least five
        /// characters long or Substring throws.
        /// </summary>
        private string GetDateSeparator(string value)
        {
            if (value.Substring(0, 5).Contains(StringPool.GetString76()))
            { return StringPool.GetString76(); }

            return StringPool.GetString12();
        }

        /// <summary>
        /// Quotes are removed only when the trimmed value both starts and ends with one, and then
        /// every occurrence is removed, inner ones included.
        /// </summary>
        private string StripQuotes(string value)
        {
            string trimmed = value.Trim();

            if (trimmed.StartsWith(StringPool.GetString136()) && trimmed.EndsWith(StringPool.GetString136()))
            { trimmed = trimmed.Replace(StringPool.GetString136(), string.Empty); }

            return trimmed;
        }

        /// <summary>
        /// Collects the distinct characters that fail the header-character pattern. Exactly one
        /// such character becomes the separator, so a line leaving both ';' and a space, or nothing
        /// at all, yields null.
        /// </summary>
        private char? DetectColumnSeparator(string line)
        {
            List<char> separators = new List<char>();
            Regex headerCharacter = new Regex(StringPool.GetString137());

            foreach (char c in line)
            {
                if (headerCharacter.IsMatch(c.ToString())) { continue; }
                if (separators.Contains(c)) { continue; }
                separators.Add(c);
            }

            if (separators.Count == 1) { return separators[0]; }

            return null;
        }
    }
}
