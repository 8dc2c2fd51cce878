/*
 * Reads users and access levels through UserDataService and writes one user's level back.
 * ReadUsers builds a query from the selected columns plus the field holding a user's saved
 * original level, then keys each user by the lowercased selected values joined together.
 * ReadAccessLevels maps lowercase level names to ids. UpdateUserAccessLevel reloads one user, sets
 * one of fourteen custom fields chosen by name, and passes the user's other properties unchanged
 * with the new level id to service.a. Bad data surfaces as SyncDataException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Net2CalSyncServer.DAOs;
using log4net;
using Net2Base.Net2Proxy;
using Support;
using App.Text;
using Resources = Net2CalSyncServer.Resources;

namespace App.Tiers
{
    public class UserDataReader
    {
        public UserDataReader(UserDataService dataService) { service = dataService; }

        private UserDataService service;

        private static readonly ILog logger = LogManager.GetLogger(typeof(UserDataReader));

        /// <summary>
        /// Columns failing IsSafeColumnName are left out of the query but keep their slot in the
        /// key. Their value stays null, and string.Join turns it into an empty part.
        /// </summary>
        public Dictionary<string, UserEntry> ReadUsers(string[] columns, string alUserField)
        {
            Dictionary<string, UserEntry> users = new Dictionary<string, UserEntry>();

            StringBuilder query = new StringBuilder(StringPool.GetString8());

            foreach (string column in columns)
            {
                if (!IsSafeColumnName(column)) { continue; }
                query.Append(StringPool.GetString7()); query.Append(column);
            }
            // An unsafe field name is not added, and unless the result holds that column anyway,
            // the lookup below throws.
            if (IsSafeColumnName(alUserField)) { query.Append(StringPool.GetString7()).Append(alUserField); }
            query.Append(StringPool.GetString9());

            query.Append(StringPool.GetString10());

            DataSet data = service.b<QueryGetUsers>(query.ToString());
            if (!DataRowReader.HasTable(data, true)) { throw new SyncDataException(string.Format(Resources.Lang.failedToReadNet2Users, service.m())); }

            Dictionary<string, int> columnIndex = new Dictionary<string, int>();
            int index = 0;
            // Column names are lowercased for case-insensitive lookup; two names differing only by
            // case would make Add throw.
            foreach (DataColumn dataColumn in data.Tables[0].Columns) { columnIndex.Add(dataColumn.ColumnName.ToLower(), index++); }

            string fieldKey = alUserField.ToLower();
            if (!columnIndex.ContainsKey(fieldKey)) { throw new SyncDataException(string.Format(Resources.Lang.failedToFindALUserField, alUserField)); }

            int fieldIndex = columnIndex[fieldKey];

            foreach (DataRow row in data.Tables[0].Rows)
            {
                // The user id and level name are taken from positions 0 and 1, so the query must
                // list them first.
                int userId = DataRowReader.GetValue(row, 0, -1);
                string accessLevel = DataRowReader.GetValue(row, 1, StringPool.GetString11()).ToLower();

                // One row with a negative id or an empty level aborts the whole read, not just
                // that row.
                if (userId < 0 || accessLevel.Length <= 0) { throw new SyncDataException(Resources.Lang.illegalNet2UserData); }

                UserEntry user = new UserEntry(userId, accessLevel);

                string[] values = new string[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                {
                    string name = columns[i].ToLower();
                    if (columnIndex.ContainsKey(name))
                    {
                        int position = columnIndex[name];
                        values[i] = DataRowReader.GetValue(row, position, StringPool.GetString11()).ToLower();
                    }
                }

                // The values are joined with a fixed separator, so selecting first name and
                // surname keys a user as the lowercased first name, separator, then surname.
                user.SetUserKey(string.Join(StringPool.GetString12(), values));
                // A duplicate key aborts the read, since a record could then not be matched to a
                // single user.
                if (users.Keys.Contains(user.GetUserKey())) { throw new SyncDataException(string.Format(Resources.Lang.userSelectionNotUnique, user.GetUserKey())); }

                // The saved value is kept raw and may be null; RunSync lowercases it itself.
                user.SetOriginalAccessLevel(DataRowReader.GetStringOrNull(row, fieldIndex));

                users.Add(user.GetUserKey(), user);
            }

            return users;
        }

        /// <summary>
        /// Level names are lowercased. Two names equal after lowercasing make Add throw an
        /// ArgumentException rather than a SyncDataException.
        /// </summary>
        public Dictionary<string, int> ReadAccessLevels()
        {
            Dictionary<string, int> levels = new Dictionary<string, int>();

            DataSet data = service.v();
            if (!DataRowReader.HasTable(data, true)) { throw new SyncDataException(string.Format(Resources.Lang.failedToReadNet2AccessLevels, service.m())); }

            foreach (DataRow row in data.Tables[0].Rows)
            {
                int levelId = DataRowReader.GetValue(row, 0, -1);
                string levelName = DataRowReader.GetValue(row, 1, StringPool.GetString11()).ToLower();

                if (levelId < 0 || levelName.Length <= 0) { throw new SyncDataException(Resources.Lang.illegalNet2AccessLevel); }

                levels.Add(levelName, levelId);
            }

            return levels;
        }

        /// <summary>
        /// An unknown field name throws from SetUserField before anything is written.
        /// </summary>
        public void UpdateUserAccessLevel(int userId, int accessLevelId, string fieldName, string fieldValue)
        {
            IUserView user = service.A(userId, false, true);
            if (user == null) { throw new SyncDataException(string.Format(Resources.Lang.userDoesNotExist, userId)); }

            // Slot 0 is null so that custom field N sits at index N.
            string[] fields = GetUserFields(user);

            SetUserField(fields, fieldName, fieldValue);

            // A negative id keeps the user's current level, so only the custom field changes.
            if (accessLevelId < 0) { logger.WarnFormat(StringPool.GetString13(), userId, accessLevelId); accessLevelId = user.AccessLevelId; }

            DateTime activation = ClampActivationDate(user.ActivationDate);

            if (!service.a(userId, accessLevelId, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser,
                user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension, user.PIN, activation, user.Active, user.Fax, user.ExpiryDate, fields))
            { throw new SyncDataException(string.Format(Resources.Lang.failedToSetAccessLevel, service.m())); }
        }

        /// <summary>
        /// Returns entry.a() for the first entry whose entry.A() equals name, compared
        /// case-sensitively; otherwise it returns a fixed fallback string.
        /// </summary>
        public string LookupAccessLevelName(string name)
        {
            foreach (AccessLevelEntry entry in service.A(false, false))
            {
                if (entry.A().Equals(name)) { return entry.a(); }
            }
            return StringPool.GetString14();
        }

        private string[] GetUserFields(IUserView user)
        {
            string[] fields =
            {
                null, user.Field1_100, user.Field2_100, user.Field3_50, user.Field4_50,
                user.Field5_50, user.Field6_50, user.Field7_50, user.Field8_50, user.Field9_50,
                user.Field10_50, user.Field11_50, user.Field12_50, user.Field13_Memo, user.Field14_50
            };
            return fields;
        }

        /// <summary>
        /// Narrows candidates by name length and one character, then confirms with a full
        /// comparison. For example, a 9-character name with '3' at index 5 can only fill fields[3].
        /// A null or unmatched name throws with that name in the message.
        /// </summary>
        private void SetUserField(string[] fields, string fieldName, string value)
        {
            if (fieldName != null)
            {
                switch (fieldName.Length)
                {
                    case 10:
                        switch (fieldName.ElementAt(6))
                        {
                            case '_':
                                if (fieldName == StringPool.GetString15()) { fields[1] = value; return; }
                                if (fieldName == StringPool.GetString16()) { fields[2] = value; return; }
                                break;
                            case '0':
                                if (fieldName == StringPool.GetString17()) { fields[10] = value; return; }
                                break;
                            case '1':
                                if (fieldName == StringPool.GetString18()) { fields[11] = value; return; }
                                break;
                            case '2':
                                if (fieldName == StringPool.GetString19()) { fields[12] = value; return; }
                                break;
                            case '4':
                                if (fieldName == StringPool.GetString20()) { fields[14] = value; return; }
                                break;
                        }
                        break;
                    case 9:
                        switch (fieldName.ElementAt(5))
                        {
                            case '3':
                                if (fieldName == StringPool.GetString21()) { fields[3] = value; return; }
                                break;
                            case '4':
                                if (fieldName == StringPool.GetString22()) { fields[4] = value; return; }
                                break;
                            case '5':
                                if (fieldName == StringPool.GetString23()) { fields[5] = value; return; }
                                break;
                            case '6':
                                if (fieldName == StringPool.GetString24()) { fields[6] = value; return; }
                                break;
                            case '7':
                                if (fieldName == StringPool.GetString25()) { fields[7] = value; return; }
                                break;
                            case '8':
                                if (fieldName == StringPool.GetString26()) { fields[8] = value; return; }
                                break;
                            case '9':
                                if (fieldName == StringPool.GetString27()) { fields[9] = value; return; }
                                break;
                        }
                        break;
                    case 12:
                        if (fieldName == StringPool.GetString28())
                        { fields[13] = value; return; }
                        break;
                }
            }
            throw new SyncDataException(StringPool.GetString29() + fieldName);
        }

        /// <summary>
        /// Earlier activation dates are raised to the fixed floor; the floor itself and later dates
        /// pass through unchanged.
        /// </summary>
        private DateTime ClampActivationDate(DateTime date)
        {
            DateTime earliest = new DateTime(1999, 1, 1);
            if (date < earliest) { return earliest; }
            return date;
        }

        /// <summary>
        /// Only non-empty names of letters, digits and underscores pass, because names are spliced
        /// directly into the query text.
        /// </summary>
        private static bool IsSafeColumnName(string name)
        {
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, "^[A-Za-z0-9_]+$");
        }
    }
}
