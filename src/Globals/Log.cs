using System;
using System.Collections;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.Globals
{
    /// <summary>
    /// A destination of the log: every entry written through Log reaches each writer in the list.
    /// </summary>
    public interface ILogWriter
    {
        void Write(DateTime time, Log.MessageType type, string text, MPLogInfo info);
    }

    /// <summary>
    /// The program's log. Entries go to the writers added with AddWriterToList; with no writer an
    /// entry is dropped. A writer that fails does not stop the others or the caller.
    /// </summary>
    public static class Log
    {
        public enum MessageType
        {
            Debug,
            Info,
            Warning,
            Error,
            INFO = Info,
            Information24 = Info
        }

        private static readonly ArrayList writers = new ArrayList();

        public static void ClearWritersList()
        {
            lock (writers)
            {
                writers.Clear();
            }
        }

        public static void AddWriterToList(ILogWriter writer)
        {
            lock (writers)
            {
                writers.Add(writer);
            }
        }

        /// <summary>
        /// Starts a new log file in every file writer.
        /// </summary>
        public static void SplitLog()
        {
            lock (writers)
            {
                foreach (ILogWriter writer in writers)
                {
                    FileLog fileLog = writer as FileLog;
                    if (fileLog != null) fileLog.Split();
                }
            }
        }

        public static void Write(string message, MessageType type)
        {
            Write(message, type, null);
        }

        public static void Write(string message, MessageType type, MPLogInfo info)
        {
            DateTime now = DateTime.Now;
            lock (writers)
            {
                foreach (ILogWriter writer in writers)
                {
                    try
                    {
                        writer.Write(now, type, message, info);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public static void Write(Exception e)
        {
            Write(e, (MPLogInfo)null);
        }

        public static void Write(Exception e, object source)
        {
            string prefix = source == null ? "" : source.GetType().Name + ": ";
            Write(prefix + e, MessageType.Error, null);
        }

        public static void Write(Exception e, MPLogInfo info)
        {
            Write(e.ToString(), MessageType.Error, info);
        }
    }
}
