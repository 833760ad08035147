/*
 * Reads the account's current date filter from UtilFilter to preset the radio buttons and date
 * pickers, then on Apply writes back one of three choices: a starting date, a range, or removal of
 * the date filters. The account ID is kept from construction and passed to each UtilFilter call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StarFinance
{
	/// <summary>
	/// Screen that sets the date filter of the open account: all dates, from a date, or between
	/// two dates.
	/// </summary>
	public class FormFilter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.RadioButton rbAll;
		private System.Windows.Forms.RadioButton rbStarting;
		private System.Windows.Forms.RadioButton rbRange;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.DateTimePicker dtpFrom;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.DateTimePicker dtpTo;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.MainMenu mainMenuFilter;
		private System.Windows.Forms.MenuItem menuItemBack;

		private UtilFilter utFilter;
		private Guid gidAccountID;

		/// <param name="utFilterAux">Filter manager of the running database</param>
		/// <param name="gidAccountIDAux">The open account</param>
		public FormFilter(UtilFilter utFilterAux, Guid gidAccountIDAux)
		{
			utFilter = utFilterAux;
			gidAccountID = gidAccountIDAux;

			InitializeComponent();

			// Shows which of the date filters the account has now.
			rbRange.Checked = utFilter.exists(gidAccountID, UtilFilter.FILTER_DATE_RANGE);
			rbStarting.Checked = utFilter.exists(gidAccountID, UtilFilter.FILTER_DATE_STARTING);
			// All dates is chosen when the account has neither date filter.
			rbAll.Checked = !rbRange.Checked && !rbStarting.Checked;

			// Shows its dates: the stored filter's text holds them as its quoted literals.
			if (!rbAll.Checked)
			{
				// Splitting on the quote puts each quoted literal at an odd index: a text X 'A' Y
				// 'B' gives X, A, Y, B and a trailing part, so index 1 is the from date and, for a
				// range, index 3 is the to date.
				string[] strDates = utFilter.getFilter(gidAccountID, rbRange.Checked ? UtilFilter.FILTER_DATE_RANGE : UtilFilter.FILTER_DATE_STARTING).Split('\'');
				dtpFrom.Value = UtilI18N.getInvariantDate(strDates[1]);
				if (rbRange.Checked)
					dtpTo.Value = UtilI18N.getInvariantDate(strDates[3]);
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblFilter = new System.Windows.Forms.Label();
			this.rbAll = new System.Windows.Forms.RadioButton();
			this.rbStarting = new System.Windows.Forms.RadioButton();
			this.rbRange = new System.Windows.Forms.RadioButton();
			this.lblFrom = new System.Windows.Forms.Label();
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.lblTo = new System.Windows.Forms.Label();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.btnApply = new System.Windows.Forms.Button();
			this.mainMenuFilter = new System.Windows.Forms.MainMenu();
			this.menuItemBack = new System.Windows.Forms.MenuItem();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.pnlMain.Controls.Add(this.lblFilter);
			this.pnlMain.Controls.Add(this.rbAll);
			this.pnlMain.Controls.Add(this.rbStarting);
			this.pnlMain.Controls.Add(this.rbRange);
			this.pnlMain.Controls.Add(this.lblFrom);
			this.pnlMain.Controls.Add(this.dtpFrom);
			this.pnlMain.Controls.Add(this.lblTo);
			this.pnlMain.Controls.Add(this.dtpTo);
			this.pnlMain.Controls.Add(this.btnApply);
			this.pnlMain.Size = new System.Drawing.Size(240, 272);
			// 
			// lblFilter
			// 
			this.lblFilter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblFilter.Location = new System.Drawing.Point(16, 8);
			this.lblFilter.Size = new System.Drawing.Size(208, 16);
			this.lblFilter.Text = "Show operations:";
			// 
			// rbAll
			// 
			this.rbAll.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.rbAll.Location = new System.Drawing.Point(16, 28);
			this.rbAll.Size = new System.Drawing.Size(208, 20);
			this.rbAll.Text = "All dates";
			// 
			// rbStarting
			// 
			this.rbStarting.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.rbStarting.Location = new System.Drawing.Point(16, 52);
			this.rbStarting.Size = new System.Drawing.Size(208, 20);
			this.rbStarting.Text = "From a date";
			// 
			// rbRange
			// 
			this.rbRange.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.rbRange.Location = new System.Drawing.Point(16, 76);
			this.rbRange.Size = new System.Drawing.Size(208, 20);
			this.rbRange.Text = "Between two dates";
			// 
			// lblFrom
			// 
			this.lblFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblFrom.Location = new System.Drawing.Point(16, 112);
			this.lblFrom.Size = new System.Drawing.Size(48, 16);
			this.lblFrom.Text = "From:";
			// 
			// dtpFrom
			// 
			this.dtpFrom.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpFrom.Location = new System.Drawing.Point(72, 108);
			this.dtpFrom.Size = new System.Drawing.Size(152, 22);
			// 
			// lblTo
			// 
			this.lblTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTo.Location = new System.Drawing.Point(16, 140);
			this.lblTo.Size = new System.Drawing.Size(48, 16);
			this.lblTo.Text = "To:";
			// 
			// dtpTo
			// 
			this.dtpTo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpTo.Location = new System.Drawing.Point(72, 136);
			this.dtpTo.Size = new System.Drawing.Size(152, 22);
			// 
			// btnApply
			// 
			this.btnApply.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnApply.Location = new System.Drawing.Point(80, 176);
			this.btnApply.Size = new System.Drawing.Size(80, 20);
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// mainMenuFilter
			// 
			this.mainMenuFilter.MenuItems.Add(this.menuItemBack);
			// 
			// menuItemBack
			// 
			this.menuItemBack.Text = "Back";
			this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
			// 
			// FormFilter
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pnlMain);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
			this.Menu = this.mainMenuFilter;
			this.MinimizeBox = false;
			this.Text = "StarFinance";
		}
		#endregion

		/// <summary>
		/// Stores the chosen filter for the account, replacing the date filter it had, and
		/// returns to the account's screen.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// Dates go as the pickers hold them; the to picker is read only for a range.
			if (rbStarting.Checked)
				utFilter.setDateStarting(gidAccountID, dtpFrom.Value);
			else if (rbRange.Checked)
				utFilter.setDateRange(gidAccountID, dtpFrom.Value, dtpTo.Value);
			else
				utFilter.removeDateFilters(gidAccountID);

			this.Close();
		}

		private void menuItemBack_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
