/*
 * Keeps the settings as Param elements under a Settings root in one XmlDocument held in memory.
 * Init loads that document, the getters read from memory, and SetParameter edits an element and
 * saves the whole document back to the same path. A shared lock guards the document, so calls from
 * several threads don't interleave. Init must run first: until it does, the document is null and
 * every read or write throws.
 */
using System;
using System.IO;
using System.Xml;

namespace QuaneRen.Globals
{
    /// <summary>
    /// The program's settings file: an XML file of named parameters. Every SetParameter writes the
    /// file at once. A parameter saved with the crypt flag is stored encrypted and read back plain.
    /// </summary>
    public static class FileSettings
    {
        private const string RootName = "Settings";
        private const string ParamName = "Param";
        private static readonly object sync = new object();
        /// <summary>
        /// Null until Init; also the path that every save writes to.
        /// </summary>
        private static string settingsPath;
        private static XmlDocument document;

        public static string SettingsPath
        {
            get { return settingsPath; }
        }

        /// <summary>
        /// Reads the file at path; a file that does not exist yet is made by the first SetParameter.
        /// </summary>
        public static void Init(string path)
        {
            lock (sync)
            {
                settingsPath = path;
                document = new XmlDocument();
                if (File.Exists(path))
                    document.Load(path);
                else
                    document.AppendChild(document.CreateElement(RootName));
            }
        }

        public static bool IsSettingsExist()
        {
            return settingsPath != null && File.Exists(settingsPath);
        }

        public static string GetString(string key)
        {
            return GetString(key, null);
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (sync)
            {
                XmlElement param = FindParam(key);
                if (param == null) return defaultValue;
                // The crypt attribute is read on every get, so each parameter keeps its own flag;
                // an empty stored text decrypts to empty.
                if (param.GetAttribute("crypt") == "1") return new Crypt().UncryptValue(param.InnerText);
                return param.InnerText;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = GetString(key, null);
            // A stored value that is not a whole number throws FormatException instead of
            // returning the default.
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        public static void SetParameter(string key, string value, bool crypt, string description)
        {
            lock (sync)
            {
                XmlElement param = FindParam(key);
                if (param == null)
                {
                    param = document.CreateElement(ParamName);
                    param.SetAttribute("name", key);
                    document.DocumentElement.AppendChild(param);
                }
                // Each save rewrites the crypt flag, so saving a parameter plain after it was
                // encrypted stores it plain.
                param.SetAttribute("crypt", crypt ? "1" : "0");
                // An empty or null description leaves the one saved earlier in place.
                if (description != null && description.Length > 0) param.SetAttribute("description", description);
                // A null value is written as empty text, whether plain or encrypted.
                param.InnerText = crypt ? new Crypt().CryptValue(value) : (value ?? "");
                document.Save(settingsPath);
            }
        }

        private static XmlElement FindParam(string key)
        {
            // GetElementsByTagName searches every depth below the root, and the first element with
            // a matching name wins, so a duplicate key hides every later one.
            foreach (XmlElement param in document.DocumentElement.GetElementsByTagName(ParamName))
            {
                if (param.GetAttribute("name") == key) return param;
            }
            return null;
        }
    }
}
