/*
 * Write and the worker thread share one buffer of Error entries under one lock. Write starts a
 * thread only when none is scheduled. That thread waits out the repeat interval, takes the whole
 * buffer, and mails it. Taking the buffer also clears the scheduled flag, so an error written
 * during the send starts the next thread. The SMTP and address settings are read anew for each
 * mail.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Threading;
using QuaneRen.Globals;
using QuaneRen.MP2003.Globals;

namespace QuaneRen.MP2003.MPLog
{
    /// <summary>
    /// Mails the Error entries of the log to FileSettings "EMailTo" from "EMailFrom" through
    /// "SMTPServer" (host or host:port). The first error goes at once; mails are at least
    /// "EMailMessageRepeatTime" minutes apart, and the errors written in between go together in
    /// the next mail. Sending runs on a worker thread; its failures are dropped.
    /// </summary>
    public class MailErrorMessenger : ILogWriter
    {
        /// <summary>
        /// Guards pending, pendingCount, sendScheduled and lastSent, which Write and the worker
        /// thread both change.
        /// </summary>
        private readonly object sync = new object();
        private readonly StringBuilder pending = new StringBuilder();
        private int pendingCount;
        private bool sendScheduled;
        /// <summary>
        /// MinValue makes the first computed wait negative, so the first mail skips the sleep.
        /// </summary>
        private DateTime lastSent = DateTime.MinValue;

        public void Write(DateTime time, Log.MessageType type, string text, MPLogInfo info)
        {
            if (type != Log.MessageType.Error) return;
            lock (sync)
            {
                pending.AppendFormat("{0:dd.MM.yyyy HH:mm:ss} {1}{2}", time,
                    info == null ? "" : "[" + info.EventCode + "] ", text);
                pending.AppendLine().AppendLine();
                pendingCount++;
                // While a thread is already waiting, the new entry just joins the buffer that
                // thread will send.
                if (sendScheduled) return;
                sendScheduled = true;
            }
            Thread thread = new Thread(new ThreadStart(SendPending));
            thread.IsBackground = true;
            thread.Start();
        }

        private void SendPending()
        {
            bool taken = false;
            try
            {
                TimeSpan wait;
                lock (sync)
                {
                    // Example: last mail at 10:00, repeat time 60, thread started at 10:20: the
                    // wait is 40 minutes.
                    wait = lastSent.AddMinutes(FileSettings.GetInt("EMailMessageRepeatTime", 60)) - DateTime.Now;
                }
                if (wait > TimeSpan.Zero) Thread.Sleep(wait);

                string body;
                int count;
                lock (sync)
                {
                    body = pending.ToString();
                    count = pendingCount;
                    pending.Length = 0;
                    pendingCount = 0;
                    // The flag is cleared in the same lock that takes the buffer, so no entry is
                    // lost: one written after this point schedules a new thread.
                    sendScheduled = false;
                    lastSent = DateTime.Now;
                    taken = true;
                }
                Send(string.Format("{0} ({1}): ошибок: {2}", AppInfo.CaptionTrademark, Environment.MachineName, count), body);
            }
            catch (Exception)
            {
                // Unusable settings drop the collected errors, so they do not pile up.
                if (!taken)
                {
                    // A failure after the buffer was taken needs no clearing here, since the take
                    // already emptied it and reset the flag.
                    lock (sync)
                    {
                        pending.Length = 0;
                        pendingCount = 0;
                        sendScheduled = false;
                    }
                }
            }
        }

        private static void Send(string subject, string body)
        {
            string server = FileSettings.GetString("SMTPServer", "");
            int port = 25;
            // "host:587" gives port 587 and host "host"; without a colon the port stays 25.
            int colon = server.LastIndexOf(':');
            if (colon >= 0)
            {
                port = Convert.ToInt32(server.Substring(colon + 1));
                server = server.Substring(0, colon);
            }
            using (MailMessage message = new MailMessage(FileSettings.GetString("EMailFrom", ""),
                FileSettings.GetString("EMailTo", "").Replace(';', ','), subject, body))
            using (SmtpClient client = new SmtpClient(server, port))
            {
                message.SubjectEncoding = Encoding.UTF8;
                message.BodyEncoding = Encoding.UTF8;
                client.Send(message);
            }
        }
    }
}
