/*
 * Pairs a Tier with a separator string; ToString returns only the separator, so formatting the
 * pair as text shows just that separator.
 */
namespace App.Tiers
{
    public class DateFormatPair
    {
        public Tier GetFormat() { return format; } public void SetFormat(Tier value) { format = value; }
        public string GetSeparator() { return separator; } public void SetSeparator(string value) { separator = value; }

        public DateFormatPair(Tier format, string separator) { this.SetFormat(format); this.SetSeparator(separator); }

        public override string ToString() { return this.GetSeparator(); }

        private Tier format;
        private string separator;
    }
}
