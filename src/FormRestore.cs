/*
 * Lists the accounts stored in a second database and lets the user bring one into the database in
 * use. The user picks an account and enters its password, and the code then calls changeAccountDB.
 * The constructor wraps each DBConnect in its own UtilAccount. utAccRestore fills the list and
 * checks the password; utAccRun checks the name and performs the change. The soft input panel
 * opens when the password box gets focus, and the layout shifts up while it is enabled. The panel
 * is disabled and disposed when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StarFinance
{
    /// <summary>
    /// Form to manage the restore to DB process.
    /// </summary>
    public class FormRestore : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox lbxAccounts;
        private System.Windows.Forms.Label lblAccounts;
        private System.Windows.Forms.TextBox tbxPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Button btnRestore;
        private Microsoft.WindowsCE.Forms.InputPanel iplMain;
        private System.Windows.Forms.MainMenu mainMenuRestore;
        private System.Windows.Forms.MenuItem menuItemBack;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblTipMsg;

        private DBConnect utDBRun;

        private DBConnect utDBRestore;

        /// <summary>
        /// Helper over the running database, used for the duplicate-name check and for
        /// changeAccountDB.
        /// </summary>
        UtilAccount utAccRun;

        /// <summary>
        /// Helper over the restore database, which supplies the list contents and checks the
        /// password.
        /// </summary>
        UtilAccount utAccRestore;

        /// <summary>
        /// Constructor that sets the two DBConnects so we can access the
        /// underlying database and shows the available accounts to restore.
        /// </summary>
        /// <param name="dbRun">DBConnect to the DB that's being used.</param>
        /// <param name="dbRestore">DBConnect to the DB that it's going to be restored.</param>
        public FormRestore(DBConnect dbRun, DBConnect dbRestore)
        {
            utDBRun = dbRun;

            utDBRestore = dbRestore;

            utAccRun = new UtilAccount(utDBRun);

            utAccRestore = new UtilAccount(utDBRestore);

            InitializeComponent();

            // Must run after InitializeComponent, because lbxAccounts is only created there.
            utAccRestore.fillAccounts(lbxAccounts);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblTipMsg = new System.Windows.Forms.Label();
            this.lbxAccounts = new System.Windows.Forms.ListBox();
            this.lblAccounts = new System.Windows.Forms.Label();
            this.tbxPassword = new System.Windows.Forms.TextBox();
            this.btnRestore = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.iplMain = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenuRestore = new System.Windows.Forms.MainMenu();
            this.menuItemBack = new System.Windows.Forms.MenuItem();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.pnlMain.Controls.Add(this.lblTipMsg);
            this.pnlMain.Controls.Add(this.lbxAccounts);
            this.pnlMain.Controls.Add(this.lblAccounts);
            this.pnlMain.Controls.Add(this.tbxPassword);
            this.pnlMain.Controls.Add(this.btnRestore);
            this.pnlMain.Controls.Add(this.lblPassword);
            this.pnlMain.Controls.Add(this.lblTip);
            this.pnlMain.Size = new System.Drawing.Size(240, 272);
            // 
            // lblTipMsg
            // 
            this.lblTipMsg.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
            this.lblTipMsg.Location = new System.Drawing.Point(48, 216);
            this.lblTipMsg.Size = new System.Drawing.Size(184, 40);
            this.lblTipMsg.Text = "Select an account, enter its password and click on \"Restore\" to restore.";
            this.lblTipMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbxAccounts
            // 
            this.lbxAccounts.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
            this.lbxAccounts.Location = new System.Drawing.Point(16, 22);
            this.lbxAccounts.Size = new System.Drawing.Size(208, 132);
            // 
            // lblAccounts
            // 
            this.lblAccounts.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblAccounts.Location = new System.Drawing.Point(16, 8);
            this.lblAccounts.Size = new System.Drawing.Size(208, 16);
            this.lblAccounts.Text = "Accounts that can be restored:";
            // 
            // tbxPassword
            // 
            this.tbxPassword.Location = new System.Drawing.Point(80, 160);
            this.tbxPassword.MaxLength = 20;
            this.tbxPassword.PasswordChar = '*';
            this.tbxPassword.Size = new System.Drawing.Size(144, 21);
            this.tbxPassword.Text = "";
            this.tbxPassword.WordWrap = false;
            this.tbxPassword.GotFocus += new System.EventHandler(this.tbxPassword_GotFocus);
            this.tbxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxPassword_KeyPress);
            // 
            // btnRestore
            // 
            this.btnRestore.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
            this.btnRestore.Location = new System.Drawing.Point(80, 188);
            this.btnRestore.Text = "Restore";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblPassword.Location = new System.Drawing.Point(16, 162);
            this.lblPassword.Size = new System.Drawing.Size(72, 16);
            this.lblPassword.Text = "Password:";
            // 
            // lblTip
            // 
            this.lblTip.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblTip.Location = new System.Drawing.Point(16, 216);
            this.lblTip.Size = new System.Drawing.Size(32, 20);
            this.lblTip.Text = "Tip:";
            // 
            // iplMain
            // 
            this.iplMain.EnabledChanged += new System.EventHandler(this.iplMain_EnabledChanged);
            // 
            // mainMenuRestore
            // 
            this.mainMenuRestore.MenuItems.Add(this.menuItemBack);
            // 
            // menuItemBack
            // 
            this.menuItemBack.Text = "Back";
            this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
            // 
            // FormRestore
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.Controls.Add(this.pnlMain);
            this.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenuRestore;
            this.MinimizeBox = false;
            this.Text = "StarFinance";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormRestore_Closing);
        }
        #endregion

        /// <summary>
        /// Restores the selected account to the default database after verifying that 
        /// is selected, the password is correct and there's no other account with the
        /// same name in the default database.
        /// </summary>
        private void btnRestore_Click(object sender, System.EventArgs e)
        {
            // An empty Text means no account is selected, so the restore stops before any database
            // call.
            if (!lbxAccounts.Text.Equals(""))
            {
                // The password is checked against the restore database. A wrong one shows
                // Password_incorrect and leaves the typed text in place.
                if (utAccRestore.isValidPassword(lbxAccounts.Text, tbxPassword.Text))
                {
                    // The name is checked against the running database. If it already exists, the
                    // change is refused and nothing is written.
                    if(utAccRun.isDuplicatedName(lbxAccounts.Text))
                    {
                        MessageBox.Show(Constants.rsMsgs.getString("Restore_error_acc_exists"), Constants.rsMsgs.getString("Information"));
                    }
                    else
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // The restore DBConnect is passed along with the name and password, so the
                        // running-side helper can reach both databases.
                        utAccRun.changeAccountDB(lbxAccounts.Text, tbxPassword.Text, utDBRestore);

                        Cursor.Current = Cursors.Default;

                        MessageBox.Show(Constants.rsMsgs.getString("Restore_ok"), Constants.rsMsgs.getString("Information"));
                    }

                    // The box is cleared after both the duplicate-name path and the success path,
                    // but not after a wrong password.
                    tbxPassword.Text = "";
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
        /// Closes this form.
        /// </summary>
        private void menuItemBack_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
	    
        /// <summary>
        /// If the soft input panel is visible resizes form's component, else restores their sizes.
        /// </summary>
        private void iplMain_EnabledChanged(object sender, System.EventArgs e)
        {
            if(iplMain.Enabled)
            {
                // The height test skips the re-layout when the compact layout is already in place.
                // For example, the list shrinks from 132 to 80 and the password row moves from 160
                // to 106, so the button and tip stay visible above the panel.
                if(lbxAccounts.Height != 80)
                {
                    lbxAccounts.Height = 80;

                    lblPassword.Top = 108;
                    tbxPassword.Top = 106;
                    btnRestore.Top = 136;
                    lblTip.Top = 160;
                    lblTipMsg.Top = 160;
                }
            }
            else
            {
                // Disabling the panel returns the list to its full 132 height and puts the
                // password row back at 160.
                lbxAccounts.Height = 132;

                lblPassword.Top = 162;
                tbxPassword.Top = 160;
                btnRestore.Top = 192;
                lblTip.Top = 224;
                lblTipMsg.Top = 224;
            }
        }

        /// <summary>
        /// If the SIP is not visible, makes it viisble.
        /// </summary>
        private void tbxPassword_GotFocus(object sender, System.EventArgs e)
        {
            // Enabling the panel raises EnabledChanged, which switches the form to the compact
            // layout.
            iplMain.Enabled = true;
        }

        /// <summary>
        /// Dispose the SIP.
        /// </summary>
        private void FormRestore_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Disabling first runs the layout handler once more. The panel is then disposed and
            // the field set to null.
            iplMain.Enabled = false;

            iplMain.Dispose();

            iplMain = null;
        }

        /// <summary>
        /// If the pressed key is not valid, ignores it.
        /// </summary>
        private void tbxPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // isText rejects only character code 39, the single quote. Setting Handled keeps that
            // character out of the box, and every other key, backspace included, passes.
            if(!(InOnly.isText(e.KeyChar)))
                e.Handled = true;
        }
    }
}
