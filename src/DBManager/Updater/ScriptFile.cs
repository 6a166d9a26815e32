using System;
using System.Collections;
using System.IO;
using System.Text;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DBManager.Updater
{
    /// <summary>
    /// The update script: sections "[VERSION hi.lo]" with the SQL that brings a base to that
    /// version, in ascending order, and last an optional "[MASK]" section holding the standard pump
    /// mask. Lines starting with "--" are comments.
    /// </summary>
    public class ScriptFile
    {
        public class Section
        {
            public BaseVersion Version;
            public string Sql;
        }

        private const string VersionHeader = "[VERSION ";
        private const string MaskHeader = "[MASK]";
        private readonly ArrayList sections = new ArrayList();
        private string mask;

        /// <summary>
        /// Reads the file; the mask section is kept only when readMask is set.
        /// </summary>
        public void Open(string fileName, bool readMask)
        {
            sections.Clear();
            mask = null;
            StringBuilder text = null;
            Section section = null;
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                if (line.StartsWith(VersionHeader))
                {
                    EndSection(section, text);
                    string[] parts = line.Substring(VersionHeader.Length).TrimEnd(']', ' ').Split('.');
                    section = new Section();
                    section.Version = new BaseVersion(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]));
                    text = new StringBuilder();
                }
                else if (line.Trim() == MaskHeader)
                {
                    EndSection(section, text);
                    section = null;
                    text = readMask ? new StringBuilder() : null;
                }
                else if (text != null && (section == null || !line.TrimStart().StartsWith("--")))
                {
                    text.AppendLine(line);
                }
            }
            EndSection(section, text);
        }

        private void EndSection(Section section, StringBuilder text)
        {
            if (section != null)
            {
                section.Sql = text.ToString();
                sections.Add(section);
            }
            else if (text != null)
            {
                mask = text.ToString().Trim();
            }
        }

        /// <summary>The version sections in the order of the file.</summary>
        public ArrayList Sections
        {
            get { return sections; }
        }

        public bool IsMaskExists
        {
            get { return mask != null; }
        }

        public string GetMask()
        {
            return mask;
        }
    }
}
