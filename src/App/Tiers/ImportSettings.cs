/*
 * Reads and writes the import settings through the SyncSettings key-value store: file path, column
 * separator, import interval, user field and date format code. Each getter catches any failure,
 * whether of the lookup or of number parsing, and returns a fallback instead. Callers therefore
 * get a default rather than an exception.
 */
using App.Text;
using Cal2NetCfg;

namespace App.Tiers
{
    public class ImportSettings : SyncSettings
    {
        public const string RegistryKeyRoot = "Net2CalSyncServer";
        public const string WindowTitle = "Net2 Calendar SyncServer";

        private const string CSV_PATH = "ImportFilePath";
        private const string COL_SEP = "ColumnSeparator";
        private const string INTERVAL = "ImportInterval";
        private const string AL_USER_FIELD = "ALUserField";
        private const string DateFormat = "DateFormat";
        private const string DEFAULT_CSV_FILE = "csv_sample.csv";
        private const string DEFAULT_COL_SEP = ";";
        private const int DEFAULT_INTERVAL = 60;
        private const string DEFAULT_AL_USER_FIELD = "Field10_50";
        private const int DEFAULT_DATE_FORMAT = 1;

        public override string GetName()
        {
            return StringPool.GetString1();
        }

        public override string GetDescription()
        {
            return StringPool.GetString2();
        }

        public string GetImportFilePath()
        {
            try
            {
                return GetKeyValue(CSV_PATH);
            }
            catch
            {
                // Any failure of the lookup yields a pooled default path.
                return StringPool.GetString123();
            }
        }

        public void SetImportFilePath(string value)
        {
            SetKeyValue(CSV_PATH, value);
        }

        public string GetColumnSeparator()
        {
            try
            {
                return GetKeyValue(COL_SEP);
            }
            catch
            {
                // The separator fallback is a pooled string, and ImportReader's string constructor
                // uses only its first character.
                return StringPool.GetString117();
            }
        }

        public void SetColumnSeparator(string value)
        {
            SetKeyValue(COL_SEP, value);
        }

        public int GetImportInterval()
        {
            try
            {
                // A failed lookup falls back to 60, and so does text that is not a whole number,
                // such as "abc" or "60s".
                return int.Parse(GetKeyValue(INTERVAL));
            }
            catch
            {
                return DEFAULT_INTERVAL;
            }
        }

        public void SetImportInterval(int value)
        {
            SetKeyValue(INTERVAL, value.ToString());
        }

        public string GetAlUserField()
        {
            try
            {
                return GetKeyValue(AL_USER_FIELD);
            }
            catch
            {
                return StringPool.GetString17();
            }
        }

        public void SetAlUserField(string value)
        {
            SetKeyValue(AL_USER_FIELD, value);
        }

        public int GetDateFormatCode()
        {
            try
            {
                // As with the interval, unreadable or non-numeric values give code 1, the same
                // value that DateFormatIndex starts with.
                return int.Parse(GetKeyValue(DateFormat));
            }
            catch
            {
                return DEFAULT_DATE_FORMAT;
            }
        }

        public void SetDateFormatCode(int value)
        {
            SetKeyValue(DateFormat, value);
        }
    }
}
