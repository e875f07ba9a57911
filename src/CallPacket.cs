/*
 * Holds one decoded call record as public fields and turns some of them into text for logging. The
 * text helpers return plain numbers, except that sqvalStr and Quote produce CSV-quoted fields.
 */
using System;

namespace TrxAndroidServer
{
    /// <summary>
    /// One call record from the scanner ('a' response), as ProcessCallInfo decodes it.
    /// </summary>
    public class CallPacket
    {
        public byte rectype = 0;
        public byte tsystype = 0;
        public int tgrp = 0;
        public int tgrp2 = 0;
        public int radioID = 0;
        public int radioID2 = 0;
        public uint objid = 0;
        public uint tsysindex = 0;
        public double vfreq = 0;     // MHz
        public double cfreq = 0;     // MHz
        public ushort sqmode = 0;
        public ushort sqval = 0;
        public string other = "";
        public string site = "";
        public string sys = "";
        public string atag = "";
        public string tgrpInfo = "";
        public ushort tm_year = 0;
        public ushort tm_mon = 0;
        public ushort tm_mday = 0;
        public ushort tm_hour = 0;
        public ushort tm_min = 0;
        public ushort tm_sec = 0;

        /// <summary>
        /// The date fields must already be filled in: with their defaults of zero, the DateTime
        /// constructor throws ArgumentOutOfRangeException because month and day start at 1.
        /// </summary>
        public DateTime calltime()
        {
            return new DateTime(tm_year, tm_mon, tm_mday, tm_hour, tm_min, tm_sec);
        }

        public string recStr()
        {
            return rectype.ToString();
        }

        public string tsysStr()
        {
            return tsystype.ToString();
        }

        public string sqmodeStr()
        {
            return sqmode.ToString();
        }

        /// <summary>
        /// With csv true the number comes back quoted, so 42 becomes "42" with the quotes included.
        /// </summary>
        public string sqvalStr(bool csv)
        {
            return csv ? Quote(sqval.ToString()) : sqval.ToString();
        }

        // a CSV text field: the scanner's fixed-size names lose their trailing NULs and spaces
        public static string Quote(string text)
        {
            // Trailing NULs and spaces are trimmed, then inner quotes are doubled: ab"c followed
            // by two NULs becomes "ab""c".
            return "\"" + text.TrimEnd('\0', ' ').Replace("\"", "\"\"") + "\"";
        }
    }
}
