// Stand-in for the web gate's server monitor plugin, which this build does not have: its one
// setting is how often the web gate's status page reloads itself.
using System.Windows.Forms;
using QuaneRen.Globals;
using QuaneRen.MP2003.DataServer;

namespace QuaneRen.MP2003.WebGate.Plugin.ServerMonitorPlugin
{
    public class ServerMonitorPlugin
    {
        internal const string RefreshKey = "WebGateMonitorRefresh";

        private readonly PluginSettingsProvider settingsProvider = new PluginSettingsProvider();

        public PluginSettingsProvider PluginSettingsProvider
        {
            get { return settingsProvider; }
        }

        /// <summary>Seconds between reloads of the status page; 0 = no reload.</summary>
        public static int RefreshPeriod
        {
            get { return FileSettings.GetInt(RefreshKey, 0); }
        }
    }

    public class PluginSettingsProvider
    {
        /// <summary>
        /// Shows the plugin's settings and saves them on OK; read-only shows them only.
        /// </summary>
        public void ShowSettingsDialog(bool readOnly)
        {
            using (Form form = new Form())
            {
                DialogLayout.AddLabel(form, "Обновлять страницу состояния каждые", 10, 12);
                NumericUpDown period = DialogLayout.Add(form, new NumericUpDown(), 10, 38, 70, 0);
                period.Maximum = 3600;
                period.Value = ServerMonitorPlugin.RefreshPeriod;
                period.Enabled = !readOnly;
                DialogLayout.AddLabel(form, "сек. (0 - не обновлять)", 85, 38);
                DialogLayout.Setup(form, "Монитор сервера", 300, 110, null);
                ((Button)form.AcceptButton).Enabled = !readOnly;
                if (form.ShowDialog() == DialogResult.OK)
                    FileSettings.SetParameter(ServerMonitorPlugin.RefreshKey, period.Value.ToString(), false, "Период обновления страницы веб-шлюза, сек");
            }
        }
    }
}
