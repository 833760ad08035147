/*
 * Shows a small borderless dialog that adds a category or renames one through UtilCategory, with
 * the mode chosen by the strFunction string. The constructor builds the border bitmap, centers the
 * form, then attaches the add or rename handler to OK and sets the label. Any other mode leaves OK
 * without a handler. Both handlers reject an empty or already used name with a message and keep
 * the form open; on success they disable the input panel and close.
 */
namespace StarFinance
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;


	/// <summary>
	/// Summary description for FormInternalAddRenameCategory.
	/// </summary>
	public class FormInternalAddRenameCategory : Form
	{
		#region Varibles
		private Button btnOK;
		private Button btnCancel;
		private System.Windows.Forms.TextBox tbxNewCategory;
		private System.Windows.Forms.Label labelCategory;
		private MainMenu mainMenu;

		private Microsoft.WindowsCE.Forms.InputPanel iplMain;		

		private Bitmap bmpScreen = null;

		private UtilCategory utCategory = null;
		/// <summary>
		/// Filled only in rename mode; the add handler never reads it.
		/// </summary>
		private string strOldCategoryName = "";
		#endregion

		#region Java Method: FormInternalAddRenameCategory constructor
		// Not Security Chek: Methods called: InitializeComponents
		public FormInternalAddRenameCategory(string strFunction, string strOldCategoryNameAux, UtilCategory utCategoryAux)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			this.utCategory = utCategoryAux;

			// Called before the mode switch. It uses only size and color, which the switch leaves
			// alone, and its Focus call covers both modes.
			customInitializeComponent();

			#region add and rename handling
			// ToLower makes "Add" and "add" equivalent; a null strFunction throws
			// NullReferenceException here.
			string OkButton_Funcionality = strFunction.ToLower();
			switch (OkButton_Funcionality)
			{
				case "add":
				{
					this.btnOK.Click += new System.EventHandler(this.btnAddOK_Click);
					this.labelCategory.Text = Constants.rsMsgs.getString("New_Category:");
					break;
				}
				case "rename":
				{
					// old category name is passed as a parameter
					strOldCategoryName = strOldCategoryNameAux;
					this.btnOK.Click += new System.EventHandler(this.btnRenameOK_Click);
					this.labelCategory.Text = Constants.rsMsgs.getString("New_Name:");
					break;
				}
			}
			#endregion
		}
		#endregion

		#region java Method: customInitializeComponent
		/// <summary>
		/// Builds the bitmap that OnPaint copies: background color plus a black border inside the
		/// edges. It replaces the Location set in InitializeComponent with a centered one raised 35
		/// pixels, then focuses the text box. For example, a 168x120 form on a 240x320 screen lands
		/// at ((240-168)/2, (320-120)/2-35) = (36, 65).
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

			this.tbxNewCategory.Focus();
		}
		#endregion

		#region java Method: OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Copies the cached bitmap; it is built only once, so it will not follow later size or
			// color changes.
			e.Graphics.DrawImage(this.bmpScreen, 0, 0);
		}
		#endregion

		#region Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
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
			this.tbxNewCategory = new System.Windows.Forms.TextBox();
			this.labelCategory = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.iplMain = new Microsoft.WindowsCE.Forms.InputPanel();

			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOK.Location = new System.Drawing.Point(67, 86);
			this.btnOK.Size = new System.Drawing.Size(40, 20);
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnCancel.Location = new System.Drawing.Point(115, 86);
			this.btnCancel.Size = new System.Drawing.Size(45, 20);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbxNewCategory
			// 
			this.tbxNewCategory.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.tbxNewCategory.Location = new System.Drawing.Point(8, 43);
			this.tbxNewCategory.MaxLength = 20;
			this.tbxNewCategory.Size = new System.Drawing.Size(152, 21);
			this.tbxNewCategory.Text = "";
			this.tbxNewCategory.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxNewCategory_KeyPress);
			// 
			// labelCategory
			// 
			this.labelCategory.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelCategory.Location = new System.Drawing.Point(12, 18);
			// 
			// iplMain
			// 
			this.iplMain.Enabled = true;
			// 
			// FormInternalAddRenameCategory
			// 
			this.Controls.Add(this.tbxNewCategory);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.labelCategory);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Location = new System.Drawing.Point(30, 50);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(168, 120);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		}
		#endregion

		#region Java Method: btnAddOK_Click
		// adds a new category to the list
		private void btnAddOK_Click(object sender, System.EventArgs e)
		{
			string strNewCategoryName = this.tbxNewCategory.Text;
			// must type category name
			if (!strNewCategoryName.Equals("")) // Validato: category name can't be empty
			{
				// The empty check runs first, so isDuplicatedName is never asked about an empty
				// name.
				if (!this.utCategory.isDuplicatedName(strNewCategoryName)) 
				{
					// adds the new category
					utCategory.addCategory(this.tbxNewCategory.Text);
                
					// hide IPL
					iplMain.Enabled = false;
                
					// dismiss all panel which are visible in the form
					this.Close();
				}
				else
				{
					MessageBox.Show(Constants.rsMsgs.getString("Add_category_error"), Constants.rsMsgs.getString("Information"));
				}
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Enter_category_name"), Constants.rsMsgs.getString("Information"));
			}
		}
		#endregion

		#region Java Method: btnRenameOK_Click
		private void btnRenameOK_Click(object sender, System.EventArgs e)
		{
			// The new name passes only the empty and duplicate checks; strOldCategoryName goes to
			// renameCategory exactly as the caller supplied it.
			string strNewCategoryName = this.tbxNewCategory.Text;
			// must type category name
			if (!strNewCategoryName.Equals("")) // Validato: category name can't be empty
			{
				// checks for existing category
				if (!utCategory.isDuplicatedName(strNewCategoryName)) 
				{
					// sets the new category name
					utCategory.renameCategory(strOldCategoryName, strNewCategoryName);
                
					// hide IPL
					iplMain.Enabled = false;

					this.Close();
				}
				else
				{
					MessageBox.Show(Constants.rsMsgs.getString("Rename_category_error"), Constants.rsMsgs.getString("Information"));
				}
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Enter_category_name"), Constants.rsMsgs.getString("Information"));
			}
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

		#region Java Method: menuItemClose_Click
		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			// dismiss all panel which are visible in the form
			this.Close();
		}
		#endregion

		#region Java Method: tbxNewCategory_KeyPress
		private void tbxNewCategory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Keys that InOnly.isText rejects are marked handled and never reach the text box.
			if (!InOnly.isText(e.KeyChar))
				e.Handled = true;
		}
		#endregion
	}
}
