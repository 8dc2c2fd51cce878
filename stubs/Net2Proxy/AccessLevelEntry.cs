// Stand-in for the Net2 client's user field entry: A() is the field's name, a() its label.
namespace Net2Base.Net2Proxy
{
    public class AccessLevelEntry
    {
        private readonly string name;
        private readonly string label;

        public AccessLevelEntry(string name, string label) { this.name = name; this.label = label; }

        public string A() { return name; }

        public string a() { return label; }
    }
}
