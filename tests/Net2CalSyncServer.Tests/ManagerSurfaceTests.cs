/*
 * Checks the pieces the settings manager relies on: ImportSettings values kept in the registry
 * with their defaults, detection of a schedule file's separator and date order, fixed-format date
 * parsing, and the lists of date formats and columns offered for selection.
 */
using System;
using System.Linq;
using App.Tiers;
using Microsoft.Win32;
using Xunit;

namespace Net2CalSyncServer.Tests
{
    public class ManagerSurfaceTests
    {
        [Fact]
        public void SettingsRoundTripThroughTheRegistryWithDefaults()
        {
            // The registry is shared by the whole test process, so the key is removed first. With
            // it gone, every getter returns its default and IsConfigured is false.
            TestEnvironment.ClearSettings();
            ImportSettings settings = new ImportSettings();
            Assert.False(settings.IsConfigured());
            Assert.Equal("csv_sample.csv", settings.GetImportFilePath());
            Assert.Equal(";", settings.GetColumnSeparator());
            Assert.Equal(60, settings.GetImportInterval());
            Assert.Equal("Field10_50", settings.GetAlUserField());
            Assert.Equal(1, settings.GetDateFormatCode());

            settings.SetImportFilePath("/data/plan.csv");
            settings.SetColumnSeparator(",");
            settings.SetImportInterval(15);
            settings.SetAlUserField("Field3_50");
            settings.SetDateFormatCode(7);

            // A second instance reads the values back, so each setter must have written to the
            // registry.
            ImportSettings saved = new ImportSettings();
            Assert.True(saved.IsConfigured());
            Assert.Equal("/data/plan.csv", saved.GetImportFilePath());
            Assert.Equal(",", saved.GetColumnSeparator());
            Assert.Equal(15, saved.GetImportInterval());
            Assert.Equal("Field3_50", saved.GetAlUserField());
            Assert.Equal(7, saved.GetDateFormatCode());

            // A non-numeric interval written straight into the key must fall back to the default
            // of 60 rather than throw.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + saved.GetName(), true)) { key.SetValue("ImportInterval", "soon"); }
            Assert.Equal(60, saved.GetImportInterval());
        }

        /// <summary>
        /// The rows cover year-first dates (Tier1); day-first dates with commas, a # line and a
        /// blank line (Tier7); month-first dates with dashes (Tier4); and ISO dates with T (Tier9).
        /// In the last row, 01/02/2026 and 03-04-2026 fit either order and come out as Tier7.
        /// </summary>
        [Theory]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;2026-12-31 8:00;2027-1-1 0:00\n", Tier.Tier1, ';')]
        [InlineData("# day first\nfirstname,accesslevel,start,end\n\nanna,staff,31/12/2026 8:00,1/1/2027 0:00\n", Tier.Tier7, ',')]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;12-31-2026 8:00;01-01-2027 0:00\n", Tier.Tier4, ';')]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;2026-12-31T08:00:00;2027-01-01T00:00:00\n", Tier.Tier9, ';')]
        [InlineData("firstname;accesslevel;start;end\nanna;staff;01/02/2026 8:00;03-04-2026 0:00\n", Tier.Tier7, ';')]
        public void FormatDetectionFindsSeparatorAndDateOrder(string content, Tier format, char separator)
        {
            // The source is given ";" yet reports ',' for the comma file, so the separator is
            // taken from the content.
            SeparatorFormat detected = new CsvImportSource(CsvImportTests.WriteFile(".csv", content), ";").GetAllColumns();
            Assert.Equal(format, detected.GetFormat());
            Assert.Equal(separator, detected.GetSeparator());
        }

        [Fact]
        public void FormatDetectionThrowsWhenTheSeparatorCannotBeTold()
        {
            // The header mixes ';' and ',', so detection must throw.
            string path = CsvImportTests.WriteFile(".csv", "firstname;accesslevel,start;end\nanna;staff;2026-12-31 8:00;2027-1-1 0:00\n");
            Assert.ThrowsAny<Exception>(() => new CsvImportSource(path, ";").GetAllColumns());
        }

        [Fact]
        public void ParseDateTakesTheFixedOrTheFreeFormat()
        {
            DateTime expected = new DateTime(2026, 12, 31, 8, 5, 0);
            // Code 7 reads day/month/year after trimming spaces, and code 9 reads the ISO form. A
            // year-first string under code 7 throws, so a fixed code has no fallback.
            Assert.Equal(expected, DateParser.ParseDate(" 31/12/2026 8:05 ", 7));
            Assert.Equal(expected, DateParser.ParseDate("2026-12-31T08:05:00", 9));
            Assert.ThrowsAny<Exception>(() => DateParser.ParseDate("2026-12-31 8:05", 7));
        }

        [Fact]
        public void ManagerListsDateFormatsAndColumns()
        {
            DateFormatPair[] formats = DateParser.GetDateFormats();
            // Codes run 1 to 9 in order, so index 6 holds code 7.
            Assert.Equal(Enumerable.Range(1, 9), formats.Select(pair => (int)pair.GetFormat()));
            Assert.StartsWith("Day/Month/Year", formats[6].ToString());

            // Maps each column's display name to its key, for example department to
            // departmentname.
            var columns = ImportReader.GetAllColumns().ToDictionary(column => column.GetColumnName(), column => column.GetColumnKey());
            Assert.Equal(21, columns.Count);
            Assert.Equal("departmentname", columns["department"]);
            Assert.Equal("field13_memo", columns["field13"]);
            Assert.Equal("surname", columns["surname"]);
        }
    }
}
