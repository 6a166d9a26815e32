/*
 * A modal dialog that asks for one block setting, built from two check boxes for Work and Sync.
 * Execute sets the caption and shows the dialog, and the caller reads ClientBlockType after an OK
 * result. The OK and Cancel handlers set DialogResult before closing, so that value is what
 * ShowDialog returns.
 */
namespace QuaneRen.MP2003.DataServer
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using QuaneRen.MP2003.Globals;

	/// <summary>
	/// Summary description for BlockedClientsAllForm.
	/// </summary>
	public class BlockedClientsAllForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox ctlClientSyncBlocked;
		private System.Windows.Forms.CheckBox ctlClientWorkBlocked;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public BlockedClientsAllForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// The getter starts from BlockType.Unblock and ORs in Work and Sync for each checked box,
		/// so both boxes checked yields Work | Sync. The setter checks a box only when every bit of
		/// that flag is present in the value.
		/// </summary>
		public BlockType ClientBlockType
		{
			get
			{
				BlockType retVal = BlockType.Unblock;
				if(ctlClientWorkBlocked.Checked)
					retVal |= BlockType.Work;
				if(ctlClientSyncBlocked.Checked)
					retVal |= BlockType.Sync;

				return retVal;
			}
            set
            {
                ctlClientWorkBlocked.Checked = (value & BlockType.Work) == BlockType.Work;
                ctlClientSyncBlocked.Checked = (value & BlockType.Sync) == BlockType.Sync;
            }
		}
		/// <summary>
		/// Focus goes to the Work check box before the dialog opens.
		/// </summary>
		public DialogResult Execute(string caption)
		{
			this.Text = caption;
			ctlClientWorkBlocked.Focus();
			return ShowDialog();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();	
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();	
		}

		/// <summary>
		/// Releases the designer container's components before the base form disposes itself.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockedClientsAllForm));
			this.ctlClientSyncBlocked = new System.Windows.Forms.CheckBox();
			this.ctlClientWorkBlocked = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ctlClientSyncBlocked
			// 
			resources.ApplyResources(this.ctlClientSyncBlocked, "ctlClientSyncBlocked");
			this.ctlClientSyncBlocked.Name = "ctlClientSyncBlocked";
			// 
			// ctlClientWorkBlocked
			// 
			resources.ApplyResources(this.ctlClientWorkBlocked, "ctlClientWorkBlocked");
			this.ctlClientWorkBlocked.Name = "ctlClientWorkBlocked";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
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
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Tag = "";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// BlockedClientsAllForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ctlClientSyncBlocked);
			this.Controls.Add(this.ctlClientWorkBlocked);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BlockedClientsAllForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
