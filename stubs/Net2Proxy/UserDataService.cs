// Stand-in for the Net2 server connection, which cannot be had here: it holds the server's
// database as a DataSet read from an XML file (NET2_DATA, else Net2Data.xml beside the program),
// answers the calls that the sync service makes from that data and saves every change to the file.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Net2Base.Net2Proxy
{
    public class UserDataService
    {
        private const string UsersTable = "UsersEx";
        private const string AccessLevelsTable = "AccessLevels";
        private const string UserFieldsTable = "UserFields";

        private readonly object sync = new object();
        private DataSet data;
        private string path;
        private string lastError;

        /// <summary>
        /// Connects: loads the data file; false, with m() set, when it can't.
        /// </summary>
        public bool F()
        {
            lock (sync)
            {
                path = Environment.GetEnvironmentVariable("NET2_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetDirectoryName(typeof(UserDataService).Assembly.Location), "Net2Data.xml");
                }
                try
                {
                    DataSet loaded = new DataSet();
                    loaded.ReadXml(path, XmlReadMode.ReadSchema);
                    data = loaded;
                    return true;
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// The last error text.
        /// </summary>
        public string m() { return lastError; }

        /// <summary>
        /// Runs "SELECT columns FROM table [WHERE condition]" and returns the chosen columns of the
        /// matching rows; null, with m() set, when the query fails.
        /// </summary>
        public DataSet b<T>(string sql)
        {
            lock (sync)
            {
                try
                {
                    Match query = Regex.Match(sql, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+))?$", RegexOptions.IgnoreCase);
                    if (!query.Success) { throw new ArgumentException("Unsupported query: " + sql); }
                    DataTable table = Table(query.Groups[2].Value);
                    string[] columns = query.Groups[1].Value.Split(',').Select(column => ColumnName(table, column.Trim())).ToArray();
                    DataView view = new DataView(table, query.Groups[3].Value, "", DataViewRowState.CurrentRows);
                    DataSet result = new DataSet();
                    result.Tables.Add(view.ToTable(false, columns));
                    return result;
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// The access levels: ID first, name second.
        /// </summary>
        public DataSet v()
        {
            lock (sync)
            {
                try
                {
                    DataSet result = new DataSet();
                    result.Tables.Add(Table(AccessLevelsTable).Copy());
                    return result;
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// The user with this ID, or null.
        /// </summary>
        public IUserView A(int userId, bool withCards, bool withFields)
        {
            lock (sync)
            {
                DataRow row = FindUser(userId);
                return (row == null) ? null : new UserView(row);
            }
        }

        /// <summary>
        /// The user fields: name and label.
        /// </summary>
        public List<AccessLevelEntry> A(bool withEmpty, bool withMemo)
        {
            lock (sync)
            {
                return Table(UserFieldsTable).Rows.Cast<DataRow>()
                    .Select(row => new AccessLevelEntry((string)row["Name"], (string)row["Label"])).ToList();
            }
        }

        /// <summary>
        /// Writes the user's row and saves the file; false, with m() set, when the user or the
        /// access level is unknown.
        /// </summary>
        public bool a(int userId, int accessLevelId, int departmentId, bool antiPassbackUser, bool alarmUser,
            string firstName, string middleName, string surname, string telephone, string extension, string pin,
            DateTime activationDate, bool active, string fax, DateTime expiryDate, string[] fields)
        {
            lock (sync)
            {
                DataRow user = FindUser(userId);
                DataRow level = Table(AccessLevelsTable).Rows.Cast<DataRow>().FirstOrDefault(row => (int)row["AccessLevelID"] == accessLevelId);
                if (user == null) { lastError = "Unknown user ID " + userId; return false; }
                if (level == null) { lastError = "Unknown access level ID " + accessLevelId; return false; }

                user["AccessLevelID"] = accessLevelId;
                user["AccessLevelName"] = level["AccessLevelName"];
                user["DepartmentID"] = departmentId;
                user["AntiPassbackUser"] = antiPassbackUser;
                user["AlarmUser"] = alarmUser;
                user["FirstName"] = firstName;
                user["MiddleName"] = middleName;
                user["Surname"] = surname;
                user["Telephone"] = telephone;
                user["Extension"] = extension;
                user["PIN"] = pin;
                user["ActivationDate"] = activationDate;
                user["Active"] = active;
                user["Fax"] = fax;
                user["ExpiryDate"] = expiryDate;
                // Field columns are named FieldN_size: fields[N] is user field N.
                foreach (DataColumn column in user.Table.Columns)
                {
                    Match field = Regex.Match(column.ColumnName, @"^Field(\d+)_");
                    if (field.Success) { user[column] = (object)fields[int.Parse(field.Groups[1].Value)] ?? DBNull.Value; }
                }

                data.WriteXml(path, XmlWriteMode.WriteSchema);
                return true;
            }
        }

        private DataTable Table(string name)
        {
            if (data == null) { throw new InvalidOperationException("Not connected"); }
            DataTable table = data.Tables[name];
            if (table == null) { throw new ArgumentException("Unknown table " + name); }
            return table;
        }

        private static string ColumnName(DataTable table, string name)
        {
            if (!table.Columns.Contains(name)) { throw new ArgumentException("Unknown column " + name); }
            return table.Columns[name].ColumnName;
        }

        private DataRow FindUser(int userId)
        {
            return Table(UsersTable).Rows.Cast<DataRow>().FirstOrDefault(row => (int)row["UserID"] == userId);
        }

        private class UserView : IUserView
        {
            private readonly DataRow row;

            public UserView(DataRow row) { this.row = row; }

            private string Text(string column) { return row[column] as string; }

            public int AccessLevelId { get { return (int)row["AccessLevelID"]; } }
            public int DepartmentId { get { return (int)row["DepartmentID"]; } }
            public bool AntiPassbackUser { get { return (bool)row["AntiPassbackUser"]; } }
            public bool AlarmUser { get { return (bool)row["AlarmUser"]; } }
            public string FirstName { get { return Text("FirstName"); } }
            public string MiddleName { get { return Text("MiddleName"); } }
            public string Surname { get { return Text("Surname"); } }
            public string Telephone { get { return Text("Telephone"); } }
            public string Extension { get { return Text("Extension"); } }
            public string PIN { get { return Text("PIN"); } }
            public DateTime ActivationDate { get { return (DateTime)row["ActivationDate"]; } }
            public bool Active { get { return (bool)row["Active"]; } }
            public string Fax { get { return Text("Fax"); } }
            public DateTime ExpiryDate { get { return (DateTime)row["ExpiryDate"]; } }
            public string Field1_100 { get { return Text("Field1_100"); } }
            public string Field2_100 { get { return Text("Field2_100"); } }
            public string Field3_50 { get { return Text("Field3_50"); } }
            public string Field4_50 { get { return Text("Field4_50"); } }
            public string Field5_50 { get { return Text("Field5_50"); } }
            public string Field6_50 { get { return Text("Field6_50"); } }
            public string Field7_50 { get { return Text("Field7_50"); } }
            public string Field8_50 { get { return Text("Field8_50"); } }
            public string Field9_50 { get { return Text("Field9_50"); } }
            public string Field10_50 { get { return Text("Field10_50"); } }
            public string Field11_50 { get { return Text("Field11_50"); } }
            public string Field12_50 { get { return Text("Field12_50"); } }
            public string Field13_Memo { get { return Text("Field13_Memo"); } }
            public string Field14_50 { get { return Text("Field14_50"); } }
        }
    }
}
