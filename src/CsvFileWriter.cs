using System.Collections.Generic;
using System.IO;

namespace TrxAndroidServer
{
    /// <summary>
    /// One row of a CSV file: its fields, already quoted by the caller where they are text.
    /// </summary>
    public class CsvRow : List<string>
    {
    }

    /// <summary>
    /// Writes CSV rows to a file, one line a row, the fields joined by commas.
    /// </summary>
    public class CsvFileWriter : StreamWriter
    {
        public CsvFileWriter(string filename, bool append)
            : base(filename, append)
        {
            AutoFlush = true;
        }

        public void WriteRow(CsvRow row)
        {
            WriteLine(string.Join(",", row));
        }
    }
}
