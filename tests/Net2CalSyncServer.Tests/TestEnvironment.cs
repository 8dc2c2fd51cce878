using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using App.Tiers;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;
using Net2SrvBase;
using Xunit;

// The registry, NET2_DATA and the notification log are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Net2CalSyncServer.Tests
{
    /// <summary>
    /// A temporary registry, a copy of the stand-in's sample data and the notifications sent.
    /// </summary>
    internal static class TestEnvironment
    {
        private static readonly NotificationAppender notifications = new NotificationAppender();

        static TestEnvironment()
        {
            // Mono reads this before the first registry access of the process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(Notifier).Assembly);
            ((Logger)hierarchy.GetLogger(typeof(Notifier).FullName)).AddAppender(notifications);
            hierarchy.Configured = true;
        }

        /// <summary>
        /// Forgets all settings: the service is not configured.
        /// </summary>
        public static void ClearSettings()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\" + new ImportSettings().GetName(), false);
        }

        /// <summary>
        /// Saves settings for the schedule file, with a pass every second.
        /// </summary>
        public static void Configure(string importFile)
        {
            ClearSettings();
            ImportSettings settings = new ImportSettings();
            settings.SetImportFilePath(importFile);
            settings.SetImportInterval(1);
        }

        /// <summary>
        /// Points NET2_DATA at a fresh copy of the sample data and returns its path; the
        /// notifications sent so far and their callback are cleared with it.
        /// </summary>
        public static string CopySampleData()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Net2Data.xml"), path);
            Environment.SetEnvironmentVariable("NET2_DATA", path);
            notifications.Messages.Clear();
            notifications.OnMessage = null;
            return path;
        }

        public static List<string> Notifications { get { return notifications.Messages; } }

        /// <summary>
        /// Called with each notification, on the thread that sends it.
        /// </summary>
        public static Action<string> OnNotification { set { notifications.OnMessage = value; } }

        /// <summary>
        /// The user's row in the data file, read again on each call.
        /// </summary>
        public static DataRow User(string dataPath, int userId)
        {
            DataSet data = new DataSet();
            data.ReadXml(dataPath, XmlReadMode.ReadSchema);
            return data.Tables["UsersEx"].Select("UserID = " + userId)[0];
        }

        /// <summary>
        /// Waits up to ten seconds for the condition; a file being written counts as not yet.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                try { if (condition()) { return true; } }
                catch (Exception) { }
                Thread.Sleep(100);
            }
            return false;
        }

        private class NotificationAppender : AppenderSkeleton
        {
            public readonly List<string> Messages = new List<string>();
            public Action<string> OnMessage;

            protected override void Append(LoggingEvent loggingEvent)
            {
                lock (Messages) { Messages.Add(loggingEvent.RenderedMessage); }
                if (OnMessage != null) { OnMessage(loggingEvent.RenderedMessage); }
            }
        }
    }
}
