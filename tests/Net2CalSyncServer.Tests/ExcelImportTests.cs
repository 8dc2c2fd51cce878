/*
 * Builds minimal .xlsx packages by hand with ZipArchive and checks ExcelImportReader against them.
 * The tests cover rows spread over several sheets and read at a reference time, and a later sheet
 * that reuses the first sheet's header. They also cover the error for a missing mandatory column.
 * The last test starts the sync service on a workbook schedule and waits for user 1's access level
 * in the copied sample data to change.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using App.Tiers;
using Xunit;

namespace Net2CalSyncServer.Tests
{
    public class ExcelImportTests
    {
        /// <summary>
        /// The lower-case header row: the two identifying columns followed by the three that the
        /// reader requires.
        /// </summary>
        private static readonly object[] Header = { "firstname", "surname", "accesslevel", "start", "end" };

        /// <summary>
        /// Writes an .xlsx workbook, a sheet per array: a string is a text cell, a DateTime a date
        /// cell, null no cell.
        /// </summary>
        private static string WriteWorkbook(params object[][][] sheets)
        {
            // These are the standard SpreadsheetML and package relationship namespaces; a reader
            // matches them exactly, so they must not change.
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rels = "http://schemas.openxmlformats.org/package/2006/relationships";
            const string docRels = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            // These three builders collect one entry per sheet for workbook.xml, its relationships
            // and the content types. They are written after the loop because those parts must list
            // every sheet.
            StringBuilder sheetList = new StringBuilder(), sheetRels = new StringBuilder(), overrides = new StringBuilder();
            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                // Sheets are numbered from 1, so that the name SheetN, relationship rIdN and part
                // sheetN.xml stay in step.
                for (int s = 1; s <= sheets.Length; s++)
                {
                    sheetList.AppendFormat("<sheet name=\"Sheet{0}\" sheetId=\"{0}\" r:id=\"rId{0}\"/>", s);
                    sheetRels.AppendFormat("<Relationship Id=\"rId{0}\" Type=\"{1}/worksheet\" Target=\"worksheets/sheet{0}.xml\"/>", s, docRels);
                    overrides.AppendFormat("<Override PartName=\"/xl/worksheets/sheet{0}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>", s);
                    StringBuilder rows = new StringBuilder();
                    for (int r = 1; r <= sheets[s - 1].Length; r++)
                    {
                        // A row with no cells is still written as an empty row element. A null
                        // cell writes nothing, so the references of the cells after it keep their
                        // letters.
                        rows.AppendFormat("<row r=\"{0}\">", r);
                        object[] cells = sheets[s - 1][r - 1];
                        for (int c = 0; c < cells.Length; c++)
                        {
                            // 'A' + c gives column letters A to Z only, which is enough for rows
                            // of at most five cells.
                            string reference = (char)('A' + c) + r.ToString();
                            // A DateTime becomes an OLE Automation serial number with style 1, so
                            // the reader sees a number formatted as a date; noon adds .5 to the
                            // day. The invariant culture keeps the decimal point from becoming a
                            // comma.
                            if (cells[c] is DateTime)
                            {
                                rows.AppendFormat("<c r=\"{0}\" s=\"1\"><v>{1}</v></c>", reference, ((DateTime)cells[c]).ToOADate().ToString(CultureInfo.InvariantCulture));
                            }
                            else if (cells[c] != null)
                            {
                                // Inline strings avoid a shared strings part;
                                // SecurityElement.Escape turns characters such as < and & into XML
                                // entities.
                                rows.AppendFormat("<c r=\"{0}\" t=\"inlineStr\"><is><t>{1}</t></is></c>", reference, SecurityElement.Escape((string)cells[c]));
                            }
                        }
                        rows.Append("</row>");
                    }
                    Add(zip, "xl/worksheets/sheet" + s + ".xml", "<worksheet xmlns=\"" + main + "\"><sheetData>" + rows + "</sheetData></worksheet>");
                }
                // The content types give defaults for .rels and .xml parts, plus overrides for the
                // workbook, the styles and each sheet.
                Add(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>" + overrides + "</Types>");
                Add(zip, "_rels/.rels", "<Relationships xmlns=\"" + rels + "\"><Relationship Id=\"rId1\" Type=\"" + docRels + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Add(zip, "xl/workbook.xml", "<workbook xmlns=\"" + main + "\" xmlns:r=\"" + docRels + "\"><sheets>" + sheetList + "</sheets></workbook>");
                Add(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + rels + "\">" + sheetRels
                    + "<Relationship Id=\"rIdStyles\" Type=\"" + docRels + "/styles\" Target=\"styles.xml\"/></Relationships>");
                // Style 1 shows a date and time (built-in number format 22).
                Add(zip, "xl/styles.xml", "<styleSheet xmlns=\"" + main + "\"><cellXfs count=\"2\"><xf numFmtId=\"0\"/><xf numFmtId=\"22\" applyNumberFormat=\"1\"/></cellXfs></styleSheet>");
            }
            return path;
        }

        private static void Add(ZipArchive zip, string name, string content)
        {
            // StreamWriter writes UTF-8 without a byte order mark, matching the declaration;
            // disposing it closes the zip entry.
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + content);
            }
        }

        [Fact]
        public void WorkbookGivesTheRowsActiveAtTheReferenceTime()
        {
            // Sheet 1 has an empty row before the header and one after Anna's row; sheet 2 has no
            // header and uses sheet 1's. The empty rows give no record, so 3 remain. Dates may be
            // date cells or text. Carla's row ends exactly at the reference time and is not
            // active; Ben's starts then and is.
            string path = WriteWorkbook(
                new[]
                {
                    new object[0],
                    Header,
                    new object[] { "Anna", "Berg", "All Areas", new DateTime(2026, 6, 1, 8, 0, 0), new DateTime(2026, 7, 1) },
                    new object[0],
                },
                new[]
                {
                    new object[] { "Ben", "Cole", "Night Shift", "2026-6-15 12:00", "2026-6-16 0:00" },
                    new object[] { "Carla", "Diaz", "Staff", "2026-1-1 0:00", new DateTime(2026, 6, 15, 12, 0, 0) },
                });
            ExcelImportReader reader = new ExcelImportReader(path);
            reader.Load(new DateTime(2026, 6, 15, 12, 0, 0));

            Assert.Equal(new[] { "firstname", "surname" }, reader.GetSelectedColumns());
            Assert.Equal(3, reader.GetRecords().Length);
            var active = reader.GetValidRecords().ToDictionary(r => r.GetIdentifier(), r => r.GetAccessLevel());
            Assert.Equal(2, active.Count);
            Assert.Equal("all areas", active["anna/berg"]);
            Assert.Equal("night shift", active["ben/cole"]);
        }

        [Fact]
        public void LaterSheetWithFewerColumnsGivesEmptyCells()
        {
            // The header here is in a different order from Header. The second sheet's row has only
            // four cells, so its surname is empty and its identifier ends in "/".
            string path = WriteWorkbook(
                new[]
                {
                    new object[] { "accesslevel", "start", "end", "firstname", "surname" },
                    new object[] { "Staff", "2026-1-1 0:00", "2027-1-1 0:00", "Anna", "Berg" },
                },
                new[] { new object[] { "Visitors", "2026-1-1 0:00", "2027-1-1 0:00", "Dan" } });
            ExcelImportReader reader = new ExcelImportReader(path);
            reader.Load(new DateTime(2026, 6, 15, 12, 0, 0));
            Assert.Equal(new[] { "staff/anna/berg", "visitors/dan/" }, reader.GetValidRecords().Select(r => r.GetAccessLevel() + "/" + r.GetIdentifier()));
        }

        [Fact]
        public void WorkbookWithoutAMandatoryColumnFailsNamingTheFile()
        {
            string path = WriteWorkbook(new[] { new object[] { "firstname", "accesslevel", "start" } });
            // Passing null as the reference time still fails, because the missing 'end' column is
            // reported with the file's path.
            ImportException error = Assert.Throws<ImportException>(() => new ExcelImportReader(path).Load(null));
            Assert.Contains(path, error.Message);
            Assert.Contains("'end'", error.Message);
        }

        [Fact]
        public void ServiceReadsAWorkbookSchedule()
        {
            // The schedule row runs from 2000 to 2099, so it is active whenever the test runs. The
            // assertion holds only if WaitFor sees user 1 get the Visitors access level. The
            // finally block stops the service even when the wait fails.
            string data = TestEnvironment.CopySampleData();
            SyncServerLogic logic = SyncServiceTests.Start(WriteWorkbook(new[]
            {
                Header,
                new object[] { "anna", "berg", "visitors", new DateTime(2000, 1, 1), new DateTime(2099, 1, 1) },
            }));
            try { Assert.True(TestEnvironment.WaitFor(() => (string)TestEnvironment.User(data, 1)["AccessLevelName"] == "Visitors")); }
            finally { logic.Stop(); }
        }
    }
}
