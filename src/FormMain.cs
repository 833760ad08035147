/*
 * Shows one account's operations in a read-only grid in the order picked in the combo box, with
 * incomes, expenses and balance summed from the rows the grid holds. The UtilMain and UtilCategory
 * built on the shared connection serve every action, and each dialog opened from the buttons or
 * the menu goes through showDialog, which refills the grid and totals once it closes. Adding is
 * first checked against the demo limit on the account's operation count.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace StarFinance
{
	/// <summary>
	/// The screen of one open account: its operations, their totals, and the account's menu.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label lblOrder;
		private System.Windows.Forms.ComboBox cbxOrder;
		private System.Windows.Forms.DataGrid dgOperations;
		private System.Windows.Forms.Label lblIncomes;
		private System.Windows.Forms.Label lblExpenses;
		private System.Windows.Forms.Label lblBalance;
		private System.Windows.Forms.Label lblIncomesValue;
		private System.Windows.Forms.Label lblExpensesValue;
		private System.Windows.Forms.Label lblBalanceValue;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.MainMenu mainMenuMain;
		private System.Windows.Forms.MenuItem menuItemBack;
		private System.Windows.Forms.MenuItem menuItemMenu;
		private System.Windows.Forms.MenuItem menuItemCategories;
		private System.Windows.Forms.MenuItem menuItemFilter;
		private System.Windows.Forms.MenuItem menuItemExport;
		private System.Windows.Forms.MenuItem menuItemSync;

		private Guid gidAccountID;
		private UtilMain utMain;
		private UtilCategory utCategory;

		/// <summary>
		/// Opens the account's screen on the shared connection.
		/// </summary>
		/// <param name="dbConn">Connection of the running database</param>
		/// <param name="gidAccountIDAux">The account shown</param>
		public FormMain(DBConnect dbConn, Guid gidAccountIDAux)
		{
			gidAccountID = gidAccountIDAux;
			// Both helpers must exist before an order is selected below, since that selection runs
			// fillGrid.
			utMain = new UtilMain(dbConn);
			utCategory = new UtilCategory(dbConn, gidAccountID);

			InitializeComponent();

			// Selecting the first order fills the grid and the totals.
			cbxOrder.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblOrder = new System.Windows.Forms.Label();
			this.cbxOrder = new System.Windows.Forms.ComboBox();
			this.dgOperations = new System.Windows.Forms.DataGrid();
			this.lblIncomes = new System.Windows.Forms.Label();
			this.lblExpenses = new System.Windows.Forms.Label();
			this.lblBalance = new System.Windows.Forms.Label();
			this.lblIncomesValue = new System.Windows.Forms.Label();
			this.lblExpensesValue = new System.Windows.Forms.Label();
			this.lblBalanceValue = new System.Windows.Forms.Label();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.mainMenuMain = new System.Windows.Forms.MainMenu();
			this.menuItemBack = new System.Windows.Forms.MenuItem();
			this.menuItemMenu = new System.Windows.Forms.MenuItem();
			this.menuItemCategories = new System.Windows.Forms.MenuItem();
			this.menuItemFilter = new System.Windows.Forms.MenuItem();
			this.menuItemExport = new System.Windows.Forms.MenuItem();
			this.menuItemSync = new System.Windows.Forms.MenuItem();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.pnlMain.Controls.Add(this.lblOrder);
			this.pnlMain.Controls.Add(this.cbxOrder);
			this.pnlMain.Controls.Add(this.dgOperations);
			this.pnlMain.Controls.Add(this.lblIncomes);
			this.pnlMain.Controls.Add(this.lblExpenses);
			this.pnlMain.Controls.Add(this.lblBalance);
			this.pnlMain.Controls.Add(this.lblIncomesValue);
			this.pnlMain.Controls.Add(this.lblExpensesValue);
			this.pnlMain.Controls.Add(this.lblBalanceValue);
			this.pnlMain.Controls.Add(this.btnAdd);
			this.pnlMain.Controls.Add(this.btnEdit);
			this.pnlMain.Controls.Add(this.btnRemove);
			this.pnlMain.Size = new System.Drawing.Size(240, 272);
			// 
			// lblOrder
			// 
			this.lblOrder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblOrder.Location = new System.Drawing.Point(8, 8);
			this.lblOrder.Size = new System.Drawing.Size(72, 16);
			this.lblOrder.Text = "Order by:";
			// 
			// cbxOrder
			// 
			this.cbxOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxOrder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.cbxOrder.Items.Add("Date");
			this.cbxOrder.Items.Add("Value");
			this.cbxOrder.Items.Add("Category");
			this.cbxOrder.Items.Add("Description");
			this.cbxOrder.Location = new System.Drawing.Point(88, 4);
			this.cbxOrder.Size = new System.Drawing.Size(144, 22);
			this.cbxOrder.SelectedIndexChanged += new System.EventHandler(this.cbxOrder_SelectedIndexChanged);
			// 
			// dgOperations
			// 
			this.dgOperations.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.dgOperations.Location = new System.Drawing.Point(8, 32);
			this.dgOperations.ReadOnly = true;
			this.dgOperations.Size = new System.Drawing.Size(224, 136);
			// 
			// lblIncomes
			// 
			this.lblIncomes.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblIncomes.Location = new System.Drawing.Point(8, 174);
			this.lblIncomes.Size = new System.Drawing.Size(80, 16);
			this.lblIncomes.Text = "Incomes:";
			// 
			// lblExpenses
			// 
			this.lblExpenses.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblExpenses.Location = new System.Drawing.Point(8, 190);
			this.lblExpenses.Size = new System.Drawing.Size(80, 16);
			this.lblExpenses.Text = "Expenses:";
			// 
			// lblBalance
			// 
			this.lblBalance.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblBalance.Location = new System.Drawing.Point(8, 206);
			this.lblBalance.Size = new System.Drawing.Size(80, 16);
			this.lblBalance.Text = "Balance:";
			// 
			// lblIncomesValue
			// 
			this.lblIncomesValue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblIncomesValue.Location = new System.Drawing.Point(96, 174);
			this.lblIncomesValue.Size = new System.Drawing.Size(128, 16);
			this.lblIncomesValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblExpensesValue
			// 
			this.lblExpensesValue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblExpensesValue.ForeColor = System.Drawing.Color.Red;
			this.lblExpensesValue.Location = new System.Drawing.Point(96, 190);
			this.lblExpensesValue.Size = new System.Drawing.Size(128, 16);
			this.lblExpensesValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblBalanceValue
			// 
			this.lblBalanceValue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblBalanceValue.Location = new System.Drawing.Point(96, 206);
			this.lblBalanceValue.Size = new System.Drawing.Size(128, 16);
			this.lblBalanceValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnAdd
			// 
			this.btnAdd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnAdd.Location = new System.Drawing.Point(8, 232);
			this.btnAdd.Size = new System.Drawing.Size(64, 20);
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnEdit.Location = new System.Drawing.Point(88, 232);
			this.btnEdit.Size = new System.Drawing.Size(64, 20);
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnRemove.Location = new System.Drawing.Point(168, 232);
			this.btnRemove.Size = new System.Drawing.Size(64, 20);
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// mainMenuMain
			// 
			this.mainMenuMain.MenuItems.Add(this.menuItemBack);
			this.mainMenuMain.MenuItems.Add(this.menuItemMenu);
			// 
			// menuItemBack
			// 
			this.menuItemBack.Text = "Back";
			this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
			// 
			// menuItemMenu
			// 
			this.menuItemMenu.MenuItems.Add(this.menuItemCategories);
			this.menuItemMenu.MenuItems.Add(this.menuItemFilter);
			this.menuItemMenu.MenuItems.Add(this.menuItemExport);
			this.menuItemMenu.MenuItems.Add(this.menuItemSync);
			this.menuItemMenu.Text = "Menu";
			// 
			// menuItemCategories
			// 
			this.menuItemCategories.Text = "Categories...";
			this.menuItemCategories.Click += new System.EventHandler(this.menuItemCategories_Click);
			// 
			// menuItemFilter
			// 
			this.menuItemFilter.Text = "Date filter...";
			this.menuItemFilter.Click += new System.EventHandler(this.menuItemFilter_Click);
			// 
			// menuItemExport
			// 
			this.menuItemExport.Text = "Export...";
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemSync
			// 
			this.menuItemSync.Text = "Synchronize...";
			this.menuItemSync.Click += new System.EventHandler(this.menuItemSync_Click);
			// 
			// FormMain
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pnlMain);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenuMain;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
		}
		#endregion

		/// <summary>
		/// Refills the grid in the chosen order, with the account's date filters applied, and
		/// the totals of what the grid shows.
		/// </summary>
		private void fillGrid()
		{
			// The combo's text, one of Date, Value, Category or Description, names the order
			// handed to fillDataGrid.
			utMain.fillDataGrid(gidAccountID, dgOperations, cbxOrder.Text);

			// Totals are taken from the same table the grid was just given, so they cover the rows
			// it now shows.
			Hashtable htTotals = UtilMain.getTotalValues((DataTable)dgOperations.DataSource);
			decimal decIncomes = (decimal)htTotals[UtilMain.INCOME];
			decimal decExpenses = (decimal)htTotals[UtilMain.EXPENSE];

			lblIncomesValue.Text = UtilI18N.formatValueToCurLocation(decIncomes);
			lblExpensesValue.Text = UtilI18N.formatValueToCurLocation(decExpenses);
			// The balance is the plain sum of the two totals as getTotalValues returns them.
			lblBalanceValue.Text = UtilI18N.formatValueToCurLocation(decIncomes + decExpenses);
		}

		/// <summary>
		/// The row of the selected operation, or null when the grid has none selected.
		/// </summary>
		private DataRow getSelectedOperation()
		{
			DataTable dtOperations = (DataTable)dgOperations.DataSource;
			// The row count is checked first so an empty table is never indexed; CurrentRowIndex
			// is -1 when no row is current.
			if (dtOperations.Rows.Count == 0 || dgOperations.CurrentRowIndex < 0)
				return null;
			// The grid shows the table's default view, whose order can differ from the table's.
			return dtOperations.DefaultView[dgOperations.CurrentRowIndex].Row;
		}

		/// <summary>
		/// Shows a dialog of this screen, as FormAccount does, and refills the grid after it.
		/// </summary>
		private void showDialog(Form frmDialog)
		{
			Text = "";

			// ShowDialog blocks until the dialog closes, so the grid below is refilled only after
			// any change it made.
			frmDialog.ShowDialog();

			Text = "StarFinance";

			frmDialog.Dispose();
			WindowHelper.setForegroundForm(this);
			fillGrid();
		}

		private void cbxOrder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			fillGrid();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// DemoControl.addOp decides from the current operation count; when it refuses, the
			// demo dialog goes through showDialog too.
			if (DemoControl.addOp(utMain.countOperations(gidAccountID)))
				showDialog(new FormInternalAddEditOperation(gidAccountID, null, utMain, utCategory));
			else
				showDialog(new FormDemo(Constants.rsMsgs.getString("Demo_op_limit")));
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			DataRow drOperation = getSelectedOperation();
			if (drOperation != null)
				showDialog(new FormInternalAddEditOperation(gidAccountID, drOperation, utMain, utCategory));
			else
				MessageBox.Show(Constants.rsMsgs.getString("Select_op"), Constants.rsMsgs.getString("Information"));
		}

		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			DataRow drOperation = getSelectedOperation();
			if (drOperation != null)
			{
				// Yes is the default button; only a Yes removes the operation, found by its ID,
				// and refills the grid.
				DialogResult dlgResult = MessageBox.Show(Constants.rsMsgs.getString("Question_remove_op"), Constants.rsMsgs.getString("Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (dlgResult == DialogResult.Yes)
				{
					utMain.removeData((Guid)drOperation[UtilMain.OPERATION_ID]);
					fillGrid();
				}
			}
			else
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_op"), Constants.rsMsgs.getString("Information"));
			}
		}

		private void menuItemCategories_Click(object sender, System.EventArgs e)
		{
			showDialog(new FormCategory(utCategory));
		}

		private void menuItemFilter_Click(object sender, System.EventArgs e)
		{
			// The filter screen gets the filter manager of this UtilMain, so its change is applied
			// when the grid is refilled after it.
			showDialog(new FormFilter(utMain.getFilterManager(), gidAccountID));
		}

		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			// The export gets the account's name and the grid as it is filled now.
			showDialog(new FormExport(utMain.getAccountName(gidAccountID), dgOperations));
		}

		private void menuItemSync_Click(object sender, System.EventArgs e)
		{
			// The database file FormAccount opens.
			showDialog(new FormSync("SFDB2005.sdf"));
		}

		private void menuItemBack_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
