/*
 * Runs a repeating pass that brings each user's access level in line with an import file.
 * CustomStart validates the settings and m_net2XS, logs the configuration and schedules the first
 * RunSync. Each pass loads the file, updates users whose level differs, restores the saved
 * original level of users no longer listed, and schedules the next pass from its finally block.
 * CustomStop clears m_running and cancels pending callbacks, ending that chain. m_suppressions
 * decides per identifier and problem kind whether an error is logged and notified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Text;
using Net2SrvBase;
using Support;
using log4net;

namespace App.Tiers
{
    public class SyncServerLogic : BaseLogic<ImportSettings>
    {
        private UserDataReader m_userReader;
        /// <summary>
        /// Read by ScheduleNext inside scheduler callbacks and cleared by CustomStop; volatile
        /// makes the cleared value visible to those reads.
        /// </summary>
        private volatile bool m_running;
        private int m_intervalMs;
        private ImportReader m_reader;
        /// <summary>
        /// Receives one text line per applied change; each write takes a lock on the list itself.
        /// </summary>
        private List<string> m_changes;
        private SuppressionList m_suppressions;
        /// <summary>
        /// Starts at -1 so the first pass always counts as changed and logs every record. After
        /// that, records are logged only when the count differs from the previous pass: 10 then 10
        /// logs nothing, 10 then 11 logs all of them.
        /// </summary>
        private int m_lastRecordCount = -1;

        public SyncServerLogic() { }

        protected override void CustomStart()
        {
            logger.Debug(StringPool.GetString31());

            if (!m_settings.IsConfigured()) { Notifier.Send(StringPool.GetString32()); throw new Exception(StringPool.GetString33()); }

            m_suppressions = new SuppressionList();
            m_changes = new List<string>();

            // The interval setting is in seconds, so 60 becomes 60000 ms.
            m_intervalMs = m_settings.GetImportInterval() * 1000;

            // Start aborts with a notification if m_net2XS.F() returns false, before any
            // UserDataReader exists.
            if (!m_net2XS.F())
            {
                Notifier.Send(StringPool.GetString34());
                throw new Exception(StringPool.GetString35());
            }

            m_userReader = new UserDataReader(m_net2XS);

            logger.InfoFormat(StringPool.GetString36());

            logger.InfoFormat(StringPool.GetString37(), m_settings.GetImportFilePath());
            if (IsCsvFile())
            {
                logger.InfoFormat(StringPool.GetString38(), m_settings.GetColumnSeparator());
                logger.InfoFormat(StringPool.GetString39(), m_settings.GetDateFormatCode());
            }
            logger.InfoFormat(StringPool.GetString40(), m_settings.GetImportInterval());
            logger.InfoFormat(StringPool.GetString41(), m_settings.GetAlUserField(), m_userReader.LookupAccessLevelName(m_settings.GetAlUserField()));

            logger.InfoFormat(StringPool.GetString42());

            // Must be set before ScheduleNext, which schedules nothing while m_running is false.
            m_running = true;
            ScheduleNext();
        }

        protected override void CustomStop()
        {
            logger.Debug(StringPool.GetString43());

            m_running = false;
            try {
                // Cancel failures are only logged, so stopping always completes; a callback that
                // still runs finds m_running false and does not reschedule.
                if (m_scheduler != null) { m_scheduler.CancelAll(); }
            }
            catch (Exception ex) { logger.Error(StringPool.GetString44() + ex.Message); }
        }

        private void RunSync(object state)
        {
            logger.Debug(StringPool.GetString45());
            bool changed = false;
            try
            {
                // Paired with EndPass in finally, so even a failing pass closes its suppression
                // pass.
                m_suppressions.BeginPass();

                // The reader is created once and reused, so the path, separator and date settings
                // it was built with stay in force for later passes.
                if (m_reader == null)
                {
                    if (IsCsvFile())
                    {
                        m_reader = new CsvImportSource(m_settings.GetImportFilePath(), m_settings.GetColumnSeparator(), m_settings.GetDateFormatCode());
                    }
                    else
                    {
                        m_reader = new ExcelImportReader(m_settings.GetImportFilePath());
                    }
                }

                // The file is reloaded on every pass, so edits between passes are picked up.
                m_reader.Load();
                ImportRecord[] records = m_reader.GetValidRecords();

                // Users are keyed by the joined lowercase values of the selected columns, so
                // record identifiers must be built the same way to match.
                Dictionary<string, UserEntry> users = m_userReader.ReadUsers(m_reader.GetSelectedColumns(), m_settings.GetAlUserField());
                Dictionary<string, int> accessLevels = m_userReader.ReadAccessLevels();
                List<string> seen = new List<string>();

                changed = m_lastRecordCount != records.Length;
                if (changed) { logger.DebugFormat(StringPool.GetString46(), records.Length); m_lastRecordCount = records.Length; }

                foreach (ImportRecord record in records)
                {
                    if (changed) { logger.Debug(StringPool.GetString47() + record); }

                    // Identifiers are recorded before the checks below, so a record skipped for an
                    // unknown level or user still keeps that user out of the restore loop.
                    if (!seen.Contains(record.GetIdentifier())) { seen.Add(record.GetIdentifier()); }

                    // Keys from ReadAccessLevels are lowercase, so a record level with different
                    // casing is treated as unknown.
                    if (!accessLevels.Keys.Contains(record.GetAccessLevel()))
                    {
                        // The error is logged and sent only when WasReported returns false for
                        // this identifier and problem kind; the record is skipped either way.
                        if (!m_suppressions.WasReported(record.GetIdentifier(), StringPool.GetString48()))
                        {
                            StringBuilder message = new StringBuilder();
                            message.Append(string.Format(StringPool.GetString49(), record.GetAccessLevel()));
                            message.Append(StringPool.GetString50()).Append(record.FormatAttributes()).Append(StringPool.GetString51());

                            logger.Error(message.ToString());
                            Notifier.Send(message.ToString());
                        }
                        continue;
                    }

                    if (!users.Keys.Contains(record.GetIdentifier()))
                    {
                        if (!m_suppressions.WasReported(record.GetIdentifier(), StringPool.GetString52()))
                        {
                            string unknownUser = string.Format(StringPool.GetString53(), record.FormatAttributes());
                            logger.Error(unknownUser);
                            Notifier.Send(unknownUser);
                        }
                        continue;
                    }

                    UserEntry user = users[record.GetIdentifier()];
                    // Only users whose current level name differs from the record's are written
                    // to.
                    if (!user.GetAccessLevel().Equals(record.GetAccessLevel()))
                    {
                        try
                        {
                            // Stays -1 when the user's current level name is not a known level; it
                            // is used only in the change message.
                            int oldLevelId = -1;

                            int newLevelId;
                            if (accessLevels.ContainsKey(record.GetAccessLevel()))
                            {
                                newLevelId = accessLevels[record.GetAccessLevel()];
                            }
                            else
                            {
                                throw new SyncDataException(StringPool.GetString54() + record.GetAccessLevel() + StringPool.GetString55());
                            }

                            // Preserves the pre-sync level. For example, with the field empty, a
                            // user at "staff" moved to "visitor" gets "staff" written to the
                            // field. A later move to "guest" writes "staff" again.
                            string fieldValue = (string.IsNullOrEmpty(user.GetOriginalAccessLevel())) ? user.GetAccessLevel() : user.GetOriginalAccessLevel();

                            // A failed update throws SyncDataException, which is caught below, so
                            // no change line is added for this user.
                            m_userReader.UpdateUserAccessLevel(user.GetUserId(), newLevelId, m_settings.GetAlUserField(), fieldValue);
                            if (accessLevels.ContainsKey(user.GetAccessLevel())) { oldLevelId = accessLevels[user.GetAccessLevel()]; }

                            string change = string.Format(StringPool.GetString56(), record.FormatAttributes(), user.GetAccessLevel(), oldLevelId, record.GetAccessLevel(), newLevelId, fieldValue);

                            lock (m_changes) { m_changes.Add(change); }

                            logger.Info(change);
                        }
                        catch (SyncDataException ex)
                        {
                            if (!m_suppressions.WasReported(record.GetIdentifier(), StringPool.GetString57()))
                            {
                                string error = string.Format(StringPool.GetString58(), record.FormatAttributes(), record.GetAccessLevel(), ex.Message);

                                logger.Error(error);
                                Notifier.Send(error);
                            }
                        }
                    }
                }

                // Restores users who carry a saved original level but no longer appear in the
                // file.
                foreach (string key in users.Keys)
                {
                    UserEntry entry = users[key];

                    // Users with no saved level, or still listed in the file, are left alone.
                    if (String.IsNullOrEmpty(entry.GetOriginalAccessLevel()) || seen.Contains(key)) { continue; }

                    try {
                        bool reset = false;

                        string change;
                        // Lowercased to match the accessLevels keys.
                        string levelName = (entry.GetOriginalAccessLevel() != null) ? entry.GetOriginalAccessLevel().ToLower() : null;
                        if (accessLevels.ContainsKey(levelName))
                        {
                            int levelId = accessLevels[levelName];
                            // Moves the user back to the saved level and overwrites the saved
                            // field with the constant passed here.
                            m_userReader.UpdateUserAccessLevel(entry.GetUserId(), levelId, m_settings.GetAlUserField(), StringPool.GetString11());

                            int previousLevelId = -1;
                            if (accessLevels.ContainsKey(entry.GetAccessLevel())) { previousLevelId = accessLevels[entry.GetAccessLevel()]; }

                            change = string.Format(StringPool.GetString59(), key, entry.GetAccessLevel(), previousLevelId, levelName, levelId);
                        }
                        else
                        {
                            // The saved level no longer exists. Passing -1 makes
                            // UpdateUserAccessLevel keep the current level id while still
                            // overwriting the field, and the change is logged as a warning.
                            m_userReader.UpdateUserAccessLevel(entry.GetUserId(), -1, m_settings.GetAlUserField(), StringPool.GetString11());
                            reset = true;
                            change = string.Format(StringPool.GetString60(), entry.GetOriginalAccessLevel(), key);
                        }

                        lock (m_changes) { m_changes.Add(change); }

                        if (reset) { logger.Warn(change); }
                        else { logger.Info(change); }
                    }
                    catch(SyncDataException ex) {
                        if (!m_suppressions.WasReported(key, StringPool.GetString57()))
                        {
                            string error = string.Format(StringPool.GetString61(), key, entry.GetOriginalAccessLevel(), ex.Message);

                            logger.Error(error);
                            Notifier.Send(error);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any other failure ends the pass, such as ReadUsers rejecting duplicate keys. It
                // is always logged, but its notification goes through suppression under one fixed
                // key.
                logger.Error(ex.Message);
                if (!m_suppressions.WasReported(StringPool.GetString62(), StringPool.GetString63())) { Notifier.Send(ex.Message); }
            }
            finally
            {
                if (logger.IsDebugEnabled)
                {
                    foreach (string item in m_suppressions.GetCleared())
                    {
                        logger.DebugFormat(StringPool.GetString64(), item);
                    }
                }
                m_suppressions.EndPass();
                // Rescheduling in finally keeps the chain alive after failures; each pass requests
                // exactly one following pass.
                ScheduleNext();
            }
        }

        /// <summary>
        /// The next pass is requested only once the current one has finished, and only while the
        /// service is running.
        /// </summary>
        private void ScheduleNext()
        {
            if (m_running)
                m_scheduler.Schedule(m_intervalMs, new Scheduler.SchedulerCallback(RunSync), null);
        }

        /// <summary>
        /// The extension test lowercases the path first, so it ignores case.
        /// </summary>
        private bool IsCsvFile() { return m_settings.GetImportFilePath().ToLower().EndsWith(StringPool.GetString30()); }

        private static readonly ILog logger = LogManager.GetLogger(StringPool.GetString65());
    }
}
