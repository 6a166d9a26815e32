/*
 * Tests the settings dialog through Execute on the settings of a test base. Run shows the dialog
 * modally and uses a timer to run the test's actions once the dialog is visible. It then returns
 * the message box texts that came up and passes the dialog result out. Valid input must be saved
 * through MPSettings. Each invalid input must give exactly one warning and leave the stored
 * settings unchanged. The last test checks that the parameter grids filter by the chosen profile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using QuaneRen.Globals.DataGridStyles;
using QuaneRen.MP2003.DataServer;
using QuaneRen.MP2003.Globals;
using Xunit;

namespace DataServer.Tests
{
    public class SettingsFormTests
    {
        /// <summary>
        /// Reads a private field of the dialog by name; a wrong name fails with a
        /// NullReferenceException.
        /// </summary>
        private static T Get<T>(SettingsForm form, string field)
        {
            return (T)typeof(SettingsForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void SetText(SettingsForm form, string box, string text)
        {
            Get<Control>(form, box).Text = text;
        }

        /// <summary>
        /// Opens the dialog through Execute on the settings of the test base, runs act on it once it
        /// is shown, then closes it if it is still open with the Cancel result (Mono refuses a plain
        /// Close while a grid holds an invalid value). The texts of the message boxes that came up
        /// are returned.
        /// </summary>
        private static List<string> Run(Action<SettingsForm> act, out DialogResult result)
        {
            // An exception thrown inside the timer tick would happen within the modal loop, so it
            // is kept and thrown again once Execute returns.
            Exception failure = null;
            MPSettings settings = new MPSettings();
            using (SettingsForm form = new SettingsForm())
            using (MessageBoxCatcher boxes = new MessageBoxCatcher())
            using (Timer actor = new Timer())
            {
                // Every 50 ms the tick checks whether the dialog is up yet.
                actor.Interval = 50;
                actor.Tick += delegate
                {
                    // Ticks before the dialog is shown do nothing.
                    if (!form.Visible) return;
                    // Stopping first makes the actions run exactly once, even if they open message
                    // boxes that pump further ticks.
                    actor.Stop();
                    try { act(form); }
                    catch (Exception ex) { failure = ex; }
                    // Cancel ends the modal dialog if the actions left it open.
                    if (form.Visible) form.DialogResult = DialogResult.Cancel;
                };
                actor.Start();
                // Execute blocks until the dialog closes; the timer runs the actions during that
                // time.
                result = form.Execute(settings);
                if (failure != null) throw failure;
                // The texts are returned before the catcher is disposed.
                return boxes.Texts;
            }
        }

        private static void ClickOk(SettingsForm form)
        {
            Get<Button>(form, "btnOk").PerformClick();
        }

        /// <summary>
        /// The config rows are sorted by key and written as lines of key=value, so two snapshots
        /// compare as plain strings.
        /// </summary>
        private static string Stored(TestBase b)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (DataRow row in b.Db.GetDir(SyncConst.DataSrvConfig.TableName).Select("", SyncConst.DataSrvConfig.Key))
                text.Append(row[SyncConst.DataSrvConfig.Key]).Append('=').Append(row[SyncConst.DataSrvConfig.Value]).Append('\n');
            return text.ToString();
        }

        [Fact]
        public void OkWithValidInputSavesThroughMPSettings()
        {
            using (new TestBase())
            {
                DialogResult result;
                List<string> shown = Run(delegate (SettingsForm form)
                {
                    // The padded name is expected back without its spaces.
                    SetText(form, "ctlSystemName", " Склад 3 ");
                    SetText(form, "ctlClientsPort", "7400");
                    Get<CheckBox>(form, "ctlUseDataPump").Checked = true;
                    SetText(form, "ctlMaskPath", "/tmp/pump.msk");
                    ClickOk(form);
                }, out result);

                Assert.Empty(shown);
                Assert.Equal(DialogResult.OK, result);
                MPSettings settings = new MPSettings();
                settings.LoadSettings();
                // A fresh MPSettings is loaded from the base, so the check reads what was saved,
                // not what the dialog held.
                Assert.Equal("Склад 3", settings.LocalSystemName);
                Assert.Equal(7400, settings.ClientsPort);
                Assert.True(settings.UsePump);
                Assert.Equal("/tmp/pump.msk", settings.PumpMask);
            }
        }

        [Fact]
        public void OkRefusesInvalidInputAndSavesNothing()
        {
            using (TestBase b = new TestBase())
            {
                string before = Stored(b);
                // Each case makes one fault, and the warning at the same index in warnings is the
                // one it must raise.
                Action<SettingsForm>[] cases =
                {
                    delegate (SettingsForm form) { SetText(form, "ctlSystemName", "  "); },
                    delegate (SettingsForm form)
                    {
                        // The notify port counts only for a DataSync pump over UDP.
                        Get<CheckBox>(form, "ctlUseDataPump").Checked = true;
                        Get<ComboBox>(form, "ctlExtBaseType").SelectedIndex = 5;
                        Get<ComboBox>(form, "ctlTransportTypePump").SelectedIndex = 1;
                        SetText(form, "ctlPumpDSConnParam", "office:7300");
                        Get<CheckBox>(form, "ctlSyncClient").Checked = true;
                        Get<ComboBox>(form, "ctlSyncType").SelectedIndex = 0;
                        SetText(form, "ctlClientsPort", "7305");
                        // The notify port is given the same value, 7305, as the clients port.
                        SetText(form, "ctlNotifyPort", "7305");
                    },
                    delegate (SettingsForm form)
                    {
                        Get<CheckBox>(form, "ctlUseDataPump").Checked = true;
                        // A pump without a mask path must be refused.
                        SetText(form, "ctlMaskPath", "");
                    },
                    delegate (SettingsForm form)
                    {
                        // An empty binary packet size is allowed; the rows after it are still checked.
                        Get<CheckBox>(form, "ctlUseDataPump").Checked = true;
                        SetText(form, "ctlMaskPath", "/tmp/pump.msk");
                        ComboBox profile = Get<ComboBox>(form, "ctlPumpProfile");
                        profile.SelectedValue = SyncConst.UserSyncProfileID;
                        typeof(SettingsForm).GetMethod("ctlPumpProfile_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { profile, EventArgs.Empty });
                        DataGrid grid = Get<DataGrid>(form, "ctlPumpParams");
                        foreach (DataRowView row in (DataView)((CurrencyManager)form.BindingContext[grid.DataSource, grid.DataMember]).List)
                        {
                            // The binary packet size is left empty, which is allowed. The reply
                            // timeout gets a non-number, which must be the fault reported.
                            if ((string)row[SyncConst.DataPumpConfig.Key] == SyncConst.DataPumpConfig.DataQuantBinary) row[SyncConst.DataPumpConfig.Value] = "";
                            if ((string)row[SyncConst.DataPumpConfig.Key] == SyncConst.DataPumpConfig.ReplyTimeout) row[SyncConst.DataPumpConfig.Value] = "abc";
                        }
                    },
                };
                string[] warnings = { CultureStrings.SystemNameEmpty, CultureStrings.SyncPortsEqual, CultureStrings.MaskEmpty,
                    string.Format(CultureStrings.ParamValueMustBeNumeric, CultureStrings.ReplyTimeoutParamName) };
                for (int i = 0; i < cases.Length; i++)
                {
                    DialogResult result;
                    List<string> shown = Run(delegate (SettingsForm form)
                    {
                        // A valid name is set first, so only the case's own fault remains; the
                        // first case then blanks it again.
                        SetText(form, "ctlSystemName", "Другое имя");
                        cases[i](form);
                        ClickOk(form);
                        // OK on invalid input must leave the dialog open.
                        Assert.True(form.Visible);
                    }, out result);

                    // Exactly one message box, with the expected text, must have come up.
                    Assert.Equal(new[] { warnings[i] }, shown);
                    Assert.NotEqual(DialogResult.OK, result);
                    // The stored settings must be the same as before every case.
                    Assert.Equal(before, Stored(b));
                }
            }
        }

        [Fact]
        public void SyncProfileShowsItsOwnParametersAndOnlyTheUserProfileIsEditable()
        {
            using (new TestBase())
            {
                DialogResult result;
                Run(delegate (SettingsForm form)
                {
                    ComboBox profile = Get<ComboBox>(form, "ctlSyncProfile");
                    DataGrid grid = Get<DataGrid>(form, "ctlSyncParams");
                    ColoredTextBoxColumnEx value = (ColoredTextBoxColumnEx)Get<DataGridTableStyle>(form, "gridStyleSyncParam").GridColumnStyles[1];
                    // Profile 1 and the user profile are checked in turn, each committed through
                    // the private selection handler.
                    foreach (int id in new[] { 1, SyncConst.UserSyncProfileID })
                    {
                        profile.SelectedValue = id;
                        typeof(SettingsForm).GetMethod("ctlSyncProfile_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { profile, EventArgs.Empty });

                        DataView view = (DataView)((CurrencyManager)form.BindingContext[grid.DataSource, grid.DataMember]).List;
                        DataTable table = (DataTable)grid.DataSource;
                        // The grid's view must hold exactly the table rows of the chosen profile.
                        Assert.Equal(table.Select(SyncConst.DataSyncServerConfig.ProfileID + "=" + id).Length, view.Count);
                        // The view must also be smaller than the table, so the filter really hides
                        // other profiles.
                        Assert.True(view.Count < table.Rows.Count);
                        foreach (DataRowView row in view)
                            Assert.Equal(id, Convert.ToInt32(row[SyncConst.DataSyncServerConfig.ProfileID]));
                        // The value column must be read-only for every profile except the user
                        // one.
                        Assert.Equal(id != SyncConst.UserSyncProfileID, value.ReadOnly);
                    }
                }, out result);
            }
        }
    }
}
