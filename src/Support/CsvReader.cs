using System.IO;
using System.Text;
using App.Text;

namespace Support
{
    /// <summary>
    /// Reads a CSV file line by line into records: cells are split at the separator, and a cell in
    /// double quotes is unquoted, a doubled quote inside standing for one.
    /// </summary>
    public class CsvReader : StreamReader
    {
        private char separator = ';';
        private bool isComment;

        public CsvReader(string path) : base(path) { }

        public void SetSeparator(char value) { separator = value; }

        /// <summary>
        /// Reads the next line into the record.
        /// </summary>
        public void ReadRecord(CsvRecord record)
        {
            string line = ReadLine() ?? string.Empty;
            isComment = line.Trim().StartsWith(StringPool.GetString108());

            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"')
                {
                    if (quoted && i + 1 < line.Length && line[i + 1] == '"') { cell.Append(c); i++; }
                    else { quoted = !quoted; }
                }
                else if (c == separator && !quoted) { record.Add(cell.ToString()); cell.Clear(); }
                else { cell.Append(c); }
            }
            record.Add(cell.ToString());
        }

        /// <summary>
        /// True when the line just read is a comment line.
        /// </summary>
        public bool IsComment() { return isComment; }
    }
}
