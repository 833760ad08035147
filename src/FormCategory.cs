/*
 * Lists the open account's categories and lets the user add, rename or remove one; every change
 * goes through the shared UtilCategory, and the list box is refilled from it after each change so
 * it shows the stored names. Add and rename open the same internal dialog, told which function to
 * run, while removal is first checked with isRemovable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StarFinance
{
	/// <summary>
	/// Screen to add, rename and remove the categories of the open account.
	/// </summary>
	public class FormCategory : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label lblCategories;
		private System.Windows.Forms.ListBox lbxCategories;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.MainMenu mainMenuCategory;
		private System.Windows.Forms.MenuItem menuItemBack;

		private UtilCategory utCategory;

		/// <param name="utCategoryAux">Categories of the open account</param>
		public FormCategory(UtilCategory utCategoryAux)
		{
			utCategory = utCategoryAux;

			// The list box exists only after InitializeComponent, so the first fill must come
			// after it.
			InitializeComponent();

			utCategory.fillCategory(lbxCategories);
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblCategories = new System.Windows.Forms.Label();
			this.lbxCategories = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnRename = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.mainMenuCategory = new System.Windows.Forms.MainMenu();
			this.menuItemBack = new System.Windows.Forms.MenuItem();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.pnlMain.Controls.Add(this.lblCategories);
			this.pnlMain.Controls.Add(this.lbxCategories);
			this.pnlMain.Controls.Add(this.btnAdd);
			this.pnlMain.Controls.Add(this.btnRename);
			this.pnlMain.Controls.Add(this.btnRemove);
			this.pnlMain.Size = new System.Drawing.Size(240, 272);
			// 
			// lblCategories
			// 
			this.lblCategories.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblCategories.Location = new System.Drawing.Point(16, 8);
			this.lblCategories.Size = new System.Drawing.Size(208, 16);
			this.lblCategories.Text = "Categories:";
			// 
			// lbxCategories
			// 
			this.lbxCategories.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.lbxCategories.Location = new System.Drawing.Point(16, 24);
			this.lbxCategories.Size = new System.Drawing.Size(208, 184);
			// 
			// btnAdd
			// 
			this.btnAdd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnAdd.Location = new System.Drawing.Point(16, 220);
			this.btnAdd.Size = new System.Drawing.Size(56, 20);
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnRename
			// 
			this.btnRename.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnRename.Location = new System.Drawing.Point(80, 220);
			this.btnRename.Size = new System.Drawing.Size(64, 20);
			this.btnRename.Text = "Rename";
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnRemove.Location = new System.Drawing.Point(152, 220);
			this.btnRemove.Size = new System.Drawing.Size(72, 20);
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// mainMenuCategory
			// 
			this.mainMenuCategory.MenuItems.Add(this.menuItemBack);
			// 
			// menuItemBack
			// 
			this.menuItemBack.Text = "Back";
			this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
			// 
			// FormCategory
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pnlMain);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenuCategory;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
		}
		#endregion

		/// <summary>
		/// Opens the add or rename dialog, which refuses an empty or taken name itself, and
		/// refills the list after it.
		/// </summary>
		private void showAddRename(string strFunction, string strOldName)
		{
			FormInternalAddRenameCategory frmInternalAddRenameCategory = new FormInternalAddRenameCategory(strFunction, strOldName, utCategory);

			// The title is blanked while the modal dialog is up and set back once it closes.
			Text = "";

			frmInternalAddRenameCategory.ShowDialog();

			Text = "StarFinance";

			frmInternalAddRenameCategory.Dispose();
			// Brings this screen back to the front before the list is refilled with whatever the
			// dialog stored.
			WindowHelper.setForegroundForm(this);
			utCategory.fillCategory(lbxCategories);
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			showAddRename("Add", "");
		}

		private void btnRename_Click(object sender, System.EventArgs e)
		{
			// The list box's Text is empty when no category is selected, and that is the case
			// refused here.
			if (!lbxCategories.Text.Equals(""))
				showAddRename("Rename", lbxCategories.Text);
			else
				MessageBox.Show(Constants.rsMsgs.getString("Select_category"), Constants.rsMsgs.getString("Information"));
		}

		/// <summary>
		/// A category that operations use is not removed.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			if (lbxCategories.Text.Equals(""))
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_category"), Constants.rsMsgs.getString("Information"));
			}
			else if (utCategory.isRemovable(lbxCategories.Text))
			{
				utCategory.remove(lbxCategories.Text);
				utCategory.fillCategory(lbxCategories);
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Category_in_use"), Constants.rsMsgs.getString("Information"));
			}
		}

		private void menuItemBack_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
