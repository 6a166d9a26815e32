/*
 * Starts the main window on a freshly made base and checks that its caption names the test system.
 * It then checks that the server log tab shows the starting entry once RefreshLog has filled the
 * grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuaneRen.MP2003.DataServer;
using Xunit;

namespace DataServer.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MainFormStartsOnANewBaseAndFillsTheServerLog()
        {
            using (MainFormHost host = new MainFormHost())
            {
                Assert.Contains("Центральный офис", host.Form.Text);
                // Mono's DataGrid takes a current row only with a handle.
                DataGrid grid = host.Get<DataGrid>("ctlDataServerLog");
                // Reading Handle forces the grid to create its window before the data is bound.
                Assert.NotEqual(IntPtr.Zero, grid.Handle);
                // The fifth tab is selected before the refresh, as a user would open it.
                host.Get<TabControl>("tabControlMain").SelectedIndex = 4;
                host.Call("RefreshLog");

                // The rows are read through the form's CurrencyManager, the same list the grid
                // shows, rather than from the table itself.
                CurrencyManager rows = (CurrencyManager)host.Form.BindingContext[grid.DataSource, grid.DataMember];
                bool started = false;
                foreach (DataRowView row in rows.List)
                    started |= (string)row["EventData"] == CultureStrings.DataServerStarting;
                Assert.True(started);
                Assert.Empty(host.Boxes.Texts);
            }
        }
    }
}
