using System;
using System.Collections;
using System.IO;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.Mask
{
    /// <summary>
    /// A pump mask: one line "DirName;export" or "DirName;ignore" per directory (blank lines are
    /// skipped). An exported directory goes to the office; an ignored one stays in the local base.
    /// Names and actions are compared without regard to case.
    /// </summary>
    public class MaskParser
    {
        private const string Export = "export";
        private const string Ignore = "ignore";

        private readonly ArrayList ignoredSalesDirs = new ArrayList();

        /// <summary>
        /// Reads a mask file; throws MPException on a line that is not a mask entry.
        /// </summary>
        public void Open(string file)
        {
            ignoredSalesDirs.Clear();
            string badLine;
            ArrayList entries = Parse(File.ReadAllLines(file), out badLine);
            if (entries == null) throw new MPException(string.Format("Неверная строка маски {0}: \"{1}\"", file, badLine));
            foreach (string[] entry in entries)
                if (entry[1] == Ignore) ignoredSalesDirs.Add(entry[0]);
        }

        /// <summary>The directories the mask marks "ignore", in the order of the file.</summary>
        public ICollection IgnoredSalesDirs
        {
            get { return ignoredSalesDirs; }
        }

        /// <summary>
        /// True when the file holds the same entries as the mask text, whatever their order and
        /// spacing; false also when either is not a mask.
        /// </summary>
        public static bool IsMaskEquals(string mask, string file)
        {
            string badLine;
            Hashtable expected = Actions(Parse(mask.Split('\n'), out badLine));
            Hashtable actual = Actions(Parse(File.ReadAllLines(file), out badLine));
            if (expected == null || actual == null || expected.Count != actual.Count) return false;
            foreach (DictionaryEntry entry in expected)
                if ((string)actual[entry.Key] != (string)entry.Value) return false;
            return true;
        }

        private static Hashtable Actions(ArrayList entries)
        {
            if (entries == null) return null;
            Hashtable actions = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (string[] entry in entries) actions[entry[0]] = entry[1];
            return actions;
        }

        /// <summary>
        /// The entries as { name, action in lower case }; null, with the line, on a bad line.
        /// </summary>
        private static ArrayList Parse(string[] lines, out string badLine)
        {
            ArrayList entries = new ArrayList();
            badLine = null;
            foreach (string line in lines)
            {
                if (line.Trim().Length == 0) continue;
                string[] parts = line.Split(';');
                string action = parts.Length == 2 ? parts[1].Trim().ToLowerInvariant() : "";
                if (parts[0].Trim().Length == 0 || (action != Export && action != Ignore))
                {
                    badLine = line.Trim();
                    return null;
                }
                entries.Add(new string[] { parts[0].Trim(), action });
            }
            return entries;
        }
    }
}
