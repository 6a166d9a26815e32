/*
 * Tests the main window's own jobs: rolling over the log, the lock cover, the web gate, mailing an
 * error entry, the blinking status icon, the cleaning schedule and exit. Each test builds a
 * MainFormHost from key and value pairs of server settings. It drives the private handlers by name
 * through the host, then checks files, sockets, controls and base tables. Two small helpers sit
 * beside the tests. ReceiveMail acts as a one-shot SMTP server on a local listener, and Body
 * decodes the message text. Ports are fixed per test, so two tests must not share one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.Globals.Forms;
using QuaneRen.MP2003.SyncService.MPSyncManager;
using Xunit;

namespace DataServer.Tests
{
    /// <summary>
    /// The scheduled cleaning, new log, lock, web gate, error mail, status icon and exit, on the
    /// program's MainForm.
    /// </summary>
    public class MainFormJobsTests
    {
        /// <summary>
        /// One shared empty argument for every handler call, since the handlers under test ignore
        /// it.
        /// </summary>
        private static readonly EventArgs None = EventArgs.Empty;

        /// <summary>
        /// Reads a private instance field by name through reflection. GetField returns null for a
        /// wrong name, so the call then fails with a NullReferenceException rather than returning a
        /// default.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The page the web gate gives a GET on the port, or null when nothing answers.</summary>
        private static string Get(int port)
        {
            try
            {
                // Always loopback, so the request tests the local gate and never a remote host.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/");
                // No proxy, so a proxy configured on the machine cannot answer in place of the
                // gate.
                request.Proxy = null;
                // Three seconds, so a gate that accepts but never replies fails the call instead
                // of hanging the test.
                request.Timeout = 3000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException)
            {
                // HttpWebRequest also throws WebException for error statuses, so null means no
                // page, whether nothing listens or the gate refused the request.
                return null;
            }
        }

        [Fact]
        public void NewLogRenamesTheOldFileAndBeginsTheNewOneWithItsEntry()
        {
            // The logs are looked for next to the FileLog assembly, the folder the test expects
            // the log to be written to.
            string dir = Path.GetDirectoryName(typeof(FileLog).Assembly.Location);
            // A snapshot of the already archived logs, so only a file made by this test counts as
            // its archive.
            List<string> before = new List<string>(Directory.GetFiles(dir, "DataServer_*.log"));
            List<string> archived = new List<string>();
            try
            {
                using (MainFormHost host = new MainFormHost())
                {
                    host.Call("menuItemBeginNewLog_Click", null, None);
                    foreach (string file in Directory.GetFiles(dir, "DataServer_*.log"))
                        if (!before.Contains(file)) archived.Add(file);

                    // Single also demands that exactly one new archive appeared, and it must hold
                    // the starting entry of the old log.
                    Assert.Contains(CultureStrings.DataServerStarting, File.ReadAllText(Assert.Single(archived)));
                    // The first line of the fresh DataServer.log must end with the new-log text,
                    // so that entry comes before any other.
                    Assert.EndsWith(CultureStrings.NewFileLogStarted, File.ReadAllLines(Path.Combine(dir, "DataServer.log"))[0]);
                    // No message box may have come up during the roll-over.
                    Assert.Empty(host.Boxes.Texts);
                }
            }
            finally
            {
                // Only the archives this test made are removed; older ones found in the snapshot
                // stay.
                foreach (string file in archived) File.Delete(file);
            }
        }

        [Fact]
        public void LockCoversTheWindowUntilTheRightPasswordIsTyped()
        {
            // The lock password is stored encrypted through Crypt.CryptValue, as the settings keep
            // it, and Show then logs in with the plain text.
            using (MainFormHost host = new MainFormHost(SyncConst.DataSrvConfig.LockPassword, new Crypt().CryptValue("тайна")))
            {
                host.Show("тайна");
                host.Call("btnLock_Click", null, None);
                LockForm cover = host.Get<LockForm>("lockForm");
                TextBox password = Field<TextBox>(cover, "txtPassword");
                Button unlock = Field<Button>(cover, "btnUnlock");
                // After the lock click, the cover must be both shown and locked.
                Assert.True(cover.Visible && cover.IsLocked);

                password.Text = "другой";
                unlock.PerformClick();
                Assert.True(cover.Visible && cover.IsLocked);
                // A wrong password keeps the cover up and puts a non-empty text in the error
                // label.
                Assert.NotEqual("", Field<Label>(cover, "lblError").Text);

                password.Text = "тайна";
                unlock.PerformClick();
                // Only the stored password both hides the cover and clears IsLocked.
                Assert.False(cover.Visible || cover.IsLocked);
            }
        }

        [Fact]
        public void WebGateStartedAtStartAnswersUntilExit()
        {
            // UseWebGate set to "1" and port 8183 make the gate start with the window rather than
            // on demand.
            using (MainFormHost host = new MainFormHost(SyncConst.DataSrvConfig.UseWebGate, "1", SyncConst.DataSrvConfig.WebGatePort, "8183"))
            {
                host.Show("");
                Assert.NotNull(Get(8183));
                host.Call("trayMenuItemExit_Click", null, None);
                // The tray exit must dispose the form, and only after that is the gate expected to
                // be silent.
                Assert.True(host.Form.IsDisposed);
                Assert.Null(Get(8183));
            }
        }

        /// <summary>
        /// One mail as a minimal SMTP server takes it: the commands and the message, up to the
        /// line with a single dot.
        /// </summary>
        private static string ReceiveMail(TcpListener smtp)
        {
            // Blocks until the mail client connects; the caller polls first, so this wait is
            // short.
            using (TcpClient client = smtp.AcceptTcpClient())
            {
                // Ten seconds per read, so a client that stops mid-dialogue ends the test with an
                // IOException instead of hanging.
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                StringBuilder mail = new StringBuilder();
                Action<string> reply = delegate (string line)
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
                    stream.Write(bytes, 0, bytes.Length);
                };
                // SMTP starts with the server's 220 greeting; the client sends nothing until it
                // sees it.
                reply("220 localhost");
                // The loop ends on QUIT or on a closed connection; neither the QUIT line nor the
                // replies go into the result.
                for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                {
                    mail.AppendLine(line);
                    // After DATA the client sends the headers and body. Every line up to the lone
                    // dot is kept, and the dot itself is dropped.
                    if (line.StartsWith("DATA"))
                    {
                        reply("354 go on");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            mail.AppendLine(line);
                    }
                    // One 250 answers each command and also the end of the message after DATA.
                    reply("250 OK");
                }
                reply("221 bye");
                return mail.ToString();
            }
        }

        [Fact]
        public void AnErrorEntryIsMailedToTheAddressOfTheSettings()
        {
            // A loopback listener on 2583, the address given to the server as SmtpSrv below.
            TcpListener smtp = new TcpListener(IPAddress.Loopback, 2583);
            smtp.Start();
            try
            {
                // The value "5" for SyncFlags sets the values 1 and 4. The test's own comment
                // reads 4 as the mail switch.
                using (new MainFormHost(SyncConst.DataSrvConfig.SmtpSrv, "127.0.0.1:2583",
                    SyncConst.DataSrvConfig.EmailFrom, "server@example.org",
                    SyncConst.DataSrvConfig.EmailTo, "admin@example.org",
                    SyncConst.DataSrvConfig.SyncFlags, "5")) // sync and mail (bit 4) on
                {
                    // An error entry written through the log is what is expected to trigger the
                    // mail.
                    Log.Write("диск заполнен", Log.MessageType.Error, MPLogInfoHolder.GetLogInfo(LogEventCodes.DataServer.Error));
                    // Poll takes microseconds, so 10000000 waits up to ten seconds for the
                    // incoming connection.
                    Assert.True(smtp.Server.Poll(10000000, SelectMode.SelectRead));
                    string mail = ReceiveMail(smtp);

                    Assert.Contains("RCPT TO:<admin@example.org>", mail);
                    // The headers are matched with bare newlines on both sides, which relies on
                    // AppendLine ending lines with "\n".
                    Assert.Contains("\nFrom: server@example.org\n", mail);
                    Assert.Contains("\nTo: admin@example.org\n", mail);
                    Assert.Contains("диск заполнен", Body(mail));
                }
            }
            finally
            {
                smtp.Stop();
            }
        }

        /// <summary>The body of a mail sent as System.Net.Mail sends UTF-8 text: in base64.</summary>
        private static string Body(string mail)
        {
            // The header block ends at the first blank line after DATA. The +2 skips both newlines
            // of that blank line.
            string body = mail.Substring(mail.IndexOf("\n\n", mail.IndexOf("DATA")) + 2);
            // The line breaks of the base64 body are removed before decoding; the bytes are then
            // read as UTF-8.
            return Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", "")));
        }

        [Fact]
        public void AnErrorBlinksTheStatusIconCopyTakesItsMessageAndClearStopsTheBlink()
        {
            // Port 8184 is taken before the window starts, and the web gate is set to the same
            // port below. The gate cannot open it, and that failure is the error the test expects
            // to see blink.
            TcpListener busy = new TcpListener(IPAddress.Any, 8184);
            busy.Start();
            try
            {
                using (MainFormHost host = new MainFormHost(SyncConst.DataSrvConfig.UseWebGate, "1", SyncConst.DataSrvConfig.WebGatePort, "8184"))
                {
                    host.Show("");
                    NotifyIcon tray = host.Get<NotifyIcon>("notifyIconMain");
                    // The test takes the third tray icon as the error one.
                    Icon error = host.Get<Icon[]>("trayIcons")[2];
                    PictureBox status = host.Get<PictureBox>("statusIcon");
                    ToolTip tip = host.Get<ToolTip>("logInfoToolTip");
                    // Seeing the error icon and then another one proves a blink rather than a
                    // steady error state.
                    Assert.True(MainFormHost.WaitFor(() => tray.Icon == error));
                    Assert.True(MainFormHost.WaitFor(() => tray.Icon != error));
                    // The status tooltip must carry the error message once the icon has blinked.
                    string message = tip.GetToolTip(status);
                    Assert.NotEqual("", message);

                    host.Call("logInfoMenuCopyMsg_Click", null, None);
                    // The copy item must put exactly the tooltip text on the clipboard.
                    Assert.Equal(message, Clipboard.GetText());

                    host.Call("logInfoMenuClearMsg_Click", null, None);
                    // The 1500 passed here shortens the wait. The result must be false: within it,
                    // neither the error icon nor a tooltip text may come back.
                    Assert.False(MainFormHost.WaitFor(() => tray.Icon == error || tip.GetToolTip(status) != "", 1500));
                }
            }
            finally
            {
                busy.Stop();
            }
        }

        [Fact]
        public void AMissedCleaningTimeMovesOnAlsoAfterTheCleanerIsStartedAgain()
        {
            using (MainFormHost host = new MainFormHost(SyncConst.DataSrvConfig.SyncPort, "7385"))
            {
                host.Show("");
                host.Call("btnStart_Click", null, None);
                // The private nextCleaningTime is written directly, so the test need not wait for
                // a real schedule.
                FieldInfo next = typeof(MainForm).GetField("nextCleaningTime", BindingFlags.Instance | BindingFlags.NonPublic);
                // Two rounds: the first with the cleaner as the service started it, the second
                // after stopping and starting it again.
                for (int start = 0; start < 2; start++)
                {
                    if (start == 1)
                    {
                        host.Call("StopBaseCleaner");
                        host.Call("StartBaseCleaner");
                        // Half a second lets the restarted cleaner come up before the time is set
                        // back.
                        System.Threading.Thread.Sleep(500);
                    }
                    // A time 20 minutes ago: past the 10-minute window, as after a stopped service.
                    next.SetValue(host.Form, DateTime.Now.AddMinutes(-20));
                    // The cleaner must move a missed time into the future rather than leave it in
                    // the past.
                    Assert.True(MainFormHost.WaitFor(() => (DateTime)next.GetValue(host.Form) > DateTime.Now));
                }
            }
        }

        [Fact]
        public void ExitStopsTheServiceAndClosesTheForm()
        {
            using (MainFormHost host = new MainFormHost(SyncConst.DataSrvConfig.SyncPort, "7383"))
            {
                host.Show("");
                host.Call("btnStart_Click", null, None);
                // A fresh SyncManager is asked, so the test relies on the running state being seen
                // by any instance.
                Assert.True(new SyncManager().IsRunning);

                host.Call("menuExit_Click", null, None);
                Assert.False(new SyncManager().IsRunning);
                Assert.True(host.Form.IsDisposed);
                List<object> entries = new List<object>();
                // The stop entries are looked for in the SysLog table of the base, not in the file
                // log.
                foreach (DataRow row in host.Base.Db.GetDir(SyncConst.SysLog.TableName).Rows)
                    entries.Add(row[SyncConst.SysLog.EventData]);
                Assert.Contains(CultureStrings.DataServerStopping, entries);
                Assert.Contains(CultureStrings.DataServerStopped, entries);
                // Exit must not have raised any message box.
                Assert.Empty(host.Boxes.Texts);
            }
        }
    }
}
