using System;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;

namespace DataServer.Tests
{
    /// <summary>
    /// The program's MainForm on a new base, with the settings a test gives stored first (rows of
    /// DataSrvCfg, for example a sync port of its own). The form gets its handles but is not shown,
    /// since its login would wait. Message boxes are caught; Dispose closes the form as Windows
    /// shutdown does and drops the base.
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
                // Mono's DataGrid takes a current row only with a handle (this makes the form's too).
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
