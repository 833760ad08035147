/*
 * Collects the publisher, publication, subscription and internet settings in text boxes. When
 * Synchronize is clicked, it passes them, together with the database name given to the
 * constructor, to the syncDB method of a new DBConnect. The constructor only stores that name, and
 * nothing is read from the boxes until the button is clicked. The Back menu item closes the form
 * without synchronizing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data.SqlServerCe;

namespace StarFinance
{
    /// <summary>
    /// Form to manage the synchronization process.
    /// </summary>
    public class FormSync : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenuMain;
        private System.Windows.Forms.Label lblPublisher;
        /// <summary>
        /// No text box is validated. Each Text goes straight to syncDB, so a blank box arrives as
        /// an empty string.
        /// </summary>
        private System.Windows.Forms.TextBox tbxPublisher;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.TextBox tbxPublisherID;
        private System.Windows.Forms.TextBox tbxPublisherPass;
        private System.Windows.Forms.Label lblPublicationName;
        private System.Windows.Forms.Label lblDatabaseName;
        private System.Windows.Forms.TextBox tbxPublicationName;
        private System.Windows.Forms.TextBox tbxDatabaseName;
        private System.Windows.Forms.Label lblSubName;
        private System.Windows.Forms.Label lblInternetURL;
        private System.Windows.Forms.TextBox tbxSubName;
        private System.Windows.Forms.TextBox tbxURL;
        private System.Windows.Forms.Label lblInternetID;
        private System.Windows.Forms.Label lblInternetPass;
        private System.Windows.Forms.TextBox tbxInternetID;
        private System.Windows.Forms.TextBox tbxInternetPass;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.MenuItem menuItemBack;

        /// <summary>
        /// Database file name from the constructor. btnSync_Click prefixes it with a backslash, so
        /// for data.sdf syncDB receives \data.sdf.
        /// </summary>
        private string strDatabase;

        /// <summary>
        /// Constructor that sets the name of the database that's being used.
        /// </summary>
        /// <param name="dbName">Name of the database that's being used.</param>
        public FormSync(string dbName)
        {
            // The name is stored before InitializeComponent and is never shown in any control on
            // the form.
            strDatabase = dbName;

            InitializeComponent();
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
            this.mainMenuMain = new System.Windows.Forms.MainMenu();
            this.menuItemBack = new System.Windows.Forms.MenuItem();
            this.lblPublisher = new System.Windows.Forms.Label();
            this.tbxPublisher = new System.Windows.Forms.TextBox();
            this.lblID = new System.Windows.Forms.Label();
            this.lblPass = new System.Windows.Forms.Label();
            this.tbxPublisherID = new System.Windows.Forms.TextBox();
            this.tbxPublisherPass = new System.Windows.Forms.TextBox();
            this.lblPublicationName = new System.Windows.Forms.Label();
            this.lblDatabaseName = new System.Windows.Forms.Label();
            this.tbxPublicationName = new System.Windows.Forms.TextBox();
            this.tbxDatabaseName = new System.Windows.Forms.TextBox();
            this.lblSubName = new System.Windows.Forms.Label();
            this.lblInternetURL = new System.Windows.Forms.Label();
            this.tbxSubName = new System.Windows.Forms.TextBox();
            this.tbxURL = new System.Windows.Forms.TextBox();
            this.lblInternetID = new System.Windows.Forms.Label();
            this.lblInternetPass = new System.Windows.Forms.Label();
            this.tbxInternetID = new System.Windows.Forms.TextBox();
            this.tbxInternetPass = new System.Windows.Forms.TextBox();
            this.btnSync = new System.Windows.Forms.Button();
            // 
            // mainMenuMain
            // 
            this.mainMenuMain.MenuItems.Add(this.menuItemBack);
            // 
            // menuItemBack
            // 
            this.menuItemBack.Text = "Back";
            this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
            // 
            // lblPublisher
            // 
            this.lblPublisher.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblPublisher.Location = new System.Drawing.Point(24, 12);
            this.lblPublisher.Size = new System.Drawing.Size(56, 16);
            this.lblPublisher.Text = "Publisher:";
            // 
            // tbxPublisher
            // 
            this.tbxPublisher.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxPublisher.Location = new System.Drawing.Point(80, 8);
			this.tbxPublisher.Size = new System.Drawing.Size(88, 21);
			this.tbxPublisher.Text = "";
            // 
            // lblID
            // 
            this.lblID.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblID.Location = new System.Drawing.Point(8, 44);
            this.lblID.Size = new System.Drawing.Size(24, 20);
            this.lblID.Text = "ID:";
            // 
            // lblPass
            // 
            this.lblPass.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblPass.Location = new System.Drawing.Point(120, 44);
            this.lblPass.Size = new System.Drawing.Size(40, 20);
            this.lblPass.Text = "Pass:";
            // 
            // tbxPublisherID
            // 
            this.tbxPublisherID.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxPublisherID.Location = new System.Drawing.Point(32, 40);
            this.tbxPublisherID.MaxLength = 50;
            this.tbxPublisherID.Size = new System.Drawing.Size(80, 21);
			this.tbxPublisherID.Text = "";
            // 
            // tbxPublisherPass
            // 
            this.tbxPublisherPass.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxPublisherPass.Location = new System.Drawing.Point(152, 40);
            this.tbxPublisherPass.MaxLength = 50;
            this.tbxPublisherPass.PasswordChar = '*';
            this.tbxPublisherPass.Size = new System.Drawing.Size(80, 21);
			this.tbxPublisherPass.Text = "";
            // 
            // lblPublicationName
            // 
            this.lblPublicationName.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblPublicationName.Location = new System.Drawing.Point(8, 72);
            this.lblPublicationName.Size = new System.Drawing.Size(120, 16);
            this.lblPublicationName.Text = "Publication Name:";
            // 
            // lblDatabaseName
            // 
            this.lblDatabaseName.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblDatabaseName.Location = new System.Drawing.Point(128, 72);
            this.lblDatabaseName.Size = new System.Drawing.Size(96, 16);
            this.lblDatabaseName.Text = "Database name:";
            // 
            // tbxPublicationName
            // 
            this.tbxPublicationName.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxPublicationName.Location = new System.Drawing.Point(8, 88);
            this.tbxPublicationName.MaxLength = 50;
            this.tbxPublicationName.Size = new System.Drawing.Size(104, 21);
			this.tbxPublicationName.Text = "";
            // 
            // tbxDatabaseName
            // 
            this.tbxDatabaseName.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxDatabaseName.Location = new System.Drawing.Point(128, 88);
            this.tbxDatabaseName.MaxLength = 50;
            this.tbxDatabaseName.Size = new System.Drawing.Size(104, 21);
			this.tbxDatabaseName.Text = "";
            // 
            // lblSubName
            // 
            this.lblSubName.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblSubName.Location = new System.Drawing.Point(8, 120);
            this.lblSubName.Size = new System.Drawing.Size(136, 16);
            this.lblSubName.Text = "Subscription Name:";
            // 
            // lblInternetURL
            // 
            this.lblInternetURL.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblInternetURL.Location = new System.Drawing.Point(128, 120);
            this.lblInternetURL.Size = new System.Drawing.Size(96, 16);
            this.lblInternetURL.Text = "Internet URL:";
            // 
            // tbxSubName
            // 
            this.tbxSubName.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxSubName.Location = new System.Drawing.Point(8, 136);
            this.tbxSubName.MaxLength = 50;
            this.tbxSubName.Size = new System.Drawing.Size(104, 21);
			this.tbxSubName.Text = "";
            // 
            // tbxURL
            // 
            this.tbxURL.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxURL.Location = new System.Drawing.Point(128, 136);
            this.tbxURL.MaxLength = 100;
            this.tbxURL.Size = new System.Drawing.Size(104, 21);
			this.tbxURL.Text = "";
            // 
            // lblInternetID
            // 
            this.lblInternetID.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblInternetID.Location = new System.Drawing.Point(8, 168);
            this.lblInternetID.Size = new System.Drawing.Size(96, 16);
            this.lblInternetID.Text = "Internet ID:";
            // 
            // lblInternetPass
            // 
            this.lblInternetPass.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Bold);
            this.lblInternetPass.Location = new System.Drawing.Point(128, 168);
            this.lblInternetPass.Size = new System.Drawing.Size(96, 16);
            this.lblInternetPass.Text = "Internet Pass:";
            // 
            // tbxInternetID
            // 
            this.tbxInternetID.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxInternetID.Location = new System.Drawing.Point(8, 184);
            this.tbxInternetID.MaxLength = 50;
            this.tbxInternetID.Size = new System.Drawing.Size(104, 21);
			this.tbxInternetID.Text = "";
            // 
            // tbxInternetPass
            // 
            this.tbxInternetPass.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
			this.tbxInternetPass.Location = new System.Drawing.Point(128, 184);
            this.tbxInternetPass.MaxLength = 50;
            this.tbxInternetPass.PasswordChar = '*';
            this.tbxInternetPass.Size = new System.Drawing.Size(104, 21);
			this.tbxInternetPass.Text = "";
            // 
            // btnSync
            // 
            this.btnSync.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
            this.btnSync.Location = new System.Drawing.Point(72, 224);
            this.btnSync.Size = new System.Drawing.Size(88, 20);
            this.btnSync.Text = "Synchronize";
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // FormSync
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.Controls.Add(this.btnSync);
            this.Controls.Add(this.tbxInternetPass);
            this.Controls.Add(this.tbxInternetID);
            this.Controls.Add(this.lblInternetPass);
            this.Controls.Add(this.lblInternetID);
            this.Controls.Add(this.tbxURL);
            this.Controls.Add(this.tbxSubName);
            this.Controls.Add(this.lblInternetURL);
            this.Controls.Add(this.lblSubName);
            this.Controls.Add(this.tbxDatabaseName);
            this.Controls.Add(this.tbxPublicationName);
            this.Controls.Add(this.lblDatabaseName);
            this.Controls.Add(this.lblPublicationName);
            this.Controls.Add(this.tbxPublisherPass);
            this.Controls.Add(this.tbxPublisherID);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.tbxPublisher);
            this.Controls.Add(this.lblPublisher);
            this.Font = new System.Drawing.Font("Verdana", ((System.Single)(8.25F)), System.Drawing.FontStyle.Regular);
            this.Menu = this.mainMenuMain;
            this.MinimizeBox = false;
            this.Text = "StarFinance";
        }
        #endregion

        /// <summary>
        /// Closes this form.
        /// </summary>
        private void menuItemBack_Click(object sender, System.EventArgs e)
        {
            // Closing discards everything typed, since the values only leave the form through
            // btnSync_Click.
            this.Close();
        }

        /// <summary>
        /// Synchronizes the DB using the data entered in the form's textboxes.
        /// </summary>
        private void btnSync_Click(object sender, System.EventArgs e)
        {
            // Create our DB object
            DBConnect db = new DBConnect();

            // Call our synchronize method with the information from the form and Global data
            db.syncDB(tbxURL.Text, tbxInternetID.Text, tbxInternetPass.Text, tbxPublisher.Text, tbxDatabaseName.Text,
                tbxPublisherID.Text, tbxPublisherPass.Text, tbxPublicationName.Text, tbxSubName.Text,
                @"\" + strDatabase, "simples");
        }
    }
}
