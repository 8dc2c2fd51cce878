/*
 * Holds one user's id and lowercased level as read, plus the key built from the selected columns
 * and the raw saved original level. The id and level are fixed at construction; ReadUsers sets the
 * key and saved level afterward.
 */
using System.Collections.Generic;
using App.Text;

namespace App.Tiers
{
    public class UserEntry
    {
        public int GetUserId() { return userId; }
        public string GetAccessLevel() { return accessLevel; }

        public string GetUserKey() { return userKey; } public void SetUserKey(string value) { userKey = value; }
        public string GetOriginalAccessLevel() { return originalAccessLevel; } public void SetOriginalAccessLevel(string value) { originalAccessLevel = value; }

        public UserEntry(int id, string accessLevel) { userId = id; this.accessLevel = accessLevel; }

        /// <summary>
        /// Diagnostic line with the key, ID, access level and original access level, used in log
        /// output.
        /// </summary>
        public override string ToString()
        {
            List<string> lines = new List<string>();
            lines.Add(StringPool.GetString3() + GetUserKey());
            lines.Add(StringPool.GetString4() + GetUserId());
            lines.Add(StringPool.GetString5() + GetAccessLevel());

            // The saved level may be null, in which case concatenation leaves just the label text.
            lines.Add(StringPool.GetString6() + GetOriginalAccessLevel());

            return string.Join(StringPool.GetString7(),lines.ToArray());
        }

        private int userId;
        private string accessLevel;
        private string userKey;
        private string originalAccessLevel;
    }
}
