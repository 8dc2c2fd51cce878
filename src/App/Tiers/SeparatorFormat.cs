/*
 * Pairs a Tier value, as DateParser uses for date formats, with a separator character. The
 * constructor sets both through the setters, and both can be changed later.
 */
namespace App.Tiers
{
    public class SeparatorFormat
    {
        private Tier format;
        private char separator;

        public Tier GetFormat()
        {
            return format;
        }

        public void SetFormat(Tier format)
        {
            this.format = format;
        }

        public char GetSeparator()
        {
            return separator;
        }

        public void SetSeparator(char separator)
        {
            this.separator = separator;
        }

        public SeparatorFormat(Tier format, char separator)
        {
            this.SetFormat(format);
            this.SetSeparator(separator);
        }
    }
}
