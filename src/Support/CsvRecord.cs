using System.Collections.Generic;

namespace Support
{
    /// <summary>
    /// The cells of one CSV line.
    /// </summary>
    public class CsvRecord : List<string>
    {
    }
}
