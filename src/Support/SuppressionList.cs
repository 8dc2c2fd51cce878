using System.Collections.Generic;
using System.Linq;

namespace a
{
    /// <summary>
    /// Remembers the errors reported in earlier sync passes, so that each is notified only once
    /// while its cause lasts. A() begins a pass and a() ends it.
    /// </summary>
    public class SuppressionList
    {
        private readonly HashSet<string> reported = new HashSet<string>();
        private readonly HashSet<string> seenInPass = new HashSet<string>();

        public void A() { seenInPass.Clear(); }

        /// <summary>
        /// True when the key and kind were already reported, else remembers them.
        /// </summary>
        public bool A(string key, string kind)
        {
            string entry = key + " : " + kind;
            seenInPass.Add(entry);
            return !reported.Add(entry);
        }

        /// <summary>
        /// The remembered entries not reported again in this pass.
        /// </summary>
        public List<string> B() { return reported.Where(entry => !seenInPass.Contains(entry)).ToList(); }

        public void a() { reported.IntersectWith(seenInPass); }
    }
}
