using System.Collections.Generic;
using System.Linq;

namespace Support
{
    /// <summary>
    /// Remembers the errors reported in earlier sync passes, so that each is notified only once
    /// while its cause lasts. BeginPass() begins a pass and EndPass() ends it.
    /// </summary>
    public class SuppressionList
    {
        private readonly HashSet<string> reported = new HashSet<string>();
        private readonly HashSet<string> seenInPass = new HashSet<string>();

        public void BeginPass() { seenInPass.Clear(); }

        /// <summary>
        /// True when the key and kind were already reported, else remembers them.
        /// </summary>
        public bool WasReported(string key, string kind)
        {
            string entry = key + " : " + kind;
            seenInPass.Add(entry);
            return !reported.Add(entry);
        }

        /// <summary>
        /// The remembered entries not reported again in this pass.
        /// </summary>
        public List<string> GetCleared() { return reported.Where(entry => !seenInPass.Contains(entry)).ToList(); }

        public void EndPass() { reported.IntersectWith(seenInPass); }
    }
}
