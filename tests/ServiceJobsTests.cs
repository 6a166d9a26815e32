/*
 * Tests the main window's service jobs against a running sync service and real TCP clients.
 * Terminal plays a cash desk: it connects to the sync port, sends its announcement line and reads
 * the command lines the server sends. The helpers show the window, start the service, fake mouse
 * clicks and wait for the connected count. Each test then checks the stored base tables and the
 * lines its terminals receive. Dialogs are answered through MainFormHost.Answer, registered before
 * the handler that opens them.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using QuaneRen.MP2003.Globals.Forms;
using QuaneRen.MP2003.SyncService.MPSyncManager;
using Xunit;

namespace DataServer.Tests
{
    /// <summary>
    /// The service jobs of the main window (start and stop, block boxes, blocked clients dialog,
    /// sync of chosen clients, send-only-sales) on the sync stand-in, with real TCP terminals.
    /// Each test has sync ports of its own.
    /// </summary>
    public class ServiceJobsTests
    {
        /// <summary>A cash desk: connects to the sync port, announces itself, reads command lines.</summary>
        private sealed class Terminal : IDisposable
        {
            /// <summary>
            /// The client is made with the object, and the constructor connects it at once.
            /// </summary>
            private readonly TcpClient client = new TcpClient();
            private readonly StreamReader reader;

            /// <summary>
            /// The announcement fields go in this order: system ID, sales area, a zero, a desk
            /// name, a cashier and a status. For ID 11 in area 1 the line starts "11;1;0;".
            /// </summary>
            public Terminal(int port, int systemID, int salesArea = 1)
            {
                client.Connect("127.0.0.1", port);
                // Five seconds per read, so a command that never comes fails ReadLine instead of
                // hanging the test.
                client.ReceiveTimeout = 5000;
                byte[] line = Encoding.UTF8.GetBytes(systemID + ";" + salesArea + ";0;Касса " + systemID + ";Кассир;Готова\n");
                client.GetStream().Write(line, 0, line.Length);
                // The reader is made after the announcement is written and shares the stream, so
                // it sees only what the server sends back.
                reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            }

            public string ReadLine()
            {
                return reader.ReadLine();
            }

            public void Dispose()
            {
                client.Close();
            }
        }

        /// <summary>Shows the window, logs in with the empty password of a new base and starts the service.</summary>
        private static void ShowAndStart(MainFormHost host)
        {
            host.Show("");
            host.Call("btnStart_Click", null, EventArgs.Empty);
        }

        /// <summary>A mouse click on the control: a check box changes, then Click is raised.</summary>
        private static void Click(Control control)
        {
            // OnClick is protected, so it is invoked through reflection. For a check box it
            // changes Checked and then raises Click, as a real click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        private static void WaitForTerminals(MainFormHost host, int connected)
        {
            // The server counts connected clients in this label, so its text tells when the
            // terminals are registered.
            Label count = host.Get<Label>("ctlNumClientsConnected");
            Assert.True(MainFormHost.WaitFor(() => count.Text == connected.ToString()));
        }

        [Fact]
        public void StartAndStopChangeTheStateAndTheStatusTexts()
        {
            // Each test uses its own sync ports, 41521 to 41529, so tests running near each other
            // do not collide.
            using (MainFormHost host = new MainFormHost("SyncPort", "41521"))
            {
                SyncManager sync = host.Get<SyncManager>("syncManager");
                Label syncInfo = host.Get<Label>("ctlSyncInfo");
                NotifyIcon tray = host.Get<NotifyIcon>("notifyIconMain");

                ShowAndStart(host);
                Assert.True(sync.IsRunning);
                // The status text is polled, since it may change after the start call has
                // returned.
                Assert.True(MainFormHost.WaitFor(() => syncInfo.Text == CultureStrings.ClientInfoCaption + "работает"));
                Assert.Equal(CultureStrings.DataServerRunning, tray.Text);
                // A running service leaves the start button disabled, and stopping enables it
                // again.
                Assert.False(host.Get<ToolStripButton>("btnStart").Enabled);

                host.Call("menuStop_Click", null, EventArgs.Empty);
                Assert.False(sync.IsRunning);
                Assert.True(MainFormHost.WaitFor(() => syncInfo.Text == CultureStrings.ClientInfoCaption + CultureStrings.SyncStopped));
                Assert.Equal(CultureStrings.DataServerStopped, tray.Text);
                Assert.True(host.Get<ToolStripButton>("btnStart").Enabled);
            }
        }

        [Fact]
        public void BlockBoxStoresTheClickedTerminalAndSendsTheListToAll()
        {
            using (MainFormHost host = new MainFormHost("SyncPort", "41522"))
            {
                ShowAndStart(host);
                using (Terminal first = new Terminal(41522, 11), second = new Terminal(41522, 12))
                {
                    WaitForTerminals(host, 2);
                    DataGrid grid = host.Get<DataGrid>("ctlCurClients");
                    // The ID is read from the table's default view, the order the grid shows, so
                    // row 1 is the terminal that will be clicked.
                    int clicked = (int)host.Get<DataTable>("tblClients").DefaultView[1][SyncConst.ClientInfo.SystemID];

                    // The second row, chosen as a mouse click does; then the work block box ticked.
                    Rectangle cell = grid.GetCellBounds(1, 0);
                    // OnMouseDown is protected, so it is invoked to make the grid select that row
                    // as a mouse click does.
                    typeof(DataGrid).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0) });
                    Click(host.Get<CheckBox>("ctlClientWorkBlocked"));

                    DataTable stored = host.Base.Db.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
                    // Exactly one block row must be stored, and it must be for the clicked
                    // terminal.
                    Assert.Equal(1, stored.Rows.Count);
                    Assert.Equal(clicked, Convert.ToInt32(stored.Rows[0][SyncConst.DataSyncBlockedClnt2.ClientID]));
                    // The broadcast lists each block as client ID, sales area and block type, for
                    // example "12:1:Work".
                    string list = "SERVER_BROADCAST " + SyncCommands.DATA_BLOCKED_CLIENTS + "=" + clicked + ":1:Work";
                    // Both terminals get the list, not only the blocked one.
                    Assert.Equal(list, first.ReadLine());
                    Assert.Equal(list, second.ReadLine());
                }
            }
        }

        [Fact]
        public void AddAllOfTheBlockedClientsDialogAddsAClientBlockedInAnotherSalesArea()
        {
            using (MainFormHost host = new MainFormHost("SyncPort", "41529"))
            {
                // Client 12 is blocked in sales area 1 and stored before the service starts.
                DataTable blocked = host.Base.Db.GetDir(SyncConst.DataSyncBlockedClnt2.TableName);
                DataRow row = blocked.NewRow();
                row[SyncConst.DataSyncBlockedClnt2.ClientID] = 12;
                row[SyncConst.DataSyncBlockedClnt2.SAreaID] = 1;
                row[SyncConst.DataSyncBlockedClnt2.BlockType] = "Work";
                blocked.Rows.Add(row);
                host.Base.Db.UpdateDir(blocked);

                ShowAndStart(host);
                // The same client 12 connects from areas 1 and 2, so only the area 2 pair is still
                // unblocked.
                using (new Terminal(41529, 12, 1))
                using (new Terminal(41529, 12, 2))
                {
                    WaitForTerminals(host, 2);
                    // Add all, OK in the block-type dialog, then OK in the blocked clients dialog.
                    using (MainFormHost.Answer<BlockedClientsAllForm>(dialog =>
                        ((Button)typeof(BlockedClientsAllForm).GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick()))
                    using (MainFormHost.Answer<BlockedClientsForm>(dialog =>
                    {
                        // btnAddAll_Click is private, so it is invoked through reflection on the
                        // open dialog.
                        typeof(BlockedClientsForm).GetMethod("btnAddAll_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                        ((Button)dialog.AcceptButton).PerformClick();
                    }))
                        host.Call("menuBlockedClients_Click", null, EventArgs.Empty);

                    Assert.Empty(host.Boxes.Texts);
                    // The table's key is client ID and sales area, so Find with 12 and 2 proves
                    // the new pair was stored.
                    Assert.NotNull(host.Base.Db.GetDir(SyncConst.DataSyncBlockedClnt2.TableName).Rows.Find(new object[] { 12, 2 }));
                }
            }
        }

        [Fact]
        public void TransferBlockBoxesAreSavedAtOnce()
        {
            using (MainFormHost host = new MainFormHost("SyncPort", "41523"))
            {
                // The service is not started here: the config row must be written on the click
                // itself.
                Click(host.Get<CheckBox>("ctlServer2ClientBlocked"));
                DataTable config = host.Base.Db.GetDir(SyncConst.DataSrvConfig.TableName);
                // Only the clicked box changes; the other transfer block stays "0".
                Assert.Equal("1", config.Rows.Find(SyncConst.DataSrvConfig.Server2ClientBlocked)[SyncConst.DataSrvConfig.Value]);
                Assert.Equal("0", config.Rows.Find(SyncConst.DataSrvConfig.Client2ServerBlocked)[SyncConst.DataSrvConfig.Value]);

                Click(host.Get<CheckBox>("ctlClient2ServerBlocked"));
                // The table is read again, since the earlier copy does not show the later save.
                config = host.Base.Db.GetDir(SyncConst.DataSrvConfig.TableName);
                Assert.Equal("1", config.Rows.Find(SyncConst.DataSrvConfig.Client2ServerBlocked)[SyncConst.DataSrvConfig.Value]);
            }
        }

        [Fact]
        public void SyncOfChosenClientsSendsTheTickedClient()
        {
            using (MainFormHost host = new MainFormHost("SyncPort", "41524", "ScheduleSyncPort", "41525", "ClientsSyncType", "Scheduled"))
            {
                // Two scheduled clients, stored as the settings dialog stores them.
                MPSettings settings = host.Get<MPSettings>("mpSettings");
                // The table is changed and assigned back before SaveSettings, as the settings
                // dialog does.
                DataTable clients = settings.ScheduledClients;
                // Each row holds a name, an address, a transport and two numbers; the numbers are
                // kept as given.
                clients.Rows.Add("Склад", "localhost:41526", "Tcp", 0, 0);
                clients.Rows.Add("Магазин", "localhost:41527", "Tcp", 1, 0);
                settings.ScheduledClients = clients;
                settings.SaveSettings();

                ShowAndStart(host);
                using (Terminal terminal = new Terminal(41524, 21))
                {
                    WaitForTerminals(host, 1);
                    // In the open dialog, tick the second client and press OK.
                    using (MainFormHost.Answer<SyncClientsForm>(dialog =>
                    {
                        ListView list = (ListView)typeof(SyncClientsForm).GetField("ctlClients", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                        // Items[1] is the second stored client, so only it should be sent.
                        list.Items[1].Checked = true;
                        ((Button)dialog.AcceptButton).PerformClick();
                    }))
                        host.Call("btnSyncClients_Click", null, EventArgs.Empty);

                    string line = terminal.ReadLine();
                    // The list command carries name, host and port of each chosen client,
                    // separated by colons.
                    Assert.StartsWith("SyncClientList " + SyncCommands.SubCommand + "=Магазин:localhost:41527:", line);
                    // The client left unticked must not appear anywhere in the line.
                    Assert.DoesNotContain("Склад", line);
                }
            }
        }

        [Fact]
        public void SendOnlySalesBoxIsSentToTheTerminals()
        {
            using (MainFormHost host = new MainFormHost("SyncPort", "41528"))
            {
                ShowAndStart(host);
                using (Terminal terminal = new Terminal(41528, 31))
                {
                    WaitForTerminals(host, 1);
                    Click(host.Get<CheckBox>("ctlPumpSendOnlySales"));
                    // The box state goes to the terminals as an UpdateVariable line with True.
                    Assert.Equal("UpdateVariable " + SyncCommands.SendOnlySales + "=True", terminal.ReadLine());
                }
            }
        }
    }
}
