/*
 * Collects the date, description, amount, direction and category of one operation and stores it
 * through UtilMain. The operation ID stays Guid.Empty for an add, and btnOK_Click tests it to
 * choose between addData and updateData. The dialog is borderless, painted from a bitmap drawn
 * once, and hides the input panel before it closes.
 */
namespace StarFinance
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.WindowsCE.Forms;

	/// <summary>
	/// Dialog opened from the account's screen to add an operation, or to edit the one it is
	/// given.
	/// </summary>
	public class FormInternalAddEditOperation : Form
	{
		#region Variables
		private Button btnOK;
		private Button btnCancel;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox tbxDescription;
		private System.Windows.Forms.Label lblValue;
		private System.Windows.Forms.TextBox tbxValue;
		private System.Windows.Forms.RadioButton rbIncome;
		private System.Windows.Forms.RadioButton rbExpense;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.ComboBox cbxCategory;
		private MainMenu mainMenu;
		private Microsoft.WindowsCE.Forms.InputPanel iplMain;

		private Bitmap bmpScreen = null;

		private UtilMain utMain = null;
		private Guid gidAccountID;
		// Empty when the dialog adds an operation.
		private Guid gidOperationID = Guid.Empty;
		#endregion

		/// <param name="drOperation">The grid's row of the operation to edit; null to add one.</param>
		public FormInternalAddEditOperation(Guid gidAccountIDAux, DataRow drOperation, UtilMain utMainAux, UtilCategory utCategory)
		{
			// Controls must exist before the category list is filled and an edited row is copied
			// into them.
			InitializeComponent();

			this.utMain = utMainAux;
			this.gidAccountID = gidAccountIDAux;
			utCategory.fillCategory(cbxCategory);

			if (drOperation != null)
			{
				// The grid shows the date as text, so the stored date is read back by its ID.
				gidOperationID = (Guid)drOperation[UtilMain.OPERATION_ID];
				dtpDate.Value = utMain.getOperationDate(gidOperationID);
				tbxDescription.Text = drOperation[UtilMain.DESCRIPTION].ToString();
				decimal decValue = Convert.ToDecimal(drOperation[UtilMain.VALUE]);
				// The box shows the amount without its sign and the radio buttons carry the sign:
				// a row value of -12.50 shows 12.50 with Expense checked, and 0 counts as income.
				tbxValue.Text = Math.Abs(decValue).ToString();
				rbExpense.Checked = decValue < 0;
				rbIncome.Checked = decValue >= 0;
				// A category not in the list gives index -1, leaving none selected, so OK then
				// asks for a category.
				cbxCategory.SelectedIndex = cbxCategory.Items.IndexOf(drOperation[UtilMain.CATEGORY].ToString());
			}

			// Runs last because the bitmap and the centred position use the form's Width and
			// Height set by InitializeComponent; a form 200 wide and 192 high on a 240 by 320
			// screen lands at (240-200)/2 = 20 across and (320-192)/2-35 = 29 down.
			customInitializeComponent();
		}

		/// <summary>
		/// Border bitmap and centring, as the other internal dialogs do.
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

			Rectangle rectScreen = Screen.PrimaryScreen.Bounds;
			this.Location = new Point(((rectScreen.Width - this.Width)/2), ((rectScreen.Height - this.Height)/2)- 35);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(this.bmpScreen, 0, 0);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && this.bmpScreen != null)
				this.bmpScreen.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblDate = new System.Windows.Forms.Label();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.lblDescription = new System.Windows.Forms.Label();
			this.tbxDescription = new System.Windows.Forms.TextBox();
			this.lblValue = new System.Windows.Forms.Label();
			this.tbxValue = new System.Windows.Forms.TextBox();
			this.rbIncome = new System.Windows.Forms.RadioButton();
			this.rbExpense = new System.Windows.Forms.RadioButton();
			this.lblCategory = new System.Windows.Forms.Label();
			this.cbxCategory = new System.Windows.Forms.ComboBox();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.iplMain = new Microsoft.WindowsCE.Forms.InputPanel();
			// 
			// lblDate
			// 
			this.lblDate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblDate.Location = new System.Drawing.Point(8, 10);
			this.lblDate.Size = new System.Drawing.Size(64, 16);
			this.lblDate.Text = "Date:";
			// 
			// dtpDate
			// 
			this.dtpDate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(80, 6);
			this.dtpDate.Size = new System.Drawing.Size(112, 22);
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblDescription.Location = new System.Drawing.Point(8, 34);
			this.lblDescription.Size = new System.Drawing.Size(184, 16);
			this.lblDescription.Text = "Description:";
			// 
			// tbxDescription
			// 
			this.tbxDescription.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.tbxDescription.Location = new System.Drawing.Point(8, 50);
			this.tbxDescription.MaxLength = 50;
			this.tbxDescription.Size = new System.Drawing.Size(184, 21);
			this.tbxDescription.Text = "";
			this.tbxDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxDescription_KeyPress);
			// 
			// lblValue
			// 
			this.lblValue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblValue.Location = new System.Drawing.Point(8, 82);
			this.lblValue.Size = new System.Drawing.Size(64, 16);
			this.lblValue.Text = "Amount:";
			// 
			// tbxValue
			// 
			this.tbxValue.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.tbxValue.Location = new System.Drawing.Point(80, 78);
			this.tbxValue.MaxLength = 15;
			this.tbxValue.Size = new System.Drawing.Size(112, 21);
			this.tbxValue.Text = "";
			this.tbxValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxValue_KeyPress);
			// 
			// rbIncome
			// 
			this.rbIncome.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.rbIncome.Location = new System.Drawing.Point(8, 104);
			this.rbIncome.Size = new System.Drawing.Size(88, 20);
			this.rbIncome.Text = "Income";
			// 
			// rbExpense
			// 
			this.rbExpense.Checked = true;
			this.rbExpense.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.rbExpense.Location = new System.Drawing.Point(104, 104);
			this.rbExpense.Size = new System.Drawing.Size(88, 20);
			this.rbExpense.Text = "Expense";
			// 
			// lblCategory
			// 
			this.lblCategory.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblCategory.Location = new System.Drawing.Point(8, 134);
			this.lblCategory.Size = new System.Drawing.Size(72, 16);
			this.lblCategory.Text = "Category:";
			// 
			// cbxCategory
			// 
			this.cbxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxCategory.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.cbxCategory.Location = new System.Drawing.Point(80, 130);
			this.cbxCategory.Size = new System.Drawing.Size(112, 22);
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOK.Location = new System.Drawing.Point(56, 164);
			this.btnOK.Size = new System.Drawing.Size(40, 20);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnCancel.Location = new System.Drawing.Point(104, 164);
			this.btnCancel.Size = new System.Drawing.Size(56, 20);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// iplMain
			// 
			this.iplMain.Enabled = true;
			// 
			// FormInternalAddEditOperation
			// 
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.tbxDescription);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.tbxValue);
			this.Controls.Add(this.rbIncome);
			this.Controls.Add(this.rbExpense);
			this.Controls.Add(this.lblCategory);
			this.Controls.Add(this.cbxCategory);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
			this.BackColor = System.Drawing.Color.LightSkyBlue;
			this.ClientSize = new System.Drawing.Size(200, 192);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		}
		#endregion

		/// <summary>
		/// Stores the operation; an amount that is empty or not a number, or no category, is
		/// refused with a message and nothing is stored.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			decimal decValue;
			// TryParse refuses an empty box as well as text that is not a number in the current
			// culture, so no exception reaches the user.
			if (!Decimal.TryParse(tbxValue.Text, out decValue))
			{
				MessageBox.Show(Constants.rsMsgs.getString("Enter_value"), Constants.rsMsgs.getString("Information"));
			}
			else if (cbxCategory.Text.Equals(""))
			{
				MessageBox.Show(Constants.rsMsgs.getString("Select_category"), Constants.rsMsgs.getString("Information"));
			}
			else
			{
				DataObject objData = new DataObject();
				objData.AccountID = gidAccountID;
				objData.Category = cbxCategory.Text;
				objData.Date = UtilI18N.getDateYMD(dtpDate.Value);
				objData.Description = tbxDescription.Text;
				objData.TypeOperation = rbExpense.Checked ? DataObject.EXPENSE : DataObject.INCOME;
				// The amount is stored as typed; DataObject.getValue signs it by TypeOperation, so
				// 12.5 with Expense checked counts as -12.5.
				objData.Value = decValue;

				if (gidOperationID == Guid.Empty)
					utMain.addData(objData);
				else
					utMain.updateData(gidOperationID, objData);

				// hide IPL
				iplMain.Enabled = false;
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// hide IPL
			iplMain.Enabled = false;
			this.Close();
		}

		private void tbxDescription_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marking the key handled drops a character that InOnly.isText rejects before it
			// reaches the box.
			if (!InOnly.isText(e.KeyChar))
				e.Handled = true;
		}

		private void tbxValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!InOnly.isNumericOrSeparator(e.KeyChar))
				e.Handled = true;
		}
	}
}
