using System;
using System.Collections;
using System.Data;
using QuaneRen.MP2003.DataProviders;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.DBManager.Updater
{
    /// <summary>
    /// Reads a base's version record and brings the base up to date from the update script.
    /// </summary>
    public static class DBUpdater
    {
        /// <summary>The version record: SysType, HiVer, LoVer (one row).</summary>
        public const string VersionTable = "DBVersion";

        public static BaseVersion GetBaseVersion(IMPDataBase db)
        {
            DataRow row = VersionRow(db);
            return new BaseVersion(Convert.ToInt32(row["HiVer"]), Convert.ToInt32(row["LoVer"]));
        }

        public static SystemType GetBaseSystemType(IMPDataBase db)
        {
            return (SystemType)Convert.ToInt32(VersionRow(db)["SysType"]);
        }

        /// <summary>
        /// Runs every section of the script above the base's version whose high part is below
        /// maxHiVersion, each in its own transaction with the new version.
        /// </summary>
        public static void UpdateBase(IMPDataBase db, SystemType sysType, ushort maxHiVersion, string scriptFile)
        {
            if (GetBaseSystemType(db) != sysType)
                throw new MPDbException(CultureStrings.DBTypeInvalid);
            ScriptFile script = new ScriptFile();
            script.Open(scriptFile, false);
            BaseVersion current = GetBaseVersion(db);
            foreach (ScriptFile.Section section in script.Sections)
            {
                if (!(section.Version > current) || section.Version.HiVer >= maxHiVersion) continue;
                db.BeginTransaction();
                try
                {
                    ((IMPDbCommandExecuter)db).GetScalar(section.Sql);
                    Hashtable version = new Hashtable();
                    version["HiVer"] = section.Version.HiVer.ToString();
                    version["LoVer"] = section.Version.LoVer.ToString();
                    db.ModifyDir(VersionTable, version, "");
                    db.EndTransaction(true);
                }
                catch (Exception)
                {
                    db.EndTransaction(false);
                    throw;
                }
                current = section.Version;
            }
        }

        private static DataRow VersionRow(IMPDataBase db)
        {
            DataTable table = db.GetDir(VersionTable);
            if (table.Rows.Count == 0) throw new MPDbException(CultureStrings.DBTypeInvalid);
            return table.Rows[0];
        }
    }
}
