/*
 * Tests CsvImportSource on schedule files written to the temp folder. One test checks which lines
 * become records and which records are active at a fixed reference time. The other checks that
 * each malformed schedule throws an ImportException whose message names the cause.
 */
using System;
using System.IO;
using System.Linq;
using App.Tiers;
using Xunit;

namespace Net2CalSyncServer.Tests
{
    public class CsvImportTests
    {
        /// <summary>
        /// A fixed reference time, 2026-06-15 12:00, keeps the results independent of the clock.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2026, 6, 15, 12, 0, 0);

        internal static string WriteFile(string extension, string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            File.WriteAllText(path, content);
            return path;
        }

        private static CsvImportSource Load(string content)
        {
            CsvImportSource source = new CsvImportSource(WriteFile(".csv", content), ";", 1);
            source.Load(Now);
            return source;
        }

        [Fact]
        public void ScheduleGivesTheRowsActiveAtTheReferenceTime()
        {
            // The comment line and the blank line give no record, so 4 remain. Ben's Night Shift
            // row starts exactly at the reference time and is active; Carla's row ends exactly
            // then and is not. The quoted surname keeps its separator, and its doubled quotes
            // become single.
            CsvImportSource source = Load(
                "# comment line\n" +
                "FirstName;Surname;AccessLevel;Start;End\n" +
                "Anna;\"Berg; \"\"Jr\"\"\";All Areas;2026-6-1 8:00;2026-7-1 0:00\n" +
                "\n" +
                "Ben;Cole;Staff;2026-1-1 0:00;2026-2-1 0:00\n" +
                "Ben;Cole;Night Shift;2026-6-15 12:00;2026-6-16 0:00\n" +
                "Carla;Diaz;Staff;2026-6-1 0:00;2026-6-15 12:00\n");

            Assert.Equal(new[] { "firstname", "surname" }, source.GetSelectedColumns());
            Assert.Equal(4, source.GetRecords().Length);
            var active = source.GetValidRecords().ToDictionary(r => r.GetIdentifier(), r => r.GetAccessLevel());
            Assert.Equal(2, active.Count);
            Assert.Equal("all areas", active["anna/berg; \"jr\""]);
            Assert.Equal("night shift", active["ben/cole"]);
        }

        /// <summary>
        /// The cases are an unknown column, a missing end column, a short row, an unreadable date,
        /// a start after its end, and one person's overlapping rows (June 30 falls before July 1).
        /// Rows are counted with the header as row 1.
        /// </summary>
        [Theory]
        [InlineData("firstname;colour;accesslevel;start;end\n", "colour")]
        [InlineData("firstname;accesslevel;start\n", "'end'")]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;2026-6-1 0:00\n", "row 2")]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;someday;2026-7-1 0:00\n", "'someday' in row 2")]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;2026-7-1 0:00;2026-6-1 0:00\n", "row 2")]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;2026-6-1 0:00;2026-7-1 0:00\nanna;visitors;2026-6-30 0:00;2026-8-1 0:00\n", "Row 2 overlaps row 3")]
        public void BadScheduleFailsNamingTheCause(string content, string expected)
        {
            ImportException error = Assert.Throws<ImportException>(() => Load(content));
            Assert.Contains(expected, error.Message);
        }
    }
}
