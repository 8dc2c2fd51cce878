/*
 * Holds the logic shared by spreadsheet import readers: checking the header row, turning each data
 * row into an ImportRecord, and rejecting bad or overlapping rows. Constructing a reader resolves
 * the path and requires the file to exist. Load then clears earlier results, fixes the reference
 * time and runs the subclass's Read. Read must pass the header once to ValidateHeaders, which
 * fills ColumnHeaders, and then each data row to ParseRow, which relies on those headers and on
 * the records already added. Results are read afterwards through GetRecords, GetValidRecords and
 * GetSelectedColumns.
 */
using App.Text;
using log4net;
using Net2CalSyncServer.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;

namespace App.Tiers
{
    /// <summary>
    /// Base for readers of an access-level spreadsheet: subclasses implement Read and feed the
    /// header row to ValidateHeaders and each data row to ParseRow, which fill ColumnHeaders and
    /// Records.
    /// </summary>
    public abstract class ImportReader
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected const string AccessLevelColumn = "accesslevel";
        protected const string StartColumn = "start";
        protected const string EndColumn = "end";

        /// <summary>
        /// Header names allowed besides the three mandatory ones. ValidateHeaders compares the
        /// lowered, trimmed header text against them exactly.
        /// </summary>
        private static string[] ACCEPTED_COLUMN_NAMES =
        {
            StringPool.GetString109(),
            StringPool.GetString110(),
            StringPool.GetString111(),
            StringPool.GetString89(),
            StringPool.GetString112(),
            StringPool.GetString113(),
            StringPool.GetString114(),
            StringPool.GetString90(),
            StringPool.GetString91(),
            StringPool.GetString92(),
            StringPool.GetString93(),
            StringPool.GetString94(),
            StringPool.GetString95(),
            StringPool.GetString96(),
            StringPool.GetString97(),
            StringPool.GetString98(),
            StringPool.GetString99(),
            StringPool.GetString100(),
            StringPool.GetString101(),
            StringPool.GetString103(),
            StringPool.GetString102(),
        };

        /// <summary>
        /// Every header row must contain all three of these. Their cell values are kept out of the
        /// record identifier and the attributes.
        /// </summary>
        protected static string[] MandatoryColumns = { AccessLevelColumn, StartColumn, EndColumn };

        // ------------------------------------------------------------
        // Static methods
        // ------------------------------------------------------------

        public static List<ColumnEntry> GetAllColumns()
        {
            // Lists each accepted name once, in array order, paired with its normalized key.
            var result = new List<ColumnEntry>();
            foreach (var entry in ACCEPTED_COLUMN_NAMES)
            {
                var column = new ColumnEntry();
                column.SetColumnName(entry);
                column.SetColumnKey(NormalizeHeader(entry));
                result.Add(column);
            }
            return result;
        }

        /// <summary>
        /// Turns an accepted header into its attribute key. GetString89 is replaced outright, and
        /// the other pooled names listed here get one of three suffixes. Any other text, including
        /// the six remaining accepted names, comes back unchanged. Comparison is exact and
        /// case-sensitive.
        /// </summary>
        protected static string NormalizeHeader(string colHeader)
        {
            if (colHeader == StringPool.GetString89())
                return StringPool.GetString104();

            if (colHeader == StringPool.GetString90() || colHeader == StringPool.GetString91())
                return colHeader + StringPool.GetString105();

            if (colHeader == StringPool.GetString103())
                return colHeader + StringPool.GetString107();

            if (colHeader == StringPool.GetString92() || colHeader == StringPool.GetString93() ||
                colHeader == StringPool.GetString94() || colHeader == StringPool.GetString95() ||
                colHeader == StringPool.GetString96() || colHeader == StringPool.GetString97() ||
                colHeader == StringPool.GetString98() || colHeader == StringPool.GetString99() ||
                colHeader == StringPool.GetString100() || colHeader == StringPool.GetString101() ||
                colHeader == StringPool.GetString102())
                return colHeader + StringPool.GetString106();

            return colHeader;
        }

        protected static char ParseSeparator(string colSep)
        {
            if (string.IsNullOrEmpty(colSep)) throw new ImportException(Lang.invalidOrUndefinedColSep);
            return colSep[0];
        }

        /// <summary>
        /// Check if a parsed line is to be ignored.
        /// </summary>
        protected static bool IsBlankSource(int lineCount, string[] cells)
        {
            // A row is skipped when the width is zero, when its first cell starts with the pooled
            // marker prefix, or when all cells are empty. Because && binds before ||, the prefix
            // test runs only for a positive width, and a zero width never touches cells[0].
            return lineCount == 0 || lineCount > 0 && cells[0].StartsWith(StringPool.GetString108()) || IsEmptyLine(cells);
        }


