/*
 * Stores settings as key=value lines under [section] headers. Read scans the lines and tracks the
 * latest header. Write rewrites the whole file with one key added or replaced inside its section.
 * Both compare trimmed lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace miner.Tools
{
    /// <summary>Reads and writes key=value pairs under [section] headers of an INI file.</summary>
    public static class Inihelper
    {
        public static string Read(string section, string key, string path)
        {
            string current = null;
            // A missing file is read as no lines, so Read then returns "", the same as for an
            // absent key.
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    current = text.Substring(1, text.Length - 2);
                }
                else if (current == section && text.StartsWith(key + "="))
                {
                    // The first match in the section wins, and the value is everything after
                    // "key=".
                    return text.Substring(key.Length + 1);
                }
            }
            return string.Empty;
        }

        public static void Write(string section, string key, string value, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            // The section runs to the next header or to the end of the file. For example, with
            // [a], x=1, [b], adding y to a gives start 0 and end 2, so y=v goes in at index 2,
            // before [b].
            int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
            if (end < 0)
            {
                end = lines.Count;
            }
            int at = lines.FindIndex(start + 1, end - start - 1, l => l.Trim().StartsWith(key + "="));
            if (at < 0)
            {
                lines.Insert(end, key + "=" + value);
            }
            else
            {
                lines[at] = key + "=" + value;
            }
            File.WriteAllLines(path, lines);
        }
    }
}
