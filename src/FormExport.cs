/*
 * Lets the user write the rows of a grid that the caller passes in to an HTML, Excel XML or CSV
 * file. The Export button reads the format combo box and the two check boxes. It turns them into a
 * format constant and an operation code, then passes both to export. export asks for a file name,
 * collects the grid rows and column totals, and calls the matching UtilExport writer. Every export
 * run uses the grid and account name fixed at construction, and the Back menu item only closes the
 * form.
 */
namespace StarFinance
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	/// <summary>
	/// Summary description for FormExport.
	/// </summary>
	public class FormExport : Form
	{
		#region Constants
		// Formats the data can be exported to
		public const int FORMAT_HTML = 0;
		/// <summary>
		/// These values follow the order of the combo box items (HTML, EXCEL XML, CSV).
		/// btnExport_Click maps the item text, not its index, to these constants, so renaming an
		/// item also means editing that switch.
		/// </summary>
		public const int FORMAT_XML  = 1;
		public const int FORMAT_CSV  = 2;
		#endregion
		#region Variables
		// Labels
		private Label lblExport;
		private Label lblExpFormat;
		private ComboBox cbxFormat;
		// Buttons
		private Button btnExport;
		// Check Boxes
		private CheckBox cbxIncome;
		private MainMenu mainMenuCategory;
		private MenuItem menuItemClose;
		private DataGrid dgInfo;
		private CheckBox cbxExpense;
		private UtilMain utMain = null;
		private string strAccount = null;
		private Label lblComp;
		private Label lblWeb;
		#endregion

		public FormExport(string strAccountName, DataGrid data)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Preselecting index 0 makes HTML the default format when the form opens.
			this.cbxFormat.SelectedIndex = 0;
			this.strAccount = strAccountName;
			// The grid reference is stored as given. export reads its rows and DataSource only
			// when the button is pressed, so the file reflects the grid's contents at that moment.
			this.dgInfo = data;
			this.utMain = new UtilMain(null);
		}

		#region Java Method: dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.cbxExpense = new System.Windows.Forms.CheckBox();
			this.cbxIncome = new System.Windows.Forms.CheckBox();
			this.lblExport = new System.Windows.Forms.Label();
			this.lblExpFormat = new System.Windows.Forms.Label();
			this.cbxFormat = new System.Windows.Forms.ComboBox();
			this.btnExport = new System.Windows.Forms.Button();
			this.mainMenuCategory = new System.Windows.Forms.MainMenu();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.lblComp = new System.Windows.Forms.Label();
			this.lblWeb = new System.Windows.Forms.Label();
			// 
			// cbxExpense
			// 
			this.cbxExpense.Checked = true;
			this.cbxExpense.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxExpense.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.cbxExpense.Location = new System.Drawing.Point(15, 72);
			this.cbxExpense.Text = "Expenses";
			// 
			// cbxIncome
			// 
			this.cbxIncome.Checked = true;
			this.cbxIncome.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxIncome.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.cbxIncome.Location = new System.Drawing.Point(15, 48);
			this.cbxIncome.Text = "Incomes";
			// 
			// lblExport
			// 
			this.lblExport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblExport.Location = new System.Drawing.Point(15, 24);
			this.lblExport.Text = "Export:";
			// 
			// lblExpFormat
			// 
			this.lblExpFormat.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblExpFormat.Location = new System.Drawing.Point(119, 24);
			this.lblExpFormat.Text = "Format:";
			// 
			// cbxFormat
			// 
			this.cbxFormat.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.cbxFormat.Items.Add("HTML");
			this.cbxFormat.Items.Add("EXCEL XML");
			this.cbxFormat.Items.Add("CSV");
			this.cbxFormat.Location = new System.Drawing.Point(119, 48);
			// 
			// btnExport
			// 
			this.btnExport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnExport.Location = new System.Drawing.Point(81, 112);
			this.btnExport.Text = "Export";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// mainMenuCategory
			// 
			this.mainMenuCategory.MenuItems.Add(this.menuItemClose);
			// 
			// menuItemClose
			// 
			this.menuItemClose.Text = "Back";
			this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
			// 
			// lblComp
			// 
			this.lblComp.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblComp.Location = new System.Drawing.Point(46, 192);
			this.lblComp.Size = new System.Drawing.Size(136, 20);
			this.lblComp.Text = "Powered by Melmelia©";
			this.lblComp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblWeb
			// 
			this.lblWeb.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblWeb.Location = new System.Drawing.Point(38, 208);
			this.lblWeb.Size = new System.Drawing.Size(159, 20);
			this.lblWeb.Text = "http://www.melmelia.example";
			this.lblWeb.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FormExport
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(234, 270);
			this.Controls.Add(this.lblWeb);
			this.Controls.Add(this.lblComp);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.cbxFormat);
			this.Controls.Add(this.lblExpFormat);
			this.Controls.Add(this.lblExport);
			this.Controls.Add(this.cbxIncome);
			this.Controls.Add(this.cbxExpense);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenuCategory;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
		}
		#endregion

		#region Java Method: menuItemClose_Click
		private void menuItemClose_Click(object sender, System.EventArgs e)
		{
			// close the menus
			this.Close();
		}
		#endregion

		#region Java Method: export
		/// <summary>
		/// intOp comes from testSelectedOperations: UtilExport.COMPLETE, INCOMES or EXPENSES; -1 is
		/// filtered out by the caller and never reaches here.
		/// </summary>
		private void export(int intFormat, int intOp)
		{
			// get the file name of the export file
			SaveFileDialog saveDlg = new SaveFileDialog();
			saveDlg.FilterIndex = 1;

			// filtro
			switch(intFormat)
			{
				case FormExport.FORMAT_HTML:
					saveDlg.Filter = "HTML Document (*.html)|*.html";
					break;
				case FormExport.FORMAT_XML:
					saveDlg.Filter = "XML Document (*.xml)|*.xml";
					break;
				case FormExport.FORMAT_CSV:
					saveDlg.Filter = "CSV Document (*.csv)|*.csv";
					break;
			}
		
			// If the user cancels the dialog, nothing is written and no message is shown.
			DialogResult dlgResult = saveDlg.ShowDialog();
			if ( dlgResult == DialogResult.OK )
			{
				// do the export in to the filename
				UtilExport expObj = new UtilExport();

				// gets the ArrayList of the grid
				ArrayList alData = utMain.getDataFromGrid(dgInfo);
				
				// gets the totals from the column
				DataTable dtTable = (DataTable)dgInfo.DataSource;
				// The cast above requires the grid's DataSource to be a DataTable. Any other
				// source throws InvalidCastException before a file is written.
				Hashtable htTotals = UtilMain.getTotalValues(dtTable);

				// Create the export file
				switch(intFormat)
				{
					case FormExport.FORMAT_HTML:
						{
							expObj.writeHTML(intOp, saveDlg.FileName, strAccount, alData, htTotals);
						}
						break;
					case FormExport.FORMAT_XML:
						{
							expObj.writeXML(intOp, saveDlg.FileName, strAccount, alData, htTotals);
						}
						break;
					case FormExport.FORMAT_CSV:
						{
							expObj.writeCSV(intOp, saveDlg.FileName, strAccount, alData, htTotals);
						}
						break;
				}

				// Shown once the writer call returns; a writer that throws never reaches this
				// message.
				MessageBox.Show(Constants.rsMsgs.getString("Operations_succ_export"), Constants.rsMsgs.getString("Information"));
			}
		}
		#endregion

		#region Java Method: testSelectedOperations
		// retorna se foi selecionada algum operação para exportação
		private int testSelectedOperations()
		{
			// The both-checked case must be tested first, otherwise it would fall into the
			// expenses-only branch and return EXPENSES.
			if ( cbxIncome.Checked && cbxExpense.Checked )
				return UtilExport.COMPLETE;
			else if ( cbxExpense.Checked ) 
				return UtilExport.EXPENSES;
			else if ( cbxIncome.Checked ) 
				return UtilExport.INCOMES;
			
			// Nenhum operacao foi selecionada
			return -1;
		}
		#endregion

		#region Java Method: btnExport_Click
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			// The displayed text, not the index, picks the format. It must equal one of the three
			// item strings exactly, and any other non-empty text falls through the switch and does
			// nothing.
			string strFormat = cbxFormat.Text;
		
			if (strFormat.Equals(""))
				MessageBox.Show(Constants.rsMsgs.getString("Select_format_export"), Constants.rsMsgs.getString("Information"));
			else
			{
				int intOp = testSelectedOperations();
				// -1 means neither check box is ticked, so export is never called with it.
				if ( intOp != -1 )
				{
					switch(strFormat)
					{
						case "HTML":
						{
							export(FormExport.FORMAT_HTML, intOp);
							break;
						}
						case "EXCEL XML":
						{
							export(FormExport.FORMAT_XML, intOp);
							break;
						}
						case "CSV":
						{
							export(FormExport.FORMAT_CSV, intOp);
							break;
						}
					}
				} 
				else
					MessageBox.Show(Constants.rsMsgs.getString("Select_export_option"), Constants.rsMsgs.getString("Information"));
			}
		}
		#endregion
	}
}