        // check if all cells are empty strings or array is null or empty
        // In this case true is returned
        private static bool IsEmptyLine(string[] content)
        {
            if (content == null || content.Length == 0) return true;
            for (int i = 0; i < content.Length; i++)
            {
                // Whitespace counts as content here, so a row of blanks is not treated as empty.
                if (!string.IsNullOrEmpty(content[i])) return false;
            }
            return true;
        }

        // ------------------------------------------------------------
        // Member variables
        // ------------------------------------------------------------

        protected string FilePath;
        protected char ColumnSeparator;

        protected List<string> ColumnHeaders;
        protected List<ImportRecord> Records;

        /// <summary>
        /// The moment against which each record's active flag is set. It is fixed once per Load, so
        /// all rows of one run use the same time.
        /// </summary>
        protected DateTime ReferenceTime;

        /// <summary>
        /// Format code handed to DateParser for the start and end cells.
        /// </summary>
        protected int DateFormatIndex = 1;

        // ------------------------------------------------------------
        // Constructor
        // ------------------------------------------------------------

        public ImportReader(string fileName, char colSep = ';')
        {
            ColumnHeaders = new List<string>();
            Records = new List<ImportRecord>();
            // The path is resolved before the existence check, so a bare file name is looked for
            // beside the executable.
            this.FilePath = ResolvePath(fileName);
            this.ColumnSeparator = colSep;
            if (!File.Exists(this.FilePath))
                throw new ImportException(string.Format(Lang.fileNotFound, this.FilePath));
        }

        /// <summary>
        /// ParseSeparator runs before the chained constructor, so an empty separator string throws
        /// before the file is looked for. Only its first character is kept; for example, ";;" gives
        /// ';'.
        /// </summary>
        public ImportReader(string fileName, string colSepString) : this(fileName, ParseSeparator(colSepString))
        {
        }

        // ------------------------------------------------------------
        // Methods
        // ------------------------------------------------------------

        public ImportRecord[] GetRecords()
        {
            // Returns a new array, so changing it does not alter Records, though the records
            // inside are the same objects.
            return Records.ToArray();
        }

        public ImportRecord[] GetValidRecords()
        {
            // Keyed by identifier. Dictionary.Add throws on a repeated key, but records added by
            // ParseRow cannot collide here. Two active records with one identifier would both
            // contain ReferenceTime and so would overlap, which CheckOverlap rejects.
            var list = new Dictionary<string, ImportRecord>();
            foreach (var entry in this.Records)
            {
                if (entry.GetIsActive())
                {
                    list.Add(entry.GetIdentifier(), entry);
                }
            }
            return list.Values.ToArray();
        }

