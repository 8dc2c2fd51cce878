/*
 * Holds one parsed import row: the identifier built from its selection values, the row number, the
 * access level, the access period, and the attribute map keyed by normalized header.
 * ImportReader.ParseRow creates it and sets every field. The active flag is stored as computed
 * against the reader's reference time and is not re-evaluated later. FormatAttributes and ToString
 * render the record as text.
 */
using App.Text;
using System;
using System.Collections.Generic;

namespace App.Tiers
{
    public class ImportRecord
    {
        /// <summary>
        /// The selection values joined into one string. CheckOverlap and GetValidRecords use it to
        /// tell rows apart.
        /// </summary>
        private string colValues;
        private string rowInfo;
        private string accessLevel;
        /// <summary>
        /// Holds the dictionary reference that was passed in, so later changes made through that
        /// reference show here.
        /// </summary>
        private Dictionary<string, string> columnHeaderNameValue; // optional
        private bool isActive;
        private DateTime accessStart;
        private DateTime accessEnd;

        public string GetIdentifier()
        {
            return this.colValues;
        }

        /// <summary>
        /// Returns the row text given at construction, such as the workbook row number as a string.
        /// </summary>
        public string GetRowNumber()
        {
            return rowInfo;
        }

        public string GetAccessLevel()
        {
            return this.accessLevel;
        }

        public void SetAccessLevel(string accessLevel)
        {
            this.accessLevel = accessLevel;
        }

        public Dictionary<string, string> GetAttributes()
        {
            return this.columnHeaderNameValue;
        }

        public void SetAttributes(Dictionary<string, string> nameValue)
        {
            this.columnHeaderNameValue = nameValue;
        }

        public bool GetIsActive()
        {
            return this.isActive;
        }

        public void SetIsActive(bool isActive)
        {
            this.isActive = isActive;
        }

        public DateTime GetStartTime()
        {
            return this.accessStart;
        }

        public void SetStartTime(DateTime start)
        {
            this.accessStart = start;
        }

        public DateTime GetEndTime()
        {
            return this.accessEnd;
        }

        public void SetEndTime(DateTime end)
        {
            this.accessEnd = end;
        }

        public ImportRecord(string entryConcatCols, string rowInfo)
        {
            this.colValues = entryConcatCols;
            this.rowInfo = rowInfo;
        }

        public string FormatAttributes()
        {
            // A record without attributes renders a pooled fixed text instead of throwing.
            if (this.GetAttributes() == null)
            {
                return StringPool.GetString115();
            }
            var parts = new List<string>();
            foreach (KeyValuePair<string, string> pair in this.GetAttributes())
            {
                // Each pair is formatted through a pooled format string, with the key and the
                // value as arguments.
                parts.Add(string.Format(StringPool.GetString116(), pair.Key, pair.Value));
            }
            return string.Join(StringPool.GetString117(), parts.ToArray());
        }

        public override string ToString()
        {
            var lines = new List<string>();
            lines.Add(StringPool.GetString3() + this.colValues);
            lines.Add(StringPool.GetString118() + this.rowInfo);
            lines.Add(StringPool.GetString119() + this.GetIsActive().ToString());
            lines.Add(StringPool.GetString120() + this.GetAccessLevel() + StringPool.GetString55());
            lines.Add(StringPool.GetString121() + this.FormatAttributes() + StringPool.GetString51());
            // Joins the five labelled lines with a pooled separator.
            return string.Join(StringPool.GetString7(), lines.ToArray());
        }
    }
}
