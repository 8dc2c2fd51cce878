/*
 * Holds a display name and a key for one column. ImportReader.GetAllColumns fills one entry per
 * accepted header name, and takes the key from NormalizeHeader.
 */
namespace App.Tiers
{
    public class ColumnEntry
    {
        private string columnName;
        private string columnKey;

        public string GetColumnName()
        {
            return columnName;
        }

        public void SetColumnName(string columnName)
        {
            this.columnName = columnName;
        }

        public string GetColumnKey()
        {
            return columnKey;
        }

        public void SetColumnKey(string columnKey)
        {
            this.columnKey = columnKey;
        }

        public ColumnEntry()
        {
        }
    }
}
