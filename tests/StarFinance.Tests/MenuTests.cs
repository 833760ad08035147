/*
 * Exercises the account screen's menu jobs on a fresh TestDB each: categories through
 * UtilCategory, date filters through UtilFilter with the grid filled by the OperationTests
 * helpers, exports through UtilExport and synchronization through DBConnect. ApplyFilterScreen
 * opens FormFilter and presses its button, so the form's round trip of the stored filter is
 * checked. Export builds its own database with one income and one expense, reads the grid and
 * totals the way FormExport does, writes the chosen format to a temp file and returns the text for
 * the three export tests to parse. Values are formatted with UtilI18N, so expectations follow the
 * current culture.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using StarFinance;
using Xunit;

namespace StarFinance.Tests
{
	/// <summary>
	/// The jobs of the account screen's menu: categories, date filter, export and synchronize.
	/// </summary>
	public class MenuTests
	{
		[Fact]
		public void CategoriesAreAddedRenamedAndRemovedUnlessUsed()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				UtilCategory categories = new UtilCategory(t.DB, id);
				categories.addCategory("Food");
				Assert.True(categories.isDuplicatedName("Food"));
				categories.renameCategory("Food", "Groceries");
				t.AddOperation(id, "Groceries", new DateTime(2026, 3, 1), "Bread", 2, DataObject.EXPENSE);

				// Groceries is used by the Bread operation, so it can't go; Bill, one of the
				// defaults, is unused.
				Assert.False(categories.isRemovable("Groceries"));
				Assert.True(categories.isRemovable("Bill"));
				categories.remove("Bill");

				ListBox lbx = new ListBox();
				categories.fillCategory(lbx);
				// Bill is gone and Food appears under its new name.
				Assert.Equal(new object[] { "Groceries", "Home", "Job", "Misc", "Travel" }, new ArrayList(lbx.Items).ToArray());
			}
		}

		[Fact]
		public void DateFiltersLimitTheGridAndReplaceEachOther()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				t.AddOperation(id, "Job", new DateTime(2026, 11, 28), "Pay", 1200, DataObject.INCOME);
				t.AddOperation(id, "Home", new DateTime(2026, 12, 1), "Rent", 500, DataObject.EXPENSE);
				t.AddOperation(id, "Travel", new DateTime(2026, 12, 10), "Train", 40, DataObject.EXPENSE);
				UtilFilter filter = t.Main.getFilterManager();
				DataGrid grid = OperationTests.NewGrid();

				filter.setDateStarting(id, new DateTime(2026, 12, 1));
				// A starting date of 12-01 includes that day, keeping Rent and Train and dropping
				// Pay of 11-28; rows come newest first.
				Assert.Equal(new string[] { "Train", "Rent" }, OperationTests.Column(OperationTests.Fill(t, id, "Date", grid), UtilMain.DESCRIPTION));

				filter.setDateRange(id, new DateTime(2026, 11, 28), new DateTime(2026, 12, 1));
				// Setting a range removes the starting filter, so only one date filter applies at
				// a time.
				Assert.False(filter.exists(id, UtilFilter.FILTER_DATE_STARTING));
				DataTable table = OperationTests.Fill(t, id, "Date", grid);
				// The range 11-28 to 12-01 includes both ends: Pay and Rent, not Train of 12-10.
				Assert.Equal(new string[] { "Rent", "Pay" }, OperationTests.Column(table, UtilMain.DESCRIPTION));
				// Only Rent is in the table, so the expense total is -500.
				Assert.Equal(-500m, UtilMain.getTotalValues(table)[UtilMain.EXPENSE]);

				filter.setDateRange(id, new DateTime(2027, 1, 1), new DateTime(2027, 1, 31));
				// A range after every operation gives an empty table, not an error.
				Assert.Equal(0, OperationTests.Fill(t, id, "Date", grid).Rows.Count);

				filter.removeDateFilters(id);
				// With the date filters gone all three operations show.
				Assert.Equal(3, OperationTests.Fill(t, id, "Date", grid).Rows.Count);
			}
		}

		/// <summary>The date filter screen shows the stored dates, so Apply stores the same filter.</summary>
		[Fact]
		public void TheDateFilterScreenShowsTheStoredDates()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				UtilFilter filter = t.Main.getFilterManager();

				filter.setDateRange(id, new DateTime(2026, 12, 1), new DateTime(2026, 12, 10));
				string range = filter.getFilters(id);
				Assert.Equal(new DateTime[] { new DateTime(2026, 12, 1), new DateTime(2026, 12, 10) }, ApplyFilterScreen(filter, id));
				// Apply stored the same filter text, so opening the screen and confirming changes
				// nothing.
				Assert.Equal(range, filter.getFilters(id));

				filter.setDateStarting(id, new DateTime(2026, 12, 5));
				string starting = filter.getFilters(id);
				// A starting filter shows its date in the first picker; any later picker isn't
				// checked.
				Assert.Equal(new DateTime(2026, 12, 5), ApplyFilterScreen(filter, id)[0]);
				Assert.Equal(starting, filter.getFilters(id));
			}
		}

		/// <summary>Opens FormFilter as FormMain does, presses Apply and returns the dates it showed.</summary>
		private static DateTime[] ApplyFilterScreen(UtilFilter filter, Guid id)
		{
			using (FormFilter frm = new FormFilter(filter, id))
			{
				frm.Show();
				ArrayList dates = new ArrayList();
				Button apply = null;
				// Pickers and the button are looked for in the form's first control; dates are
				// taken in control order and the last Button found is the one pressed.
				foreach (Control ctl in frm.Controls[0].Controls)
					if (ctl is DateTimePicker)
						dates.Add(((DateTimePicker)ctl).Value.Date);
					else if (ctl is Button)
						apply = (Button)ctl;
				apply.PerformClick();
				return (DateTime[])dates.ToArray(typeof(DateTime));
			}
		}

		/// <summary>The grid and its totals as FormExport reads them.</summary>
		private static string Export(int format, int operations)
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				t.AddOperation(id, "Job", new DateTime(2026, 12, 1), "Pay", 1200, DataObject.INCOME);
				t.AddOperation(id, "Home", new DateTime(2026, 12, 5), "Rent", 500, DataObject.EXPENSE);
				DataGrid grid = OperationTests.NewGrid();
				OperationTests.Fill(t, id, "Date", grid);
				// getDataFromGrid reads the rows from the grid itself, as FormExport does, while
				// the totals come from the DataTable behind it.
				ArrayList data = new UtilMain(null).getDataFromGrid(grid);
				Hashtable totals = UtilMain.getTotalValues((DataTable)grid.DataSource);

				string file = Path.Combine(Path.GetTempPath(), t.Name + ".export");
				UtilExport export = new UtilExport();
				// Any format other than HTML and XML is written as CSV.
				if (format == FormExport.FORMAT_HTML)
					export.writeHTML(operations, file, t.Main.getAccountName(id), data, totals);
				else if (format == FormExport.FORMAT_XML)
					export.writeXML(operations, file, t.Main.getAccountName(id), data, totals);
				else
					export.writeCSV(operations, file, t.Main.getAccountName(id), data, totals);
				string text = File.ReadAllText(file);
				// Each call removes its temp file and disposes its database, so the export tests
				// share nothing.
				File.Delete(file);
				return text;
			}
		}

		[Fact]
		public void HtmlExportOfIncomesLeavesExpensesOut()
		{
			string html = Export(FormExport.FORMAT_HTML, UtilExport.INCOMES);
			Assert.Contains("Account: Savings", html);
			Assert.Contains(">Pay<", html);
			Assert.DoesNotContain(">Rent<", html);
			// Only the incomes total, 1200 here, is written for an incomes export.
			Assert.Contains("Incomes:<br>" + UtilI18N.formatValueToCurLocation(1200), html);
			Assert.DoesNotContain("Expenses:<br>", html);
			Assert.DoesNotContain("Balance:<br>", html);
		}

		[Fact]
		public void XmlExportOfBothIsASpreadsheetWithEveryRow()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Export(FormExport.FORMAT_XML, UtilExport.COMPLETE));
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
			XmlNodeList rows = doc.SelectNodes("//ss:Row", ns);
			// Three rows: a header and the two operations.
			Assert.Equal(3, rows.Count);
			// The second row is Rent of 12-05, so the newest operation comes first; dates are
			// written in ISO form with milliseconds.
			Assert.Equal("2026-12-05T00:00:00.000", rows[1].SelectSingleNode("ss:Cell/ss:Data", ns).InnerText);
			// The third cell holds the signed value, -500 for the expense.
			Assert.Equal(UtilI18N.formatValueToCurLocation(-500), rows[1].SelectNodes("ss:Cell/ss:Data", ns)[2].InnerText);
		}

		[Fact]
		public void CsvExportOfExpensesHasOnlyThem()
		{
			// Splitting on both '\r' and '\n' and dropping empty entries accepts either line
			// ending.
			string[] lines = Export(FormExport.FORMAT_CSV, UtilExport.EXPENSES).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			// A header, then Rent alone, with ';' between fields and the date in the short local
			// form.
			Assert.Equal(new string[] { "Date;Description;Value;Category",
				new DateTime(2026, 12, 5).ToShortDateString() + ";Rent;" + UtilI18N.formatValueToCurLocation(-500) + ";Home" }, lines);
		}

		[Fact]
		public void SynchronizeRunsAgainstTheProgramsDatabase()
		{
			using (TestDB t = new TestDB())
			{
				t.AddAccount("Savings", "");
				// The SqlCeReplication class shown only opens the subscriber database and
				// exchanges nothing, so the test checks that the call returns and the account is
				// still there.
				new DBConnect().syncDB("http://localhost/sync", "", "", "srv", "FinanceDB", "sa", "", "pub", "pda", @"\" + t.Name, "simples");
				Assert.True(t.Accounts.isDuplicatedName("Savings"));
			}
		}
	}
}
