/*
 * Shows a small borderless dialog that adds an account, renames one or changes an account's
 * password, depending on the strFunction string given to the constructor. The constructor gives
 * the three text boxes their labels and roles for that mode and attaches the one OK handler that
 * fits it. Each handler validates the input and calls UtilAccount to update the account, then
 * disables the input panel and closes the form. On bad input it shows a message and leaves the
 * form open. The form paints itself from a bitmap, built once after layout, that holds the
 * background color and a black border.
 */
namespace StarFinance
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;
	
	/// <summary>
	/// Formulário que será aberto internamente. Serve para adicionar e renomear as contas. 
	/// O OK sera diferente pra cada situacao desta.
	/// </summary>
	public class FormInternalAddRenameAccount : Form
    {
		#region Variables
		private Button btnOK;
		private Button btnCancel;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbxPassword;
		private System.Windows.Forms.TextBox tbxRetypePassword;
		private System.Windows.Forms.TextBox tbxNewAccount;
		private System.Windows.Forms.Label lblAccount;
		private MainMenu mainMenu;
		private System.Windows.Forms.Label lblRetypePassword;
		private Microsoft.WindowsCE.Forms.InputPanel iplMain;

		/// <summary>
		/// Supplied by the caller; every check and update in the OK handlers goes through it.
		/// </summary>
		private UtilAccount utAccount = null;

		private Bitmap bmpScreen = null;

		/// <summary>
		/// Set only in the rename, password and autopen modes; add mode leaves it empty and never
		/// reads it.
		/// </summary>
		private string strOldAccountName = "";
		#endregion

		#region Java Method: FormInternalAddRenameAccount constructor
		// Not Security Chek: Methods called: InitializeComponents
        public FormInternalAddRenameAccount(string strFunction, String strOldAccountNameAux, UtilAccount utAccountAux)
		{
			this.utAccount = utAccountAux;
			// Required for Windows Form Designer support
			InitializeComponent();
			
			#region add and rename handling 

			// ToLower makes the mode match case-insensitive, so "Rename" selects rename. Any
			// string other than the four cases attaches no Click handler to btnOK.
			string OkButton_Funcionality = strFunction.ToLower();
			switch (OkButton_Funcionality)
			{
				case "add":
				{
					tbxNewAccount.Focus();
					this.btnOK.Click += new System.EventHandler(this.btnAddOK_Click);
					this.lblAccount.Text = Constants.rsMsgs.getString("Account_Name:");
					tbxRetypePassword.PasswordChar = '*';
					break;
				}
				case "rename":
				{
					// In rename mode the boxes change roles: tbxNewAccount shows the old name
					// read-only, tbxPassword takes the current password, and tbxRetypePassword
					// takes the new name. That last box therefore keeps no PasswordChar here.
					strOldAccountName = strOldAccountNameAux;
					this.btnOK.Click += new System.EventHandler(this.btnRenameOK_Click);
					this.lblAccount.Text = Constants.rsMsgs.getString("Old_Account_Name:");
					tbxNewAccount.Text = strOldAccountName;
					tbxNewAccount.Enabled = false;
					tbxPassword.Focus();
					this.lblRetypePassword.Text = Constants.rsMsgs.getString("New_Account_Name:");
					this.tbxRetypePassword.MaxLength = 20;
					break;
				}
				case "password":
				{
					// In password mode tbxNewAccount takes the old password, masked; tbxPassword
					// takes the new one and tbxRetypePassword its repeat.
					strOldAccountName = strOldAccountNameAux;
					this.tbxNewAccount.Focus();
					this.btnOK.Click += new System.EventHandler(this.btnPasswordOK_Click);
					this.lblAccount.Text = Constants.rsMsgs.getString("Old_Password:");
					this.tbxNewAccount.PasswordChar = '*';
					this.lblPassword.Text = Constants.rsMsgs.getString("New_Password:");
					this.lblRetypePassword.Text = Constants.rsMsgs.getString("Re_type_new_password:");
					tbxRetypePassword.PasswordChar = '*';
					break;
				}
				case "autopen":
				{
					strOldAccountName = strOldAccountNameAux;
					this.lblAccount.Text = Constants.rsMsgs.getString("Account_Name:");
					this.tbxNewAccount.Focus();
					this.btnOK.Click += new System.EventHandler(this.btnPasswordOK_Click);
					// This replaces the Account_Name text set just above, so autopen ends up with
					// the same labels, masking and handler as password mode.
					this.lblAccount.Text = Constants.rsMsgs.getString("Old_Password:");
					this.tbxNewAccount.PasswordChar = '*';
					this.lblPassword.Text = Constants.rsMsgs.getString("New_Password:");
					this.lblRetypePassword.Text = Constants.rsMsgs.getString("Re_type_new_password:");
					tbxRetypePassword.PasswordChar = '*';
					break;
				}
			}
			#endregion

			// Runs after the mode setup; the bitmap depends only on Width, Height and BackColor,
			// which the switch leaves unchanged.
			customInitializeComponent();
		}
		#endregion 

		#region Java Method: customInitializeComponent
		/// <summary>
		/// Prepaints the whole form into bmpScreen: the background color plus a one-pixel black
		/// border. The border is drawn to Width-1 and Height-1 so its right and bottom edges fall
		/// inside the bitmap. The method then centers the form on the primary screen and raises it
		/// 35 pixels. For example, on a 240x320 screen a 170x164 form lands at ((240-170)/2,
		/// (320-164)/2-35) = (35, 43).
		/// </summary>
		private void customInitializeComponent()
		{
            this.bmpScreen = new Bitmap(this.Width, this.Height);
            Pen borderpen = new Pen(Color.Black);
            Graphics g = Graphics.FromImage(this.bmpScreen);
            g.Clear(this.BackColor);
			
			g.DrawRectangle( borderpen, 0, 0, this.Width - 1, this.Height - 1);		
			g.Dispose();
			borderpen.Dispose();

			// Centraliza na tela
			Rectangle rectScreen = Screen.PrimaryScreen.Bounds;
			this.Location = new Point(((rectScreen.Width - this.Width)/2), ((rectScreen.Height - this.Height)/2)- 35);
		}
		#endregion

		#region java Method: OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Repaints by copying the cached bitmap; it is never rebuilt, so a later change to the
			// form's size or color would not show in the background.
			e.Graphics.DrawImage(this.bmpScreen, 0, 0);
		}
		#endregion

		#region Java Method: dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The form owns bmpScreen, which is freed only on an explicit Dispose.
			if (disposing && this.bmpScreen != null)
				this.bmpScreen.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbxNewAccount = new System.Windows.Forms.TextBox();
			this.lblAccount = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblRetypePassword = new System.Windows.Forms.Label();
			this.tbxPassword = new System.Windows.Forms.TextBox();
			this.tbxRetypePassword = new System.Windows.Forms.TextBox();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.iplMain = new Microsoft.WindowsCE.Forms.InputPanel();
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOK.Location = new System.Drawing.Point(47, 138);
			this.btnOK.Size = new System.Drawing.Size(40, 20);
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnCancel.Location = new System.Drawing.Point(99, 138);
			this.btnCancel.Size = new System.Drawing.Size(62, 20);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbxNewAccount
			// 
			this.tbxNewAccount.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.tbxNewAccount.Location = new System.Drawing.Point(10, 21);
			this.tbxNewAccount.MaxLength = 20;
			this.tbxNewAccount.Size = new System.Drawing.Size(152, 21);
			this.tbxNewAccount.Text = "";
			this.tbxNewAccount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxNewAccount_KeyPress);
			// 
			// lblAccount
			// 
			this.lblAccount.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblAccount.Location = new System.Drawing.Point(14, 6);
			this.lblAccount.Size = new System.Drawing.Size(146, 20);
			// 
			// lblPassword
			// 
			this.lblPassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblPassword.Location = new System.Drawing.Point(10, 50);
			this.lblPassword.Size = new System.Drawing.Size(150, 20);
			this.lblPassword.Text = "Password:";
			// 
			// lblRetypePassword
			// 
			this.lblRetypePassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblRetypePassword.Location = new System.Drawing.Point(9, 95);
			this.lblRetypePassword.Size = new System.Drawing.Size(148, 20);
			this.lblRetypePassword.Text = "Re-type Password:";
			// 
			// tbxPassword
			// 
			this.tbxPassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.tbxPassword.Location = new System.Drawing.Point(10, 65);
			this.tbxPassword.MaxLength = 20;
			this.tbxPassword.PasswordChar = '*';
			this.tbxPassword.Size = new System.Drawing.Size(152, 21);
			this.tbxPassword.Text = "";
			this.tbxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPassword_KeyPress);
			// 
			// tbxRetypePassword
			// 
			this.tbxRetypePassword.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.tbxRetypePassword.Location = new System.Drawing.Point(10, 110);
			this.tbxRetypePassword.MaxLength = 20;
			this.tbxRetypePassword.Size = new System.Drawing.Size(152, 21);
			this.tbxRetypePassword.Text = "";
			this.tbxRetypePassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxRetypePassword_KeyPress);
			// 
			// iplMain
			// 
			this.iplMain.Enabled = true;
			// 
			// FormInternalAddRenameAccount
			// 
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tbxNewAccount);
			this.Controls.Add(this.lblAccount);
			this.Controls.Add(this.tbxPassword);
			this.Controls.Add(this.tbxRetypePassword);
			this.Controls.Add(this.lblRetypePassword);
			this.Controls.Add(this.lblPassword);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(170, 164);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		}
		#endregion

		#region Java Method: btnCancel_Click: category_Edit_Add_Panel
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// hide IPL
			iplMain.Enabled = false;
			this.Close();
		}
		#endregion

		#region Java Method: btnAddOK_Click
		// registers the new account that comes attached to the editPanelAddAccount
		private void btnAddOK_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: the name is non-empty, the name is not already used, then the
			// two password boxes match. The first failure shows its message and keeps the form
			// open. Two empty password boxes count as matching.
			string strNewAccountName = this.tbxNewAccount.Text;
			// verify if the account name was entered and if the password was typed and re-typed correctly
			if (!strNewAccountName.Equals("")) // Validato: account name can't be empty
			{
				if (!utAccount.isDuplicatedName(strNewAccountName))
				{
					if (this.tbxPassword.Text == this.tbxRetypePassword.Text)
					{
						// insert the new account into the database
						utAccount.addAccount(this.tbxNewAccount.Text, this.tbxPassword.Text, true);
                    
						// hide IPL
						iplMain.Enabled = false;
						this.Close();
					}
                
					else
					{
						MessageBox.Show(Constants.rsMsgs.getString("Passwords_dont_match."), Constants.rsMsgs.getString("Information"));
					}
				}
				else
				{
					MessageBox.Show(Constants.rsMsgs.getString("Add_account_error"), Constants.rsMsgs.getString("Information"));
				}
			}

			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Enter_account_name."), Constants.rsMsgs.getString("Information"));
			}
		}
		#endregion

		#region Java Method: btnRenameOK_Click
		// renames an account that comes attached to the editPanelAccount
		private void btnRenameOK_Click(object sender, System.EventArgs e)
		{
			// In rename mode tbxRetypePassword holds the new name. The name checks run before the
			// password check, so a taken name is reported even when the password is also wrong.
			string strNewAccountName = this.tbxRetypePassword.Text;
			// verify if the account name was entered
			if (!strNewAccountName.Equals("")) // Validato: account name can't be empty
			{
				if (!utAccount.isDuplicatedName(strNewAccountName))
				{
					if (utAccount.isValidPassword(strOldAccountName, this.tbxPassword.Text))
					{
						// sets the new account name attribute values
						utAccount.renameAccount(strOldAccountName, strNewAccountName);
                
						// hide IPL
						iplMain.Enabled = false;
						this.Close();
					}
					else
						MessageBox.Show(Constants.rsMsgs.getString("Password_incorrect"), Constants.rsMsgs.getString("Information"));
				}
				else
				{
					MessageBox.Show(Constants.rsMsgs.getString("Rename_acc_error"), Constants.rsMsgs.getString("Information"));
				}
			}
			else 
			{
				MessageBox.Show(Constants.rsMsgs.getString("Enter_account_name."), Constants.rsMsgs.getString("Information"));
			}
		}
		#endregion

		#region Java Method: menuItemClose_Click
		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			// close the menus
			this.Close();
		}
		#endregion

		#region Java Method: btnPasswordOK_Click
		// checks the old password and saves the new one if it was typed and re-typed correctly
		private void btnPasswordOK_Click(object sender, System.EventArgs e)
		{
			// In this mode tbxNewAccount holds the old password. It must be valid before the new
			// pair is compared, and two empty new-password boxes are accepted as a match.
			if(utAccount.isValidPassword(this.strOldAccountName, this.tbxNewAccount.Text))
			{
				if (this.tbxPassword.Text == tbxRetypePassword.Text)
				{
					utAccount.changePassword(this.strOldAccountName, this.tbxPassword.Text);
                
					// hide IPL
					iplMain.Enabled = false;
					this.Close();
				}
				else
				{
					MessageBox.Show(Constants.rsMsgs.getString("Passwords_dont_match."), Constants.rsMsgs.getString("Information"));
				}
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Password_incorrect"), Constants.rsMsgs.getString("Information"));
			}
		}
		#endregion
		#region Java Method: tbxNewAccount_KeyPress
		private void tbxNewAccount_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled drops any key that InOnly.isText rejects before it reaches the box;
			// all three text boxes share this same filter, passwords included.
			if (!InOnly.isText(e.KeyChar))
				e.Handled = true;
		}
		#endregion

		#region Java Method: tbxPassword_KeyPress
		private void tbxPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!InOnly.isText(e.KeyChar))
				e.Handled = true;
		}
		#endregion

		#region Java Method: tbxRetypePassword_KeyPress
		private void tbxRetypePassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!InOnly.isText(e.KeyChar))
				e.Handled = true;
		}
		#endregion
	}
}
