/*
 * Lets the user edit an OLE DB connection string as three parts: the provider, the data source and
 * the remaining key=value pairs. Execute parses the given string and uses Take to pull the two
 * known keys out, so only the other pairs reach the properties box. After OK, ConnectionString
 * puts the parts back together in a fixed order. btnOk_Click accepts the dialog only when a
 * provider is given and the properties parse.
 */
using System;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using QuaneRen.Globals.Forms;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// The OLE DB connection string of the pump's data source, edited as its provider, its data
    /// source and the other properties ("key=value" pairs separated by ';'). The result is
    /// "Provider=...;Data Source=...;" followed by the other properties.
    /// </summary>
    internal class OleDbParametersDialog : Form
    {
        private const string ProviderKey = "Provider";
        private const string DataSourceKey = "Data Source";

        private ComboBox ctlProvider;
        private TextBox ctlDataSource;
        private TextBox ctlProperties;

        internal OleDbParametersDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            DialogLayout.AddLabel(this, "Провайдер OLE DB:", 10, 12);
            ctlProvider = DialogLayout.Add(this, new ComboBox(), 170, 12, 260, 0);
            ctlProvider.Items.AddRange(new object[] { "Microsoft.Jet.OLEDB.4.0", "Microsoft.ACE.OLEDB.12.0", "SQLOLEDB", "MSOLEDBSQL", "VFPOLEDB" });
            DialogLayout.AddLabel(this, "Источник данных:", 10, 42);
            ctlDataSource = DialogLayout.Add(this, new TextBox(), 170, 42, 260, 0);
            DialogLayout.AddLabel(this, "Другие параметры:", 10, 72);
            ctlProperties = DialogLayout.Add(this, new TextBox(), 170, 72, 260, 0);
            DialogLayout.AddLabel(this, "Например: User ID=Admin;Password=123", 170, 98);
            DialogLayout.Setup(this, "Параметры подключения OLE DB", 440, 170, btnOk_Click);
        }

        internal DialogResult Execute(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connectionString;
                ctlProvider.Text = Take(builder, ProviderKey);
                ctlDataSource.Text = Take(builder, DataSourceKey);
                // Take has already removed both known keys, so this holds only the other pairs.
                // For "Provider=SQLOLEDB;Data Source=srv;User ID=Admin", only the User ID pair is
                // left.
                ctlProperties.Text = builder.ConnectionString;
            }
            catch (ArgumentException)
            {
                // Not a connection string: let the user mend it.
                ctlProperties.Text = connectionString;
            }
            // Only btnOk_Click sets DialogResult.OK; the caller reads ConnectionString afterwards.
            return ShowDialog();
        }

        internal string ConnectionString
        {
            get
            {
                DbConnectionStringBuilder properties = new DbConnectionStringBuilder();
                // A Provider or Data Source typed into the properties box is dropped, so the
                // dedicated fields win and no key appears twice. Without btnOk_Click's check,
                // unparsable text would throw ArgumentException here.
                properties.ConnectionString = ctlProperties.Text.Trim();
                Take(properties, ProviderKey);
                Take(properties, DataSourceKey);
                StringBuilder result = new StringBuilder();
                DbConnectionStringBuilder.AppendKeyValuePair(result, ProviderKey, ctlProvider.Text.Trim());
                if (ctlDataSource.Text.Trim().Length > 0)
                    DbConnectionStringBuilder.AppendKeyValuePair(result, DataSourceKey, ctlDataSource.Text.Trim());
                // AppendKeyValuePair separates its pairs itself, but the tail needs its own ';'.
                // Provider SQLOLEDB, data source srv and one extra pair give
                // "Provider=SQLOLEDB;Data Source=srv;" followed by that pair.
                if (properties.Count > 0)
                    result.Append(';').Append(properties.ConnectionString);
                return result.ToString();
            }
        }

        /// <summary>
        /// The value of the key, which leaves the builder; "" if it has none.
        /// </summary>
        private static string Take(DbConnectionStringBuilder builder, string key)
        {
            object value;
            // The builder matches keys case-insensitively, so "provider=..." is found under
            // "Provider" as well.
            if (!builder.TryGetValue(key, out value))
                return "";
            builder.Remove(key);
            return Convert.ToString(value);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ctlProvider.Text.Trim().Length == 0)
            {
                MPMessage.ShowWarning("Укажите провайдер OLE DB.");
                ctlProvider.Focus();
                return;
            }
            try
            {
                // The text is parsed only to validate it, so that the ConnectionString getter
                // cannot fail after OK.
                new DbConnectionStringBuilder().ConnectionString = ctlProperties.Text.Trim();
            }
            catch (ArgumentException)
            {
                MPMessage.ShowWarning("Другие параметры должны иметь вид ключ=значение, разделённые точкой с запятой.");
                ctlProperties.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
