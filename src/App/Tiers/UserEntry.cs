using System.Collections.Generic;
using App.Text;

namespace App.Tiers
{
    /// <summary>
    /// One door-system user as read from the database, keyed by the joined values of the schedule's
    /// selection columns.
    /// </summary>
    public class UserEntry
    {
        public int GetUserId() { return userId; }
        public string GetUserName() { return userName; }

        /// <summary>
        /// The key is the lower-cased selection column values joined by a separator, used to match
        /// schedule rows to users.
        /// </summary>
        public string GetUserKey() { return userKey; } public void SetUserKey(string value) { userKey = value; }
        public string GetSelectionValue() { return selectionValue; } public void SetSelectionValue(string value) { selectionValue = value; }

        public UserEntry(int id, string name) { userId = id; userName = name; }

        /// <summary>
        /// Diagnostic line with the key, ID, name and selection value, used in log output.
        /// </summary>
        public override string ToString()
        {
            List<string> ss = new List<string>();
            ss.Add(StringPool.GetString3() + GetUserKey());
            ss.Add(StringPool.GetString4() + GetUserId());
            ss.Add(StringPool.GetString5() + GetUserName());

            ss.Add(StringPool.GetString6() + GetSelectionValue());

            return string.Join(StringPool.GetString7(),ss.ToArray());
        }

        private int userId;
        private string userName;
        private string userKey;
        private string selectionValue;
    }
}
