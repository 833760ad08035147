/*
 * Shows the startup list of accounts for a Windows CE finance app and asks for each account's
 * password before opening it in FormMain. The constructor exits if another instance is already
 * running. Otherwise it creates SFDB2005.sdf in the app folder when that database fails
 * validation, then connects to it. That connection goes to UtilAccount, which every handler uses
 * to look up accounts, check passwords and refill the list. Each child dialog is shown modally
 * with this form's title blanked; afterwards the title is restored, the dialog is disposed and
 * this form is brought back to the front.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.IO;

namespace StarFinance
{
	public class FormAccount : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used only by the constructor's validity check; the constructor replaces it before
		/// anything else uses it.
		/// </summary>
		DBConnect utDB = new DBConnect();
		private UtilAccount utAccount;
		
		private FormMain frmMain;
		private System.Windows.Forms.MainMenu mainMenuAccount;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.ListBox lbxAccounts;
		private System.Windows.Forms.TextBox tbxPassword;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnPassword;
		private InputPanel iplMain;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblAccounts;
		private System.Windows.Forms.Panel pnlAccount;
		private System.Windows.Forms.MenuItem menuItemBackup;
		private System.Windows.Forms.MenuItem menuItemBackupCreate;
		private System.Windows.Forms.CheckBox cbxAutoOpen;
		private System.Windows.Forms.MenuItem menuItemBackupRestore;

		public FormAccount()
		{
			// Environment.Exit ends the process here, so no form or database connection is built
			// for a second instance.
			if (WindowHelper.IsInstanceRunning()) 
				Environment.Exit(0);
			else
			{
				string strPasswd = "DB_PASSWORD_PLACEHOLDER";
				// When validation fails, a fresh DBConnect creates the database; either way a new
				// connection to the app-path file is opened next.
				if (!utDB.dbValid(WindowHelper.getAppPath() + "SFDB2005.sdf", "", strPasswd))
				{
					utDB = new DBConnect();
					utDB.createDB("SFDB2005.sdf", "", strPasswd);
				}

				// This connection is shared by UtilAccount, FormMain, FormRestore, the backup
				// handler and the closing handler.
				utDB = new DBConnect(WindowHelper.getAppPath() + "SFDB2005.sdf", "", strPasswd);
				utAccount = new UtilAccount(utDB);

        InitializeComponent();
				// Must follow InitializeComponent, because it fills lbxAccounts. If an auto-open
				// account is stored, FormMain opens from inside the constructor, before
				// Application.Run shows this form.
				customInitializeComponent();
			}
		} 

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
      this.pnlAccount = new System.Windows.Forms.Panel();
      this.btnPassword = new System.Windows.Forms.Button();
      this.btnRemove = new System.Windows.Forms.Button();
      this.btnRename = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.tbxPassword = new System.Windows.Forms.TextBox();
      this.btnOpen = new System.Windows.Forms.Button();
      this.lblPassword = new System.Windows.Forms.Label();
      this.lbxAccounts = new System.Windows.Forms.ListBox();
      this.lblAccounts = new System.Windows.Forms.Label();
      this.cbxAutoOpen = new System.Windows.Forms.CheckBox();
      this.mainMenuAccount = new System.Windows.Forms.MainMenu();
      this.menuItemBackup = new System.Windows.Forms.MenuItem();
      this.menuItemBackupCreate = new System.Windows.Forms.MenuItem();
      this.menuItemBackupRestore = new System.Windows.Forms.MenuItem();
      this.menuItemAbout = new System.Windows.Forms.MenuItem();
      this.iplMain = new Microsoft.WindowsCE.Forms.InputPanel();
      // 
      // pnlAccount
      // 
      this.pnlAccount.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
      this.pnlAccount.Controls.Add(this.btnPassword);
      this.pnlAccount.Controls.Add(this.btnRemove);
      this.pnlAccount.Controls.Add(this.btnRename);
      this.pnlAccount.Controls.Add(this.btnAdd);
      this.pnlAccount.Controls.Add(this.tbxPassword);
      this.pnlAccount.Controls.Add(this.btnOpen);
      this.pnlAccount.Controls.Add(this.lblPassword);
      this.pnlAccount.Controls.Add(this.lbxAccounts);
      this.pnlAccount.Controls.Add(this.lblAccounts);
      this.pnlAccount.Controls.Add(this.cbxAutoOpen);
      this.pnlAccount.Size = new System.Drawing.Size(240, 272);
      // 
      // btnPassword
      // 
      this.btnPassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.btnPassword.Location = new System.Drawing.Point(104, 194);
      this.btnPassword.Size = new System.Drawing.Size(120, 20);
      this.btnPassword.Text = "Change Password";
      this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
      // 
      // btnRemove
      // 
      this.btnRemove.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.btnRemove.Location = new System.Drawing.Point(160, 224);
      this.btnRemove.Size = new System.Drawing.Size(64, 20);
      this.btnRemove.Text = "Remove";
      this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
      // 
      // btnRename
      // 
      this.btnRename.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.btnRename.Location = new System.Drawing.Point(80, 224);
      this.btnRename.Text = "Rename";
      this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
      // 
      // btnAdd
      // 
      this.btnAdd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.btnAdd.Location = new System.Drawing.Point(16, 224);
      this.btnAdd.Size = new System.Drawing.Size(56, 20);
      this.btnAdd.Text = "Add";
      this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
      // 
      // tbxPassword
      // 
      this.tbxPassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.tbxPassword.Location = new System.Drawing.Point(80, 160);
      this.tbxPassword.MaxLength = 20;
      this.tbxPassword.PasswordChar = '*';
      this.tbxPassword.Size = new System.Drawing.Size(144, 21);
      this.tbxPassword.Text = "";
      this.tbxPassword.WordWrap = false;
      this.tbxPassword.GotFocus += new System.EventHandler(this.tbxPassword_GotFocus);
      this.tbxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPassword_KeyPress);
      // 
      // btnOpen
      // 
      this.btnOpen.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.btnOpen.Location = new System.Drawing.Point(16, 194);
      this.btnOpen.Size = new System.Drawing.Size(80, 20);
      this.btnOpen.Text = "Open";
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      // 
      // lblPassword
      // 
      this.lblPassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
      this.lblPassword.Location = new System.Drawing.Point(16, 164);
      this.lblPassword.Size = new System.Drawing.Size(72, 16);
      this.lblPassword.Text = "Password:";
      // 
      // lbxAccounts
      // 
      this.lbxAccounts.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.lbxAccounts.Location = new System.Drawing.Point(16, 22);
      this.lbxAccounts.Size = new System.Drawing.Size(208, 106);
      this.lbxAccounts.SelectedIndexChanged += new System.EventHandler(this.listBoxAccounts_SelectedIndexChanged);
      // 
      // lblAccounts
      // 
      this.lblAccounts.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
      this.lblAccounts.Location = new System.Drawing.Point(16, 8);
      this.lblAccounts.Size = new System.Drawing.Size(100, 16);
      this.lblAccounts.Text = "Accounts:";
      // 
      // cbxAutoOpen
      // 
      this.cbxAutoOpen.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.cbxAutoOpen.Location = new System.Drawing.Point(16, 136);
      this.cbxAutoOpen.Size = new System.Drawing.Size(208, 20);
      this.cbxAutoOpen.Text = "Auto open selected account next time.";
      this.cbxAutoOpen.Click += new System.EventHandler(this.cbxAutoOpen_Click);
      // 
      // mainMenuAccount
      // 
      this.mainMenuAccount.MenuItems.Add(this.menuItemBackup);
      this.mainMenuAccount.MenuItems.Add(this.menuItemAbout);
      // 
      // menuItemBackup
      // 		
      this.menuItemBackup.MenuItems.Add(this.menuItemBackupCreate);
      this.menuItemBackup.MenuItems.Add(this.menuItemBackupRestore);
      this.menuItemBackup.Text = "Backup";
      // 
      // menuItemBackupCreate
      // 
      this.menuItemBackupCreate.Text = "Create...";
      this.menuItemBackupCreate.Click += new System.EventHandler(this.menuItemBackupCreate_Click);
      // 
      // menuItemBackupRestore
      // 
      this.menuItemBackupRestore.Text = "Restore...";
      this.menuItemBackupRestore.Click += new System.EventHandler(this.menuItemBackupRestore_Click);
      // 
      // menuItemAbout
      // 
      this.menuItemAbout.Text = "About";
      this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
      // 
      // iplMain 
      //
      this.iplMain.EnabledChanged += new System.EventHandler(this.iplMain_EnabledChanged);
      // 
      // Accounts
      //
      this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
      this.Controls.Add(this.pnlAccount);
      this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
      this.Menu = this.mainMenuAccount;
      this.MinimizeBox = false;
      this.Text = "StarFinance";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.FormAccount_Closing);
      this.Load += new System.EventHandler(this.Accounts_Load);

		}

		static void Main() 
		{
			Application.Run(new FormAccount());
		}

		private void customInitializeComponent()
		{
			utAccount.fillAccounts(lbxAccounts);

			string autoOpenAcc = utAccount.getAutoOpenAcc();
			if (autoOpenAcc != null)
				openAcc(autoOpenAcc);
		}

		private void Accounts_Load(object sender, System.EventArgs e)
		{		
		}

		/// <summary>
		/// Every selection change clears the typed password. The checkbox is set from whether the
		/// selected account is the stored auto-open account, and cleared when nothing is selected.
		/// </summary>
		private void listBoxAccounts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			tbxPassword.Text = "";
			if (lbxAccounts.Text != "")
			{
				if (utAccount.isAutoOpenAcc(lbxAccounts.Text))
					cbxAutoOpen.Checked = true;
				else
					cbxAutoOpen.Checked = false;
			}
			else
			{
				cbxAutoOpen.Checked = false;
			}
		}

		/// <summary>
		/// Opening needs both a selected account and a password that UtilAccount accepts for it.
		/// Either failure shows a localized message from Constants.rsMsgs.
		/// </summary>
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			if (!lbxAccounts.Text.Equals(""))
			{
				if (utAccount.isValidPassword(lbxAccounts.Text, tbxPassword.Text))
				{
					openAcc(lbxAccounts.Text);
				}
				else
				{
					MessageBox.Show(Constants.rsMsgs.getString("Password_incorrect"), Constants.rsMsgs.getString("Information"));
				}
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_acc"), Constants.rsMsgs.getString("Information"));
			}
		}

		/// <summary>
		/// Opens the account's ID over the shared connection and blocks until FormMain closes.
		/// Clearing the password box afterwards means the next open asks for the password again.
		/// </summary>
		private void openAcc(string strAcc)
		{
			frmMain = new FormMain(utDB, utAccount.getAccountID(strAcc));
			
			Text = "";
			
			frmMain.ShowDialog();
			
			Text = "StarFinance";
			
			frmMain.Dispose();
			WindowHelper.setForegroundForm(this);
			tbxPassword.Text = "";
		}
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// DemoControl decides from the current account count whether another account may be
			// added. When it refuses, FormDemo shows the limit message instead.
			if (DemoControl.addAccount(utAccount.countAccounts()))
			{
				FormInternalAddRenameAccount frmInternalAddRenameAccount = new FormInternalAddRenameAccount("Add", "", utAccount);
	
				Text = "";
				
				frmInternalAddRenameAccount.ShowDialog();
			
				Text = "StarFinance";

				frmInternalAddRenameAccount.Dispose();
				frmInternalAddRenameAccount = null;
				WindowHelper.setForegroundForm(this);
				// The list is refilled because the dialog may have added an account through
				// utAccount.
				utAccount.fillAccounts(lbxAccounts);
			}
			else
			{
				FormDemo frmDemo = new FormDemo(Constants.rsMsgs.getString("Demo_acc_limit"));

				Text = "";
				
				frmDemo.ShowDialog();

				Text = "StarFinance";

        WindowHelper.setForegroundForm(this);	
			}
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if (lbxAccounts.Text != "")
			{
				DialogResult dlgResult = MessageBox.Show(Constants.rsMsgs.getString("Question_remove"), Constants.rsMsgs.getString("Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (dlgResult == DialogResult.Yes)
				{
					// removeAccount is given the typed password. A false result is reported as a
					// wrong password, and the list stays as it was.
					if (utAccount.removeAccount(lbxAccounts.Text, tbxPassword.Text))
					{
						tbxPassword.Text = "";
						utAccount.fillAccounts(lbxAccounts);
					}
					else
					{
						MessageBox.Show(Constants.rsMsgs.getString("Password_incorrect"), Constants.rsMsgs.getString("Information"));
					}				
				}
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_acc"), Constants.rsMsgs.getString("Information"));
			}			
		}

		private void btnRename_Click(object sender, System.EventArgs e)
		{
			if (!lbxAccounts.Text.Equals(""))
			{
				FormInternalAddRenameAccount frmInternalAddRenameAccount = new FormInternalAddRenameAccount("Rename", lbxAccounts.Text, utAccount);
			
				Text = "";
				
				frmInternalAddRenameAccount.ShowDialog();

				Text = "StarFinance";

				frmInternalAddRenameAccount.Dispose();
				frmInternalAddRenameAccount = null;
				WindowHelper.setForegroundForm(this);
				utAccount.fillAccounts(lbxAccounts);
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_acc"), Constants.rsMsgs.getString("Information"));
			}	
		}

		/// <summary>
		/// Unlike Rename, this handler does not refill the list, since the account name is
		/// unchanged; the foreground call runs on both branches.
		/// </summary>
		private void btnPassword_Click(object sender, System.EventArgs e)
		{
			if (!lbxAccounts.Text.Equals(""))
			{
				FormInternalAddRenameAccount frmInternalAddRenameAccount = new FormInternalAddRenameAccount("Password", lbxAccounts.Text, utAccount);
			
				Text = "";

				frmInternalAddRenameAccount.ShowDialog();
				
				Text = "StarFinance";

				frmInternalAddRenameAccount.Dispose();
				frmInternalAddRenameAccount = null;
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_acc"), Constants.rsMsgs.getString("Information"));
			}	
			WindowHelper.setForegroundForm(this);
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			FormAbout frmAbout = new FormAbout(utAccount.getAppVersion());

			Text = "";
			
			frmAbout.ShowDialog();
			
			Text = "StarFinance";

			frmAbout.Dispose();

			WindowHelper.setForegroundForm(this);	
		}

		/// <summary>
		/// When the soft input panel is enabled, the list shrinks from 106 to 60 pixels and the
		/// controls below move up, for example Open from 194 to 136 and Add from 224 to 164. The
		/// height test skips this step if the compact layout is already applied. Disabling the
		/// panel restores the positions set in InitializeComponent.
		/// </summary>
		private void iplMain_EnabledChanged(object sender, System.EventArgs e)
		{			
			if (iplMain.Enabled)
			{
				if (lbxAccounts.Height != 60)
				{
					lbxAccounts.Height = 60;					
					cbxAutoOpen.Top = 78;
					cbxAutoOpen.SendToBack();
					lblPassword.Top = 108;
					tbxPassword.Top = 104;
					btnOpen.Top = 136;
					btnPassword.Top = 136;
					btnAdd.Top = 164;
					btnRename.Top = 164;
					btnRemove.Top = 164;
				}
			}
			else
			{
				lbxAccounts.Height = 106;
				lbxAccounts.BringToFront();
				cbxAutoOpen.Top = 136;
				cbxAutoOpen.SendToBack();
				lblPassword.Top = 164;
				tbxPassword.Top = 160;
				btnOpen.Top = 194;
				btnPassword.Top = 194;
				btnAdd.Top = 224;
				btnRename.Top = 224;
				btnRemove.Top = 224;				
			}			
		}

		/// <summary>
		/// Raising the input panel fires EnabledChanged, which switches to the compact layout so
		/// the password box stays visible.
		/// </summary>
		private void tbxPassword_GotFocus(object sender, System.EventArgs e)
		{			
			iplMain.Enabled = true;
		}

		/// <summary>
		/// The account is stored as the auto-open account only if the typed password is valid for
		/// it; a wrong password unchecks the box again. Unchecking clears the setting without
		/// asking for a password.
		/// </summary>
		private void cbxAutoOpen_Click(object sender, System.EventArgs e)
		{
			if (!lbxAccounts.Text.Equals(""))
			{
				if (cbxAutoOpen.Checked)
				{
					if (utAccount.isValidPassword(lbxAccounts.Text, tbxPassword.Text))
					{
						utAccount.setAutoOpenAcc(lbxAccounts.Text);
					}
					else
					{
						MessageBox.Show(Constants.rsMsgs.getString("Password_incorrect"), Constants.rsMsgs.getString("Information"));
						cbxAutoOpen.Checked = false;
					}
				}
				else
				{
					utAccount.disableAutoOpenAcc();
				}
			}
			else
			{
				cbxAutoOpen.Checked = false;
				MessageBox.Show(Constants.rsMsgs.getString("Select_acc"), Constants.rsMsgs.getString("Information"));			
			}	
		}

		private void menuItemBackupRestore_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlgOpen = new OpenFileDialog();
			dlgOpen.FilterIndex = 1;
			dlgOpen.Filter = "StarFinance Backup (*.sbk)|*.sbk";

			if (dlgOpen.ShowDialog() == DialogResult.OK)
			{
				// The backup is opened with the same password as the main database. FormRestore
				// works with both connections, and the backup connection is closed after the
				// dialog.
				DBConnect utDBBK = new DBConnect(dlgOpen.FileName, "", "DB_PASSWORD_PLACEHOLDER");

				FormRestore frmRestore = new FormRestore(utDB, utDBBK);

				Text = "";

				frmRestore.ShowDialog();

				Text = "StarFinance";

				utDBBK.close();

				frmRestore.Dispose();

				WindowHelper.setForegroundForm(this);

				// The list is refilled because a restore may change which accounts exist.
				utAccount.fillAccounts(lbxAccounts);
			}
		}

		private void menuItemBackupCreate_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlgSave = new SaveFileDialog();
			dlgSave.FilterIndex = 1;
			dlgSave.Filter = "StarFinance Backup (*.sbk)|*.sbk";

			if (dlgSave.ShowDialog() == DialogResult.OK)
			{
				// The shared connection is closed so the .sdf file can be copied. It is reopened
				// afterwards whether or not the copy succeeded, and the copy overwrites an
				// existing target file.
				utDB.close();
				bool blnCopied = false;
				try
				{
					File.Copy(WindowHelper.getAppPath() + "SFDB2005.sdf", dlgSave.FileName, true);
					blnCopied = true;
				} 
				catch (Exception e2)
				{               
					// Any failure of the copy is shown instead of the success message below.
					MessageBox.Show(e2.ToString());
				}												
				utDB.open();

				if (blnCopied)
					MessageBox.Show(Constants.rsMsgs.getString("Back_succ"), Constants.rsMsgs.getString("Information"));				
			}
			
			WindowHelper.setForegroundForm(this);	
		}

		private void FormAccount_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{		
			utDB.close();
			// Compaction runs only after the connection is closed; it is given the bare file name
			// rather than the app-path form.
			DBConnect.compactDB("SFDB2005.sdf", "", "DB_PASSWORD_PLACEHOLDER");	
		}

		private void tbxPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Keys that InOnly.isText rejects are marked handled, so they never reach the text
			// box.
			if(!InOnly.isText(e.KeyChar))
				e.Handled = true;
		}


		[DllImport("CoreDll.DLL", SetLastError = true)]
		private static extern int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpszCurrentDir, byte[] si, ProcessInfo pi);
		[DllImport("CoreDll.dll")]
		private static extern int GetLastError();
		[DllImport("CoreDll.dll")]
		private static extern int WaitForSingleObject(IntPtr Handle, int Wait);
		[DllImport("CoreDll.dll")]
		private static extern int CloseHandle(IntPtr Handle);

        /// <summary>
        /// The native call writes the new process's and thread's handles and IDs into these fields
        /// in declaration order.
        /// </summary>
        public class ProcessInfo
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int ProcessId;
            public int ThreadId;
        }

        /// <summary>
        /// Starts a process and blocks until it ends; false when the process could not be started.
        /// </summary>
        public static bool CreateProcess(string ExeName, string CmdLine, ProcessInfo pi)
        {
            // A null pi is replaced locally, so the handles can still be waited on and closed; the
            // caller never sees them.
            if (pi == null) pi = new ProcessInfo();
            //Instructs CreateProcess to use 128 bytes for **si (STARTUPINFO_W pointer)
            byte[] si = new byte[128];
            if (CreateProcess(ExeName, CmdLine, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, si, pi) == 0)
                return false;
            // A timeout of -1 waits with no limit. Both handles are closed only after the process
            // has ended, and the method then returns true.
            WaitForSingleObject(pi.hProcess, -1);
            CloseHandle(pi.hThread);
            CloseHandle(pi.hProcess);
            return true;
        }
	}
}
