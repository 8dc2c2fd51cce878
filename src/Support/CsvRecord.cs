using System.Collections.Generic;

namespace B
{
    /// <summary>
    /// The cells of one CSV line.
    /// </summary>
    public class CsvRecord : List<string>
    {
    }
}
