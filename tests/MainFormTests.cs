using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;
using Xunit;

namespace DataServer.Tests
{
    public class MainFormTests
    {
        private static object Member(MainForm form, string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void Call(MainForm form, string name, params object[] args)
        {
            typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        [Fact]
        public void MainFormStartsOnANewBaseAndFillsTheServerLog()
        {
            using (new TestBase())
            using (MessageBoxCatcher boxes = new MessageBoxCatcher())
            {
                MainForm form = new MainForm();
                try
                {
                    Assert.Contains("Центральный офис", form.Text);
                    // The form is not shown (its login would wait); the grid gets its handle here, as
                    // Mono's DataGrid takes a current row only with one.
                    DataGrid grid = (DataGrid)Member(form, "ctlDataServerLog");
                    Assert.NotEqual(IntPtr.Zero, grid.Handle);
                    ((TabControl)Member(form, "tabControlMain")).SelectedIndex = 4;
                    Call(form, "RefreshLog");

                    CurrencyManager rows = (CurrencyManager)form.BindingContext[grid.DataSource, grid.DataMember];
                    bool started = false;
                    foreach (DataRowView row in rows.List)
                        started |= (string)row["EventData"] == CultureStrings.DataServerStarting;
                    Assert.True(started);
                    Assert.Empty(boxes.Texts);
                }
                finally
                {
                    Call(form, "MainForm_FormClosing", form, new FormClosingEventArgs(CloseReason.WindowsShutDown, false));
                    form.Dispose();
                    Log.ClearWritersList();
                }
            }
        }
    }
}
