/*
 * A modal editor for a table of blocked clients, where each row holds a client ID, an SArea ID and
 * a block-type string. Execute binds the caller's DataTable to the grid and shows the dialog. The
 * add, add-all, change and delete handlers then edit that same table in place, so the caller sees
 * the result through BlockedClientsList. The two check boxes mirror the current row's block type:
 * moving to a row parses its string into them, and clicking them writes the combined type back to
 * the row through OnBlockChanged.
 */
namespace QuaneRen.MP2003.DataServer
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	using QuaneRen.Globals.DataGridStyles;
	using QuaneRen.Globals.Forms;
    using QuaneRen.MP2003.Globals;

	/// <summary>
	/// Summary description for BlockedClientsForm.
	/// </summary>
	public class BlockedClientsForm : System.Windows.Forms.Form
	{
		private DataTable tableSchema = new DataTable(SyncConst.DataSyncBlockedClnt2.TableName);
		/// <summary>
		/// Source of the live client list that btnAddAll_Click compares against the blocked table.
		/// </summary>
		private QuaneRen.MP2003.SyncService.MPSyncManager.SyncManager syncManager = new QuaneRen.MP2003.SyncService.MPSyncManager.SyncManager();

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnDelAll;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.Button btnChange;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.DataGrid ctlBlockedClients;
		private System.Windows.Forms.DataGridTableStyle blockedClientsTableStyle;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox ctlClientSyncBlocked;
		private System.Windows.Forms.CheckBox ctlClientWorkBlocked;
		private System.Windows.Forms.Button btnAddAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BlockedClientsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Runs after InitializeComponent because it needs blockedClientsTableStyle to exist.
            // The designer's table style maps to "DATASYNCBLOCKEDCLIENTS2", so its columns apply
            // only if the bound table has that name.
            InitBlockedClientsGridStyle();

            PrepareBlockedClientsList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockedClientsForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnDelAll = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnChange = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.ctlBlockedClients = new System.Windows.Forms.DataGrid();
			this.blockedClientsTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ctlClientSyncBlocked = new System.Windows.Forms.CheckBox();
			this.ctlClientWorkBlocked = new System.Windows.Forms.CheckBox();
			this.btnAddAll = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.ctlBlockedClients)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btnDelAll
			// 
			resources.ApplyResources(this.btnDelAll, "btnDelAll");
			this.btnDelAll.Name = "btnDelAll";
			this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
			// 
			// btnDel
			// 
			resources.ApplyResources(this.btnDel, "btnDel");
			this.btnDel.Name = "btnDel";
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// btnChange
			// 
			resources.ApplyResources(this.btnChange, "btnChange");
			this.btnChange.Name = "btnChange";
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Tag = "";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// ctlBlockedClients
			// 
			this.ctlBlockedClients.CaptionVisible = false;
			this.ctlBlockedClients.DataMember = "";
			this.ctlBlockedClients.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.ctlBlockedClients, "ctlBlockedClients");
			this.ctlBlockedClients.Name = "ctlBlockedClients";
			this.ctlBlockedClients.RowHeadersVisible = false;
			this.ctlBlockedClients.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										   this.blockedClientsTableStyle});
			this.ctlBlockedClients.CurrentCellChanged += new System.EventHandler(this.ctlBlockedClients_CurrentCellChanged);
			// 
			// blockedClientsTableStyle
			// 
			this.blockedClientsTableStyle.DataGrid = this.ctlBlockedClients;
			this.blockedClientsTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.blockedClientsTableStyle.MappingName = "DATASYNCBLOCKEDCLIENTS2";
			resources.ApplyResources(this.blockedClientsTableStyle, "blockedClientsTableStyle");
			this.blockedClientsTableStyle.RowHeadersVisible = false;
			this.blockedClientsTableStyle.SelectionForeColor = System.Drawing.Color.Black;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ctlClientSyncBlocked);
			this.groupBox1.Controls.Add(this.ctlClientWorkBlocked);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// ctlClientSyncBlocked
			// 
			resources.ApplyResources(this.ctlClientSyncBlocked, "ctlClientSyncBlocked");
			this.ctlClientSyncBlocked.Name = "ctlClientSyncBlocked";
			this.ctlClientSyncBlocked.Click += new System.EventHandler(this.ctlClientSyncBlocked_Click);
			// 
			// ctlClientWorkBlocked
			// 
			resources.ApplyResources(this.ctlClientWorkBlocked, "ctlClientWorkBlocked");
			this.ctlClientWorkBlocked.Name = "ctlClientWorkBlocked";
			this.ctlClientWorkBlocked.Click += new System.EventHandler(this.ctlClientWorkBlocked_Click);
			// 
			// btnAddAll
			// 
			resources.ApplyResources(this.btnAddAll, "btnAddAll");
			this.btnAddAll.Name = "btnAddAll";
			this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
			// 
			// BlockedClientsForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnAddAll);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ctlBlockedClients);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnDelAll);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BlockedClientsForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.ctlBlockedClients)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Replaces any designer columns with two read-only columns, one bound to client ID and one
		/// to SArea ID. The block type gets no grid column and is shown only through the two check
		/// boxes.
		/// </summary>
		private void InitBlockedClientsGridStyle()
		{
			blockedClientsTableStyle.GridColumnStyles.Clear();

			ColoredTextBoxColumn clientIDStyle = new ColoredTextBoxColumn();
			ColoredTextBoxColumn sAreaIDStyle = new ColoredTextBoxColumn();
		
			clientIDStyle.Format = "";
			clientIDStyle.FormatInfo = null;
			clientIDStyle.HeaderText = "ID";
			clientIDStyle.MappingName = SyncConst.DataSyncBlockedClnt2.ClientID;
			clientIDStyle.ReadOnly = true;
			clientIDStyle.ShowSelect = true;
			clientIDStyle.Width = 65;

			sAreaIDStyle.Format = "";
			sAreaIDStyle.FormatInfo = null;
			sAreaIDStyle.HeaderText = CultureStrings.SAreaColumnName;
			sAreaIDStyle.MappingName = SyncConst.DataSyncBlockedClnt2.SAreaID;
			sAreaIDStyle.ReadOnly = true;
			sAreaIDStyle.ShowSelect = true;
			sAreaIDStyle.Width = 65;

			blockedClientsTableStyle.GridColumnStyles.AddRange(
				new DataGridColumnStyle[] {
											  clientIDStyle,
											  sAreaIDStyle
										  });
		}

		/// <summary>
		/// Turns on or off the controls that act on a current row or on the list's contents. Add
		/// and Add All stay usable so that an empty list can still be filled.
		/// </summary>
		private void EnableEditButtonsAndCheckboxes(bool isEnable)
		{
			btnDelAll.Enabled = isEnable;
			btnDel.Enabled = isEnable;
			btnChange.Enabled = isEnable;
			ctlClientSyncBlocked.Enabled = isEnable;
			ctlClientWorkBlocked.Enabled = isEnable;
		}

		private void PrepareBlockedClientsList()
		{
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		/// <summary>
		/// The table is bound before ShowDialog, so the grid is filled when the dialog opens. Edits
		/// go straight into this table, and cancelling does not undo them.
		/// </summary>
		public DialogResult Execute(DataTable clients)
		{
			InitDialog(clients);
			return ShowDialog();
		}
		/// <summary>
		/// Asks for a client ID, an SArea ID and a block type, rejects a pair that is already
		/// listed, then appends the row and selects it.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			BlockedClientsIDForm clientsIDForm = new BlockedClientsIDForm();
			if(clientsIDForm.Execute(CultureStrings.CaptionNewClient) != DialogResult.OK)
				return;

			// Duplicates are judged on the ID pair alone. The block type plays no part, so the
			// same client and area cannot be listed twice with different types.
			if(ClientExist(clientsIDForm.ClientID, clientsIDForm.SAreaID))
			{
				MPMessage.ShowInfo(string.Format(CultureStrings.ClientAlreadyinList, clientsIDForm.ClientID, clientsIDForm.SAreaID));
				return;
			}

			DataTable dt = (DataTable)ctlBlockedClients.DataSource;
			DataRow row = dt.NewRow();
			row[SyncConst.DataSyncBlockedClnt2.ClientID] = clientsIDForm.ClientID;
			row[SyncConst.DataSyncBlockedClnt2.SAreaID] = clientsIDForm.SAreaID;
			row[SyncConst.DataSyncBlockedClnt2.BlockType] = ParamParser.BlockTypeToString(clientsIDForm.ClientBlockType);
			// Mono's DataGrid stops taking clicks if its list gets a first row while it is bound.
			bool rebindGrid = dt.DefaultView.Count == 0;
			if (rebindGrid) ctlBlockedClients.DataSource = null;
			dt.Rows.Add(row);
			if (rebindGrid) ctlBlockedClients.DataSource = dt;

			// Selecting the new row also copies its block type into the check boxes, and the edit
			// controls are enabled because the list now has at least one row.
			SelectClient(clientsIDForm.ClientID, clientsIDForm.SAreaID);
			EnableEditButtonsAndCheckboxes(true);
		}
		/// <summary>
		/// Collects every client from the sync manager that is not yet blocked, asks once for a
		/// block type, and adds one row per new client, all with that same type.
		/// </summary>
		private void btnAddAll_Click(object sender, System.EventArgs e)
		{
			IMPClientsList clientsList	= syncManager.ClientsList;
			Hashtable clientsTable		= clientsList.ClientsList;

			DataTable clientsBlocked = (DataTable)ctlBlockedClients.DataSource;

			Hashtable hashNew = new Hashtable();
			
            foreach(DictionaryEntry de in clientsTable)
			{
				ClientKey key = (ClientKey)de.Key;
				if(key == null)
					continue;
				
				// Builds a filter of the form "column = value AND column = value" from the key and
				// treats any match as already listed.
				bool bIsInBlockedList = clientsBlocked.Select(string.Format("{0} = {1} AND {2} = {3}", SyncConst.DataSyncBlockedClnt2.ClientID, key.ClientID, SyncConst.DataSyncBlockedClnt2.SAreaID, key.SAreaID)).Length != 0;
				if(bIsInBlockedList)
					continue;
				
				hashNew.Add(de.Key, de.Value);
			}

			// If every known client is already blocked, the block-type dialog is never shown.
			if(hashNew.Count == 0)
			{
				MPMessage.ShowInfo(CultureStrings.ClientsAlreadyInList);
				return;
			}
			BlockedClientsAllForm clientsForm = new BlockedClientsAllForm();
			if(clientsForm.Execute(CultureStrings.CaptionNewClients) != DialogResult.OK)
				return;

			ClientKey lastSelected = null;
			// The grid is unbound and rebound once around the whole batch, rather than once per
			// row.
			bool rebindGrid = clientsBlocked.DefaultView.Count == 0;
			if (rebindGrid) ctlBlockedClients.DataSource = null;

            foreach(DictionaryEntry de in hashNew)
			{
				ClientKey key = (ClientKey)de.Key;
				if(key == null)
					continue;
				
				DataRow row = clientsBlocked.NewRow();
				row[SyncConst.DataSyncBlockedClnt2.ClientID] = key.ClientID;
				row[SyncConst.DataSyncBlockedClnt2.SAreaID] = key.SAreaID;
				row[SyncConst.DataSyncBlockedClnt2.BlockType] = ParamParser.BlockTypeToString(clientsForm.ClientBlockType);
				clientsBlocked.Rows.Add(row);
				lastSelected = key;
			}
			if (rebindGrid) ctlBlockedClients.DataSource = clientsBlocked;
            // Hashtable enumeration order is not defined, so which added client ends up selected
            // is not predictable.
            if (lastSelected != null)
            {
                SelectClient(lastSelected.ClientID, System.Convert.ToInt32(lastSelected.SAreaID, 10));
            }
			EnableEditButtonsAndCheckboxes(true);
		}

		/// <summary>
		/// Scans the bound view rather than the table, so that the index matches the grid's row
		/// order even when the view is sorted. It sets the current row and the check boxes for the
		/// first match, and changes nothing when there is no match.
		/// </summary>
		private void SelectClient(int clientID, int sareaID)
		{
			CurrencyManager cm = (CurrencyManager)this.BindingContext[ctlBlockedClients.DataSource,ctlBlockedClients.DataMember];
			DataView dv = (DataView)cm.List;

			for(int i = 0; i < dv.Count; ++i)
			{
				DataRowView drv = dv[i];
				BlockType bType = ParamParser.StringToBlockType((string)drv[SyncConst.DataSyncBlockedClnt2.BlockType]);
				if(clientID == System.Convert.ToInt32(drv[SyncConst.DataSyncBlockedClnt2.ClientID]) &&
					sareaID == System.Convert.ToInt32(drv[SyncConst.DataSyncBlockedClnt2.SAreaID]))
				{
					ctlBlockedClients.CurrentRowIndex = i;
					ctlBlockedClients.Select(ctlBlockedClients.CurrentRowIndex);
					ctlClientSyncBlocked.Checked	= (bType & BlockType.Sync)	== BlockType.Sync;
					ctlClientWorkBlocked.Checked	= (bType & BlockType.Work)	== BlockType.Work;
					return;
				}
			}
		}

		/// <summary>
		/// Checks the table's Rows collection. Convert.ToInt32 lets cells stored as other numeric
		/// types compare equal, so a cell holding 7L matches clientID 7.
		/// </summary>
		private bool ClientExist(int clientID, int sareaID)
		{
			DataTable clientsBlocked = (DataTable)ctlBlockedClients.DataSource;
			foreach(DataRow dr in clientsBlocked.Rows)
			{
				if(clientID == System.Convert.ToInt32(dr[SyncConst.DataSyncBlockedClnt2.ClientID]) &&
					sareaID == System.Convert.ToInt32(dr[SyncConst.DataSyncBlockedClnt2.SAreaID]))
					return true;
			}
			return false;
		}

		private void InitDialog(DataTable clients)
		{
			ctlBlockedClients.DataSource = clients;
			CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[ctlBlockedClients.DataSource,ctlBlockedClients.DataMember];
			DataView dataView = (DataView)currencyManager.List;
			// Stops the grid from offering an empty append row, so rows can only come from the add
			// buttons.
			dataView.AllowNew = false;

			// An empty table leaves the controls as the designer set them and the check boxes
			// unchanged.
			if(clients.Rows.Count == 0)
				return;
			// Mono's DataGrid takes a current row only once it has a window handle; reading Handle creates it.
			IntPtr gridHandle = ctlBlockedClients.Handle;
			ctlBlockedClients.CurrentRowIndex = 0;
			ctlBlockedClients.Select(ctlBlockedClients.CurrentRowIndex);

			EnableEditButtonsAndCheckboxes(true);
			// The current row is row 0 at this point, so its block type sets the initial check box
			// state.
			DataRowView dataRowView = currencyManager.Current as DataRowView;
			BlockType bType = ParamParser.StringToBlockType((string)dataRowView[SyncConst.DataSyncBlockedClnt2.BlockType]);
			ctlClientSyncBlocked.Checked	= (bType & BlockType.Sync)	== BlockType.Sync;
			ctlClientWorkBlocked.Checked	= (bType & BlockType.Work)	== BlockType.Work;


		}

		/// <summary>
		/// After confirmation, removes every row from the bound table. The check boxes are cleared
		/// and disabled because no row remains to edit.
		/// </summary>
		private void btnDelAll_Click(object sender, System.EventArgs e)
		{
			if(MPMessage.YesNoQuestion(CultureStrings.ClearClientsListQuestion) != DialogResult.Yes)
				return;

			DataTable clientsBlocked = (DataTable)ctlBlockedClients.DataSource;
			clientsBlocked.Clear();

			EnableEditButtonsAndCheckboxes(false);
			ctlClientSyncBlocked.Checked	= false;
			ctlClientWorkBlocked.Checked	= false;
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// A negative index means there is no current row.
			if(ctlBlockedClients.CurrentRowIndex < 0)
				return;

			CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[ctlBlockedClients.DataSource,ctlBlockedClients.DataMember];
			DataRowView dataRowView = currencyManager.Current as DataRowView;

			string strMessage = string.Format(CultureStrings.ClearClientsQuestion,
				dataRowView[SyncConst.DataSyncBlockedClnt2.ClientID],
				dataRowView[SyncConst.DataSyncBlockedClnt2.SAreaID]
				);

			if(MPMessage.YesNoQuestion(strMessage) != DialogResult.Yes)
				return;

			// Removing through the view marks the row deleted. AcceptChanges then drops it from
			// the table, so that loops over Rows, such as ClientExist, do not read the values of a
			// deleted row, which would throw.
			currencyManager.List.RemoveAt(ctlBlockedClients.CurrentRowIndex);
			((DataTable)ctlBlockedClients.DataSource).AcceptChanges();

			// After removal the currency manager moves to a neighbouring row, and the check boxes
			// follow that row. When nothing is left, the controls are cleared and disabled.
			if(currencyManager.List.Count > 0)
			{
				dataRowView = currencyManager.Current as DataRowView;
				BlockType bType = ParamParser.StringToBlockType((string)dataRowView[SyncConst.DataSyncBlockedClnt2.BlockType]);
				ctlClientSyncBlocked.Checked	= (bType & BlockType.Sync)	== BlockType.Sync;
				ctlClientWorkBlocked.Checked	= (bType & BlockType.Work)	== BlockType.Work;
			}
			else
			{
				EnableEditButtonsAndCheckboxes(false);
				ctlClientSyncBlocked.Checked	= false;
				ctlClientWorkBlocked.Checked	= false;
			}
		}

		/// <summary>
		/// Opens the ID dialog prefilled with the current row, then writes the edited ID pair and
		/// block type back into that row.
		/// </summary>
		private void btnChange_Click(object sender, System.EventArgs e)
		{
			if(ctlBlockedClients.CurrentRowIndex < 0)
				return;

			CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[ctlBlockedClients.DataSource,ctlBlockedClients.DataMember];
			DataRowView dataRowView = currencyManager.Current as DataRowView;

			int oldClientID = Convert.ToInt32(dataRowView[SyncConst.DataSyncBlockedClnt2.ClientID]);
			int oldSAreaID = Convert.ToInt32(dataRowView[SyncConst.DataSyncBlockedClnt2.SAreaID]);

			BlockedClientsIDForm clientsIDForm = new BlockedClientsIDForm();
			clientsIDForm.ClientID = Convert.ToInt32(dataRowView[SyncConst.DataSyncBlockedClnt2.ClientID]);
			clientsIDForm.SAreaID = Convert.ToInt32(dataRowView[SyncConst.DataSyncBlockedClnt2.SAreaID]);
			clientsIDForm.ClientBlockType = ParamParser.StringToBlockType(Convert.ToString(dataRowView[SyncConst.DataSyncBlockedClnt2.BlockType]));

			if(clientsIDForm.Execute(CultureStrings.CaptionEditClient) != DialogResult.OK)
				return;

			// The duplicate check runs only when the ID pair changed. Otherwise, saving a row with
			// a new block type would match itself and be rejected.
			if((clientsIDForm.ClientID != oldClientID || clientsIDForm.SAreaID != oldSAreaID) &&
				ClientExist(clientsIDForm.ClientID, clientsIDForm.SAreaID))
			{
				MPMessage.ShowInfo(string.Format(CultureStrings.ClientAlreadyinList, clientsIDForm.ClientID, clientsIDForm.SAreaID));
				return;
			}

			BlockType bType						= clientsIDForm.ClientBlockType;
			dataRowView[SyncConst.DataSyncBlockedClnt2.ClientID]	= clientsIDForm.ClientID;
			dataRowView[SyncConst.DataSyncBlockedClnt2.SAreaID]	= clientsIDForm.SAreaID;
			dataRowView[SyncConst.DataSyncBlockedClnt2.BlockType]	= ParamParser.BlockTypeToString(bType);

			ctlClientSyncBlocked.Checked	= (bType & BlockType.Sync)	== BlockType.Sync;
			ctlClientWorkBlocked.Checked	= (bType & BlockType.Work)	== BlockType.Work;
			((DataTable)ctlBlockedClients.DataSource).AcceptChanges();
		}

		/// <summary>
		/// Fires on row moves as well as cell moves. Current is null when the list is empty, and
		/// the check boxes are then left as they are.
		/// </summary>
		private void ctlBlockedClients_CurrentCellChanged(object sender, System.EventArgs e)
		{
			CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[ctlBlockedClients.DataSource,ctlBlockedClients.DataMember];
			DataRowView dataRowView = currencyManager.Current as DataRowView;
			if(dataRowView == null)
				return;
			BlockType bType = ParamParser.StringToBlockType((string)dataRowView[SyncConst.DataSyncBlockedClnt2.BlockType]);
			ctlClientSyncBlocked.Checked	= (bType & BlockType.Sync)	== BlockType.Sync;
			ctlClientWorkBlocked.Checked	= (bType & BlockType.Work)	== BlockType.Work;
		}

		private void ctlClientWorkBlocked_Click(object sender, System.EventArgs e)
		{
			OnBlockChanged();		
		}

		private void ctlClientSyncBlocked_Click(object sender, System.EventArgs e)
		{
			OnBlockChanged();
		}
		/// <summary>
		/// Rebuilds the block type from both check boxes, starting at BlockType.Unblock: Sync
		/// checked and Work unchecked gives Sync. It stores the string form in the current row and
		/// does nothing when there is no current row.
		/// </summary>
		private void OnBlockChanged()
		{
			CurrencyManager currencyManager = (CurrencyManager)this.BindingContext[ctlBlockedClients.DataSource,ctlBlockedClients.DataMember];
			DataRowView dataRowView = currencyManager.Current as DataRowView;
			if(dataRowView == null)
				return;
			
			BlockType bType = BlockType.Unblock;
			if(ctlClientSyncBlocked.Checked)
				bType |= BlockType.Sync;
			if(ctlClientWorkBlocked.Checked)
				bType |= BlockType.Work;
            
			dataRowView[SyncConst.DataSyncBlockedClnt2.BlockType] = ParamParser.BlockTypeToString(bType);
		}

		/// <summary>
		/// Returns the table currently bound to the grid, which is the table passed to Execute,
		/// including every edit made in the dialog.
		/// </summary>
		public DataTable BlockedClientsList
		{
			get	{ return (DataTable)ctlBlockedClients.DataSource; }
		}
	}
}
