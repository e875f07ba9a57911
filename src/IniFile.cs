/*
 * Keeps settings as key=value lines under a single section header named after the assembly. Every
 * Read and Write reloads the whole file through ReadLines, and Write saves the whole file again,
 * so no state is held between calls except the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TrxAndroidServer
{
    /// <summary>
    /// Settings file: a plain INI file with one section named after the program, key=value lines.
    /// </summary>
    class IniFile
    {
        string Path;
        string Section = "[" + Assembly.GetExecutingAssembly().GetName().Name + "]";

        public IniFile(string IniPath)
        {
            Path = IniPath;
        }

        public string Read(string Key)
        {
            foreach (string line in ReadLines())
            {
                // Keys are trimmed and compared case-sensitively, and the first match wins; lines
                // with no '=' or starting with '=' never match.
                if (KeyOf(line) == Key)
                {
                    // The value is everything after the first '=', trimmed, so "Port = 80 = x"
                    // gives "80 = x".
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            // A missing key or a missing file both read as an empty string.
            return "";
        }

        public void Write(string Key, string Value)
        {
            List<string> lines = ReadLines();
            int at = lines.FindIndex(l => KeyOf(l) == Key);
            if (at >= 0)
            {
                // Only the first matching line is replaced; the order of the other lines is kept.
                lines[at] = Key + "=" + Value;
            }
            else
            {
                lines.Add(Key + "=" + Value);
            }
            File.WriteAllLines(Path, lines);
        }

        private static string KeyOf(string line)
        {
            int eq = line.IndexOf('=');
            return eq > 0 ? line.Substring(0, eq).Trim() : null;
        }

        private List<string> ReadLines()
        {
            List<string> lines = new List<string>();
            if (File.Exists(Path))
            {
                lines.AddRange(File.ReadAllLines(Path));
            }
            // The header is added in memory when the first line is not exactly it, so a first
            // Write creates a file that starts with the section.
            if (lines.Count == 0 || lines[0] != Section)
            {
                lines.Insert(0, Section);
            }
            return lines;
        }
    }
}