        public string[] GetSelectedColumns()
        {
            List<string> result = new List<string>();
            // Keeps header order and drops the mandatory columns, giving the normalized keys of
            // the selection columns that are present.
            foreach (string colHeader in ColumnHeaders)
            {
                if (ACCEPTED_COLUMN_NAMES.Contains(colHeader))
                {
                    result.Add(NormalizeHeader(colHeader));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Parsen und Erstellen der Objekte für den Import
        /// </summary>
        public void Load(DateTime? now = null)
        {
            // ValidateHeaders appends without clearing, so reading again without this reset would
            // report every header as a duplicate.
            this.ColumnHeaders.Clear();
            this.Records.Clear();
            // Without an argument the local clock is read once here; passing a time makes the
            // active flags repeatable.
            if (now == null)
                this.ReferenceTime = DateTime.Now;
            else
                this.ReferenceTime = (DateTime)now;
            this.Read();
        }

        public static string ResolvePath(string filePath)
        {
            try
            {
                // a file name without directory is looked up beside the executable
                if (Path.GetDirectoryName(filePath).Length <= 0)
                {
                    string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    return exePath + Path.DirectorySeparatorChar + filePath;
                }
            }
            catch (Exception) {/*ignore*/}
            return filePath; // path already contains a directory
           
        }

        // ------------------------------------------------------------
        // Abstract methods
        // ------------------------------------------------------------

        public abstract void Read();

        protected void ValidateHeaders(List<string> headers)
        {
            foreach (var item in headers)
            {
                // Headers are lowered and trimmed before matching, so " Start " is accepted as
                // start.
                string colHeader = item.ToLower().Trim();
                if (!ACCEPTED_COLUMN_NAMES.Contains(colHeader) && !MandatoryColumns.Contains(colHeader))
                {
                    throw new ImportException(string.Format(Lang.illegalColumnHeader, colHeader));
                }
                // Duplicates are found after case and blanks are normalized, so "End" and "end"
                // clash.
                if (this.ColumnHeaders.Contains(colHeader))
                {
                    // duplicate column header
                    throw new ImportException(string.Format(Lang.duplicateColumnHeader, colHeader));
                }
                this.ColumnHeaders.Add(colHeader);
            }
            // Mandatory checks run only after all headers are taken, so an illegal or duplicate
            // header is reported first.
            foreach (var item in MandatoryColumns)
            {
                if (!this.ColumnHeaders.Contains(item))
                {
                    // mandatory column missing
                    throw new ImportException(string.Format(Lang.mandatoryColumnMissing, item));
                }
            }
            // At least one accepted non-mandatory column is needed, since those values form the
            // record identifier.
            if (GetSelectedColumns().Length < 1)
            {
                // must have at least one user-selection column
                throw new ImportException(Lang.oneUserSelectionColumnRequired);
            }
        }

        protected void ParseRow(List<string> entries, string rowInfo)
        {
            if (entries.Count != this.ColumnHeaders.Count)
            {
                // Rows must have exactly one cell per header; the message gives both counts and
                // the row.
                throw new ImportException(string.Format(Lang.wrongColumnCount, entries.Count, this.ColumnHeaders.Count, rowInfo));
            }
            var parsedEntryColValues = new List<string>();
            string accessLevel = null;
            DateTime accessStart = DateTime.MinValue;
            DateTime accessEnd = DateTime.MinValue;
            var columnHeaderNameValue = new Dictionary<string, string>();

            for (int i = 0; i < this.ColumnHeaders.Count; i++)
            {
                string colHeader = this.ColumnHeaders[i];
                // Every value is lowered and trimmed, dates included, so the identifier and the
                // attributes ignore case.
                string entry = entries[i].ToLower().Trim();
                if (!MandatoryColumns.Contains(colHeader))
                {
                    // optional colHeader
                    parsedEntryColValues.Add(entry);
                    columnHeaderNameValue.Add(NormalizeHeader(colHeader), entry);
                    continue;
                }
                switch (colHeader)
                {
                    case AccessLevelColumn:
                        accessLevel = entry;
                        break;
                    case StartColumn:
                        accessStart = ParseDateTime(entry, rowInfo);
                        break;
                    case EndColumn:
                        accessEnd = ParseDateTime(entry, rowInfo);
                        break;
                }
            }
            // The identifier is the optional values joined in header order with a pooled
            // separator, so rows with the same selection values share it.
            string parsedEntryConcatCols = string.Join(StringPool.GetString12(), parsedEntryColValues.ToArray());
            // The mandatory columns are known to exist, so this catches an empty access level, or
            // a start or end left at DateTime.MinValue.
            if (String.IsNullOrEmpty(accessLevel) || accessStart == DateTime.MinValue || accessEnd == DateTime.MinValue)
            {
                // values missing
                throw new ImportException(string.Format(Lang.illegalOrMissingValues, rowInfo));
            }
            // Equal start and end pass this check but give a record that is never active, since
            // the active test below needs start <= ReferenceTime < end.
            if (accessStart > accessEnd)
            {
                // start date after end date
                throw new ImportException(string.Format(Lang.invalidTimePeriod, rowInfo));
            }
            // Checked before the new record is added, so the row is compared only with earlier
            // rows.
            CheckOverlap(parsedEntryConcatCols, accessStart, accessEnd, rowInfo);
            var newParsedEntry = new ImportRecord(parsedEntryConcatCols, rowInfo);
            newParsedEntry.SetAttributes(columnHeaderNameValue);
            // The period is half-open. With start 08:00 and end 17:00, a reference time of 17:00
            // makes the record inactive, while 08:00 makes it active.
            newParsedEntry.SetIsActive(this.ReferenceTime >= accessStart && this.ReferenceTime < accessEnd);
            newParsedEntry.SetAccessLevel(accessLevel);
            newParsedEntry.SetStartTime(accessStart);
            newParsedEntry.SetEndTime(accessEnd);
            // add parsed entry
            Records.Add(newParsedEntry);
        }

        protected void CheckOverlap(string parsedEntryConcatCols, DateTime start, DateTime end, string rowInfo)
        {
            // check for overlapping timeperiods
            var samePeopleSelectors = Records.Where(item => item.GetIdentifier() == parsedEntryConcatCols).ToArray();
            if (samePeopleSelectors.Any())
            {
                for (int j = 0; j < samePeopleSelectors.Count(); j++)
                {
                    // Half-open overlap test: 08:00–12:00 followed by 12:00–16:00 passes, because
                    // 12:00 < 12:00 is false. By contrast, 08:00–12:00 and 11:00–16:00 fail.
                    if (samePeopleSelectors[j].GetStartTime() < end && start < samePeopleSelectors[j].GetEndTime())
                    {
                        // The message names the earlier row first, then the current one.
                        throw new ImportException(string.Format(Lang.timeOverlap, samePeopleSelectors[j].GetRowNumber(), rowInfo));
                    }
                }
            }
        }

        protected DateTime ParseDateTime(String dateString, string rowInfo)
        {
            try
            {
                return DateParser.ParseDate(dateString, DateFormatIndex);
            }
            catch (Exception)
            {
                // Any parsing failure, including DateParser's plain Exception, becomes an
                // ImportException naming the value and the row.
                throw new ImportException(string.Format(Lang.illegalDateTimeValue, dateString, rowInfo));
            }
        }
    }
}
