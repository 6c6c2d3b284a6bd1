/*
 * Treats the file as a list of lines. Each call takes one static lock, reads the whole file, finds
 * the section span and then the key line. A read returns the text after the key's first '='. A
 * write edits the list and rewrites the whole file. Lines other than the touched key, comment
 * lines included, are written back as they were read. The lock serialises calls only within this
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace QuariRel
{
    /// <summary>
    /// Reads and writes INI files shared with the till, in its ANSI code page (GBK). Section and
    /// key names are case-insensitive; a missing file, section or key gives the default; a write
    /// goes to disk at once, and a null value removes the key.
    /// </summary>
    public static class SIIniFile
    {
        private static readonly Encoding FileEncoding = Encoding.GetEncoding("gb2312");
        private static readonly object fileLock = new object();

        public static string GetLocalSysParam(string section, string key, string defaultValue, string file)
        {
            lock (fileLock)
            {
                var lines = ReadLines(file);
                int start, end;
                FindSection(lines, section, out start, out end);
                int k = FindKey(lines, key, start, end);
                if (k < 0)
                {
                    // A null default becomes "", so this method never returns null.
                    return defaultValue ?? string.Empty;
                }
                // The value is everything after the first '=', trimmed: "path = C:\a=b " gives
                // "C:\a=b".
                return lines[k].Substring(lines[k].IndexOf('=') + 1).Trim();
            }
        }

        public static void SetLocalSysParam(string section, string key, string value, string file)
        {
            lock (fileLock)
            {
                var lines = ReadLines(file);
                int start, end;
                FindSection(lines, section, out start, out end);
                int k = FindKey(lines, key, start, end);
                if (value == null)
                {
                    if (k < 0)
                    {
                        // Removing a key that is not there leaves the file unwritten.
                        return;
                    }
                    lines.RemoveAt(k);
                }
                else if (k >= 0)
                {
                    // The rewritten line loses its old spacing and takes the caller's spelling of
                    // the key, e.g. "Amount = 5" becomes "amount=7".
                    lines[k] = key + "=" + value;
                }
                else
                {
                    // A missing section gets its header appended at the end of the file. end is
                    // then set to Count, so the key goes right after that header.
                    if (start < 0)
                    {
                        lines.Add("[" + section + "]");
                        end = lines.Count;
                    }
                    // For an existing section, end points past its last non-blank line. Blank
                    // separators before the next header therefore stay below the new key.
                    lines.Insert(end, key + "=" + value);
                }
                // Writes the whole list back joined with CRLF plus a final CRLF, whatever line
                // endings the file had before.
                File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n", FileEncoding);
            }
        }

        private static List<string> ReadLines(string file)
        {
            var lines = new List<string>();
            if (File.Exists(file))
            {
                // Normalising CRLF to LF before splitting handles files saved with either ending.
                lines.AddRange(File.ReadAllText(file, FileEncoding).Replace("\r\n", "\n").Split('\n'));
                // Trailing blank lines are dropped so that repeated writes do not pile up empty
                // lines at the end of the file.
                while (lines.Count > 0 && lines[lines.Count - 1].Trim().Length == 0)
                {
                    lines.RemoveAt(lines.Count - 1);
                }
            }
            return lines;
        }

        /// <summary>
        /// start is the header line of the section (-1 when missing); end is the index after its
        /// last key line.
        /// </summary>
        private static void FindSection(List<string> lines, string section, out int start, out int end)
        {
            // These are the results for a missing section: no start, and end at Count as the
            // append point.
            start = -1;
            end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                var t = lines[i].Trim();
                if (!t.StartsWith("[") || !t.EndsWith("]"))
                {
                    continue;
                }
                // The first header after the found section ends it. If a section appears twice,
                // only the first copy is searched.
                if (start >= 0)
                {
                    end = i;
                    break;
                }
                // Header names are compared trimmed and without regard to case, so "[ quarirel ]"
                // matches "QuariRel".
                if (string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    start = i;
                }
            }
            if (start >= 0)
            {
                // Example: a header at 0, a key at 1, a blank line at 2 and the next header at 3
                // give end = 2.
                while (end > start + 1 && lines[end - 1].Trim().Length == 0)
                {
                    end--;
                }
            }
        }

        private static int FindKey(List<string> lines, string key, int start, int end)
        {
            if (start < 0)
            {
                return -1;
            }
            for (int i = start + 1; i < end; i++)
            {
                int eq = lines[i].IndexOf('=');
                // eq > 0 skips lines with no '=' or with '=' first. Keys are compared trimmed and
                // without regard to case, and with duplicate keys the first one wins.
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
