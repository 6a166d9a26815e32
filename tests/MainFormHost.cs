using System;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.Globals.Forms;
using Xunit;

namespace DataServer.Tests
{
    /// <summary>
    /// The program's MainForm on a new base, with the settings a test gives stored first (rows of
    /// DataSrvCfg, for example a sync port of its own). Its clients grid gets a handle; Show shows
    /// the window and answers its login. Message boxes are caught; Dispose closes the form as
    /// Windows shutdown does and drops the base.
    /// </summary>
    public sealed class MainFormHost : IDisposable
    {
        public readonly TestBase Base = new TestBase();
        public readonly MessageBoxCatcher Boxes;
        public readonly MainForm Form;

        /// <param name="settings">Pairs of DataSrvCfg key and value.</param>
        public MainFormHost(params string[] settings)
        {
            try
            {
                DataTable config = Base.Db.GetDir(SyncConst.DataSrvConfig.TableName);
                for (int i = 0; i < settings.Length; i += 2)
                    config.Rows.Find(settings[i])[SyncConst.DataSrvConfig.Value] = settings[i + 1];
                Base.Db.UpdateDir(config);
                Boxes = new MessageBoxCatcher();
                Form = new MainForm();
                // Mono's DataGrid takes a current row only with a handle.
                Get<DataGrid>("ctlCurClients").Handle.ToString();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        /// <summary>
        /// Shows the window as the program's start does (its Invoke needs it), typing the password
        /// into the login box and pressing OK as a user would.
        /// </summary>
        public void Show(string password)
        {
            using (Answer<PasswordForm>(login =>
            {
                ((TextBox)typeof(PasswordForm).GetField("txtPassword", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login)).Text = password;
                ((Button)login.AcceptButton).PerformClick();
            }))
            {
                Form.Show();
                Assert.True(WaitFor(() => Get<bool>("logonProceeded")));
            }
        }

        /// <summary>
        /// Runs the answer once on the first open form of type T: a timer of the UI thread, which
        /// ticks inside the form's own loop, as MessageBoxCatcher does. Dispose stops it.
        /// </summary>
        public static System.Windows.Forms.Timer Answer<T>(Action<T> answer) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!(form is T)) continue;
                    timer.Stop();
                    answer((T)form);
                    return;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Handles the form's messages until done holds; false after the timeout.</summary>
        public static bool WaitFor(Func<bool> done, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            if (Form != null)
            {
                if (!Form.IsDisposed)
                    Call("MainForm_FormClosing", Form, new FormClosingEventArgs(CloseReason.WindowsShutDown, false));
                Form.Dispose();
            }
            Log.ClearWritersList();
            if (Boxes != null)
                Boxes.Dispose();
            Base.Dispose();
        }
    }
}
