/*
 * Reads a schedule file path and an interval in seconds from the command line. For a .csv file,
 * CsvImportSource detects the separator and date format, and both are copied into an
 * ImportSettings. The program then prints the accepted column headers and the numbered date
 * formats. Finally it stores the absolute path and the interval in the same settings and prints
 * them back through the getters.
 */
using System;
using System.IO;
using App.Tiers;

namespace Configure
{
    /// <summary>
    /// What the Manager application does: detects a schedule file's format, shows the accepted
    /// columns and date formats, and saves the service's settings.
    /// Usage: Configure SCHEDULE_FILE INTERVAL_SECONDS
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Exactly two arguments are required; any other count prints the usage to standard
            // error and exits with code 2.
            if (args.Length != 2) { Console.Error.WriteLine("Usage: Configure SCHEDULE_FILE INTERVAL_SECONDS"); return 2; }
            string path = Path.GetFullPath(args[0]);
            ImportSettings settings = new ImportSettings();

            // ToLower makes the extension check case-insensitive, so "A.CSV" also matches; other
            // files skip detection.
            if (path.ToLower().EndsWith(".csv"))
            {
                SeparatorFormat format = new CsvImportSource(path, ";").GetAllColumns();
                Console.WriteLine("Detected separator '{0}', date format {1}", format.GetSeparator(), (int)format.GetFormat());
                settings.SetColumnSeparator(format.GetSeparator().ToString());
                // The same enum number is printed here and in the date format list below, so the
                // two can be matched.
                settings.SetDateFormatCode((int)format.GetFormat());
            }

            Console.WriteLine("Accepted columns (header -> key):");
            foreach (ColumnEntry column in ImportReader.GetAllColumns()) { Console.WriteLine("  {0} -> {1}", column.GetColumnName(), column.GetColumnKey()); }

            Console.WriteLine("Date formats:");
            foreach (DateFormatPair pair in DateParser.GetDateFormats()) { Console.WriteLine("  {0}: {1}", (int)pair.GetFormat(), pair); }

            settings.SetImportFilePath(path);
            // int.Parse throws on a non-numeric interval, after the listings above have already
            // been printed.
            settings.SetImportInterval(int.Parse(args[1]));
            Console.WriteLine("Saved: file '{0}', separator '{1}', date format {2}, interval {3} s",
                settings.GetImportFilePath(), settings.GetColumnSeparator(), settings.GetDateFormatCode(), settings.GetImportInterval());
            return 0;
        }
    }
}
