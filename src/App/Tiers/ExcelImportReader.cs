/*
 * Reads an Excel workbook through ExcelDataReader and hands its rows to the shared ImportReader
 * checks. Rows of every sheet are read in turn. The first row that is not blank becomes the header
 * and fixes how many cells later rows get. Every later row is parsed into a record. ReadCells,
 * SetColumnCount and ProcessRow share the headerPending flag and columnCount during one Read.
 */
using App.Text;
using ExcelDataReader;
using log4net;
using Net2CalSyncServer.Resources;
using System;
using System.Collections.Generic;
using System.IO;

namespace App.Tiers
{
    public class ExcelImportReader : ImportReader
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ExcelImportReader));

        private int columnCount;
        /// <summary>
        /// Read resets this flag, so each call starts by looking for a fresh header.
        /// </summary>
        private bool headerPending = true;

        public ExcelImportReader(string fileName) : base(fileName, ';')
        {
        }

        public override void Read()
        {
            headerPending = true;
            try
            {
                using (FileStream stream = File.Open(FilePath, FileMode.Open, FileAccess.Read))
                {
                    using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        // Counts rows across all sheets without restarting, so the number in error
                        // messages is the row's position in the whole workbook.
                        int rowNumber = 0;
                        do
                        {
                            while (reader.Read())
                            {
                                rowNumber++;
                                SetColumnCount(reader.FieldCount);
                                List<string> cells = ReadCells(reader);
                                ProcessRow(cells, rowNumber);
                            }
                        }
                        while (reader.NextResult());
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is rewrapped here, including an ImportException from the header or
                // row checks, so callers see the file path together with the inner message.
                throw new ImportException(string.Format(Lang.errorReadingExcel, FilePath, ex.Message));
            }
        }

        // the column count is taken from the header row only
        private void SetColumnCount(int fieldCount)
        {
            if (headerPending)
            {
                columnCount = fieldCount;
            }
        }

        private void ProcessRow(List<string> cells, int rowNumber)
        {
            // A header row whose first cell is empty leaves columnCount at zero and is skipped
            // with headerPending still set. The next row is then tried as the header, with its
            // width reset from its own field count.
            if (IsBlankSource(columnCount, cells.ToArray()))
            {
                return;
            }
            if (headerPending)
            {
                headerPending = false;
                ValidateHeaders(cells);
                return;
            }
            ParseRow(cells, rowNumber.ToString());
        }

        private List<string> ReadCells(IExcelDataReader reader)
        {
            var cells = new List<string>();
            for (int i = 0; i < columnCount; i++)
            {
                // A later sheet may have fewer columns than the header; its missing cells are null.
                object value = (i < reader.FieldCount) ? reader.GetValue(i) : null;
                if (value == null)
                {
                    if (headerPending)
                    {
                        // While the header is read, its first empty cell ends it, so columns after
                        // a gap in the header row are dropped from every row.
                        columnCount = i;
                        break;
                    }
                    // After the header, an empty cell becomes a pooled placeholder string, so the
                    // row keeps one entry per header column.
                    cells.Add(StringPool.GetString11());
                }
                else if (value is DateTime)
                {
                    // Date cells are turned into text with a fixed pattern, since ParseRow works
                    // only on strings.
                    cells.Add(((DateTime)value).ToString(StringPool.GetString138()));
                }
                else
                {
                    string text = value.ToString();
                    if (IsHeaderEnd(text))
                    {
                        columnCount = i;
                        break;
                    }
                    cells.Add(text);
                }
            }
            return cells;
        }

        private bool IsHeaderEnd(string text)
        {
            // This test applies only to the header; later whitespace-only cells are kept as
            // values.
            return headerPending && string.IsNullOrWhiteSpace(text.Trim());
        }
    }
}
