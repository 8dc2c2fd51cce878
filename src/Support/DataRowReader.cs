using System;
using System.Data;

namespace Support
{
    /// <summary>
    /// Reads typed cell values from query results, with defaults for missing values.
    /// </summary>
    public static class DataRowReader
    {
        /// <summary>
        /// True when the set holds a first table, with rows unless acceptEmpty.
        /// </summary>
        public static bool HasTable(DataSet data, bool acceptEmpty)
        {
            return data != null && data.Tables.Count > 0 && (acceptEmpty || data.Tables[0].Rows.Count > 0);
        }

        public static int GetValue(DataRow row, int index, int defaultValue)
        {
            try { return IsMissing(row[index]) ? defaultValue : Convert.ToInt32(row[index]); }
            catch (Exception) { return defaultValue; }
        }

        public static string GetValue(DataRow row, int index, string defaultValue)
        {
            try { return IsMissing(row[index]) ? defaultValue : Convert.ToString(row[index]); }
            catch (Exception) { return defaultValue; }
        }

        /// <summary>
        /// The cell as string, null for DBNull.
        /// </summary>
        public static string GetStringOrNull(DataRow row, int index)
        {
            return IsMissing(row[index]) ? null : row[index].ToString();
        }

        private static bool IsMissing(object value) { return value == null || value == DBNull.Value; }
    }
}
