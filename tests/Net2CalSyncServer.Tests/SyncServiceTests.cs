/*
 * Runs the sync logic against a copy of the sample data and a schedule file read every second,
 * then polls the data file for each pass's effect. A scheduled row gives the user its level and
 * keeps their previous level name in Field10_50. Once the row is gone, that level is restored and
 * the field is emptied. Other tests cover one-time notifications, failures at start, a stop during
 * a pass, and running under mono-service.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using App.Tiers;
using Xunit;

namespace Net2CalSyncServer.Tests
{
    public class SyncServiceTests
    {
        private const string Header = "firstname;surname;accesslevel;start;end\n";
        private const string AnnaAllAreas = "anna;berg;all areas;2000-1-1 0:00;2099-12-31 0:00\n";

        /// <summary>
        /// Both helpers reread the file on each call so that WaitFor sees later passes. Field10_50
        /// is the default field for the saved level.
        /// </summary>
        private static string Level(string data, int userId) { return (string)TestEnvironment.User(data, userId)["AccessLevelName"]; }

        private static string Stored(string data, int userId) { return TestEnvironment.User(data, userId)["Field10_50"] as string; }

        /// <summary>
        /// Configure sets a one-second interval, which the fixed sleeps below depend on.
        /// </summary>
        internal static SyncServerLogic Start(string schedulePath)
        {
            TestEnvironment.Configure(schedulePath);
            SyncServerLogic logic = new SyncServerLogic();
            logic.Start();
            return logic;
        }

        [Fact]
        public void PassesGiveScheduledLevelsAndRestoreTheStoredOnes()
        {
            string data = TestEnvironment.CopySampleData();
            // Ben has a stored level that no longer exists.
            DataSet set = new DataSet();
            set.ReadXml(data, XmlReadMode.ReadSchema);
            set.Tables["UsersEx"].Select("UserID = 2")[0]["Field10_50"] = "retired level";
            set.WriteXml(data, XmlWriteMode.WriteSchema);

            SyncServerLogic logic = Start(CsvImportTests.WriteFile(".csv", Header + AnnaAllAreas));
            try
            {
                // Anna's row spans 2000 to 2099, so a pass gives her All Areas and stores her old
                // level, staff.
                Assert.True(TestEnvironment.WaitFor(() => Level(data, 1) == "All Areas" && Stored(data, 1) == "staff"));
                // Ben has no row and his stored name matches no level, so only the field is
                // emptied.
                Assert.True(TestEnvironment.WaitFor(() => Stored(data, 2) == ""));
                Assert.Equal("Staff", Level(data, 2));

                // Leaving only the header removes Anna's row, so the next pass restores Staff.
                File.WriteAllText(new ImportSettings().GetImportFilePath(), Header);
                Assert.True(TestEnvironment.WaitFor(() => Level(data, 1) == "Staff" && Stored(data, 1) == ""));
            }
            finally { logic.Stop(); }
        }

        [Fact]
        public void UnknownLevelOrPersonChangesNobodyAndIsNotifiedOnce()
        {
            string data = TestEnvironment.CopySampleData();
            string before = File.ReadAllText(data);

            SyncServerLogic logic = Start(CsvImportTests.WriteFile(".csv", Header + "anna;berg;no such level;2000-1-1 0:00;2099-12-31 0:00\nzed;nobody;staff;2000-1-1 0:00;2099-12-31 0:00\n"));
            // 3.5 seconds allows several passes, yet exactly two notifications must arrive, and
            // the file must stay byte-for-byte unchanged.
            Thread.Sleep(3500);
            logic.Stop();

            Assert.Equal(2, TestEnvironment.Notifications.Count);
            Assert.Contains("no such level", TestEnvironment.Notifications[0]);
            Assert.Contains("zed", TestEnvironment.Notifications[1]);
            Assert.Equal(before, File.ReadAllText(data));
        }

        [Fact]
        public void StartFailsWithANotificationWhenUnconfiguredOrNet2IsUnreachable()
        {
            TestEnvironment.CopySampleData();
            TestEnvironment.ClearSettings();
            // The unconfigured start throws with one notification. CopySampleData below clears the
            // list before the second case.
            Assert.ThrowsAny<Exception>(() => new SyncServerLogic().Start());
            Assert.Single(TestEnvironment.Notifications);

            TestEnvironment.CopySampleData();
            Environment.SetEnvironmentVariable("NET2_DATA", Path.Combine(Path.GetTempPath(), "missing.xml"));
            Assert.ThrowsAny<Exception>(() => Start(CsvImportTests.WriteFile(".csv", Header + AnnaAllAreas)));
            Assert.Single(TestEnvironment.Notifications);
        }

        [Fact]
        public void NoPassRunsAfterAStopDuringAPass()
        {
            string data = TestEnvironment.CopySampleData();
            SyncServerLogic logic = null;
            // The unknown person's notification comes in the middle of the first pass.
            TestEnvironment.OnNotification = message => logic.Stop();
            logic = Start(CsvImportTests.WriteFile(".csv", Header + "zed;nobody;staff;2000-1-1 0:00;2099-12-31 0:00\n" + AnnaAllAreas));
            Assert.True(TestEnvironment.WaitFor(() => Level(data, 1) == "All Areas"));

            // Ben's row is added after the stop. The wait covers two more intervals, so Staff
            // remaining shows no further pass ran.
            File.AppendAllText(new ImportSettings().GetImportFilePath(), "ben;cole;visitors;2000-1-1 0:00;2099-12-31 0:00\n");
            Thread.Sleep(2500);
            Assert.Equal("Staff", Level(data, 2));
        }

        [Fact]
        public void ServiceRunsUnderMonoServiceUntilSigterm()
        {
            string data = TestEnvironment.CopySampleData();
            TestEnvironment.Configure(CsvImportTests.WriteFile(".csv", Header + AnnaAllAreas));
            // A fresh lock file per run keeps runs apart. The child inherits NET2_DATA and the
            // registry path from this process's environment.
            ProcessStartInfo start = new ProcessStartInfo("mono-service", "--debug -l:" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lock") + " Net2CalSyncServer.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process service = Process.Start(start))
            {
                try { Assert.True(TestEnvironment.WaitFor(() => Level(data, 1) == "All Areas")); }
                finally { Process.Start("kill", "-TERM " + service.Id).WaitForExit(); }
                Assert.True(service.WaitForExit(10000));
            }
        }
    }
}
