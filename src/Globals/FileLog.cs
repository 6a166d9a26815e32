using System;
using System.IO;
using System.Text;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.Globals
{
    /// <summary>
    /// Writes the log to DataServer.log beside the program. A file that reaches the size limit, or a
    /// call of Split, is renamed with its start time and a new one begins; renamed files older than
    /// LogSavePeriodDays are deleted.
    /// </summary>
    public class FileLog : ILogWriter
    {
        private readonly int sizeInBytes;
        private int logSavePeriodDays = 30;
        private readonly string fileName;

        public FileLog(int sizeInBytes)
        {
            this.sizeInBytes = sizeInBytes;
            this.fileName = Path.Combine(Path.GetDirectoryName(typeof(FileLog).Assembly.Location), "DataServer.log");
        }

        public int LogSavePeriodDays
        {
            set { logSavePeriodDays = value; }
        }

        public void Write(DateTime time, Log.MessageType type, string text, MPLogInfo info)
        {
            lock (this)
            {
                string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-7} {2}{3}",
                    time, type, info == null ? "" : "[" + info.EventCode + "] ", text);
                File.AppendAllText(fileName, line + Environment.NewLine, Encoding.UTF8);
                if (new FileInfo(fileName).Length >= sizeInBytes) Split();
            }
        }

        public void Split()
        {
            lock (this)
            {
                if (File.Exists(fileName))
                {
                    string dir = Path.GetDirectoryName(fileName);
                    string archived = Path.Combine(dir,
                        "DataServer_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".log");
                    File.Move(fileName, archived);
                }
                foreach (string old in Directory.GetFiles(Path.GetDirectoryName(fileName), "DataServer_*.log"))
                {
                    if (File.GetLastWriteTime(old) < DateTime.Now.AddDays(-logSavePeriodDays)) File.Delete(old);
                }
            }
        }
    }
}
