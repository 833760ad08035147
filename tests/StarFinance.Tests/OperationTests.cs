/*
 * Tests, on a new database per test built by TestDB, how operations are signed, stored, edited,
 * removed, ordered and totalled. They also cover the demo's per-account limit and the dialog's key
 * filters. Most tests add operations through UtilMain, then refill a fresh grid with Fill and read
 * the DataTable it binds. Column then turns one field of that table into strings in row order, so
 * the order itself can be compared.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using StarFinance;
using Xunit;

namespace StarFinance.Tests
{
	/// <summary>
	/// The jobs of the account's screen (FormMain) and its operation dialog, through UtilMain
	/// and DataObject as they join them.
	/// </summary>
	public class OperationTests
	{
		/// <summary>A grid on a form, as FormMain holds it.</summary>
		public static DataGrid NewGrid()
		{
			DataGrid grid = new DataGrid();
			new Form().Controls.Add(grid);
			return grid;
		}

		/// <summary>The grid as FormMain fills it.</summary>
		public static DataTable Fill(TestDB t, Guid account, string order, DataGrid grid)
		{
			// fillDataGrid sets the grid's DataSource, and the cast throws if that source is
			// anything other than a DataTable.
			t.Main.fillDataGrid(account, grid, order);
			return (DataTable)grid.DataSource;
		}

		/// <summary>
		/// Copies one column of every row as text, keeping row order; an empty table gives an empty
		/// array.
		/// </summary>
		public static string[] Column(DataTable table, string column)
		{
			string[] values = new string[table.Rows.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = table.Rows[i][column].ToString();
			return values;
		}

		[Fact]
		public void GetValueSignsTheAmountByItsType()
		{
			// The account, texts and date are left blank because getValue depends only on amount
			// and type: 12.5 as EXPENSE gives -12.5, as INCOME 12.5.
			Assert.Equal(-12.5m, TestDB.Operation(Guid.Empty, "", DateTime.Today, "", 12.5m, DataObject.EXPENSE).getValue());
			Assert.Equal(12.5m, TestDB.Operation(Guid.Empty, "", DateTime.Today, "", 12.5m, DataObject.INCOME).getValue());
			// A restored value is already signed and comes back unchanged.
			Assert.Equal(-12.5m, TestDB.Operation(Guid.Empty, "", DateTime.Today, "", -12.5m, DataObject.EXPENSE).getValue());
		}

		[Fact]
		public void AddStoresAnExpenseNegativeAndAnIncomePositive()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				t.AddOperation(id, "Home", new DateTime(2026, 3, 5), "Rent", 500, DataObject.EXPENSE);
				t.AddOperation(id, "Job", new DateTime(2026, 3, 1), "Pay", 1200.5m, DataObject.INCOME);

				// Rows are keyed by description because getAllOperations' order is not what is
				// being checked here.
				Assert.Equal(2, t.Main.countOperations(id));
				Hashtable byDescription = new Hashtable();
				foreach (Hashtable op in t.Main.getAllOperations(id))
					byDescription[op["Description"]] = op;
				// The stored Value is already signed, so the 500 expense reads back as -500, and
				// its type reads back as the string "E".
				Assert.Equal(-500m, ((Hashtable)byDescription["Rent"])["Value"]);
				Assert.Equal("E", ((Hashtable)byDescription["Rent"])["TypeOperation"]);
				Assert.Equal(new DateTime(2026, 3, 5), ((Hashtable)byDescription["Rent"])["Date"]);
				Assert.Equal(1200.5m, ((Hashtable)byDescription["Pay"])["Value"]);
				Assert.Equal("Job", ((Hashtable)byDescription["Pay"])["Category"]);
			}
		}

		[Fact]
		public void EditChangesAmountCategoryAndTypeOfTheSelectedRow()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				t.AddOperation(id, "Home", new DateTime(2026, 3, 5), "Rent", 500, DataObject.EXPENSE);
				DataTable table = Fill(t, id, "Date", NewGrid());
				// The grid keeps each row's operation id, which is what updateData and removeData
				// take.
				Guid operation = (Guid)table.Rows[0][UtilMain.OPERATION_ID];
				Assert.Equal(new DateTime(2026, 3, 5), t.Main.getOperationDate(operation));

				// The edit switches the type to INCOME, so the 40 must read back positive.
				t.Main.updateData(operation, TestDB.Operation(id, "Misc", new DateTime(2026, 3, 6), "Refund", 40, DataObject.INCOME));

				table = Fill(t, id, "Date", NewGrid());
				Assert.Equal(1, table.Rows.Count);
				Assert.Equal("Misc", table.Rows[0][UtilMain.CATEGORY]);
				Assert.Equal("Refund", table.Rows[0][UtilMain.DESCRIPTION]);
				Assert.Equal(40m, Convert.ToDecimal(table.Rows[0][UtilMain.VALUE]));
				Assert.Equal(new DateTime(2026, 3, 6), t.Main.getOperationDate(operation));
			}
		}

		[Fact]
		public void RemoveTakesOnlyTheSelectedOperation()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				t.AddOperation(id, "Home", new DateTime(2026, 3, 5), "Rent", 500, DataObject.EXPENSE);
				t.AddOperation(id, "Job", new DateTime(2026, 3, 1), "Pay", 900, DataObject.INCOME);
				// Ordered by description, "Pay" sorts before "Rent", so row 0 is Pay and only Rent
				// should remain.
				DataTable table = Fill(t, id, "Description", NewGrid());

				t.Main.removeData((Guid)table.Rows[0][UtilMain.OPERATION_ID]);

				Assert.Equal(new string[] { "Rent" }, Column(Fill(t, id, "Description", NewGrid()), UtilMain.DESCRIPTION));
			}
		}

		[Fact]
		public void TheChosenOrderMovesTheRows()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				t.AddOperation(id, "Travel", new DateTime(2026, 3, 10), "Train", 35.5m, DataObject.EXPENSE);
				t.AddOperation(id, "Job", new DateTime(2026, 3, 1), "Pay", 1200, DataObject.INCOME);
				t.AddOperation(id, "Home", new DateTime(2026, 3, 5), "Rent", 500, DataObject.EXPENSE);
				DataGrid grid = NewGrid();

				// The same grid is refilled four times: Date runs newest first (10th, 5th, 1st),
				// and Value runs up the signed amounts, -500, -35.5, 1200.
				Assert.Equal(new string[] { "Train", "Rent", "Pay" }, Column(Fill(t, id, "Date", grid), UtilMain.DESCRIPTION));
				Assert.Equal(new string[] { "Rent", "Train", "Pay" }, Column(Fill(t, id, "Value", grid), UtilMain.DESCRIPTION));
				Assert.Equal(new string[] { "Home", "Job", "Travel" }, Column(Fill(t, id, "Category", grid), UtilMain.CATEGORY));
				Assert.Equal(new string[] { "Pay", "Rent", "Train" }, Column(Fill(t, id, "Description", grid), UtilMain.DESCRIPTION));
			}
		}

		[Fact]
		public void TotalsOfTheGridGiveIncomesExpensesAndBalance()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				// An account with no operations gives 0 for both totals rather than a missing key.
				Hashtable totals = UtilMain.getTotalValues(Fill(t, id, "Date", NewGrid()));
				Assert.Equal(0m, totals[UtilMain.INCOME]);
				Assert.Equal(0m, totals[UtilMain.EXPENSE]);

				t.AddOperation(id, "Travel", new DateTime(2026, 3, 10), "Train", 35.5m, DataObject.EXPENSE);
				t.AddOperation(id, "Job", new DateTime(2026, 3, 1), "Pay", 1200, DataObject.INCOME);
				t.AddOperation(id, "Home", new DateTime(2026, 3, 5), "Rent", 500, DataObject.EXPENSE);
				totals = UtilMain.getTotalValues(Fill(t, id, "Date", NewGrid()));

				Assert.Equal(1200m, totals[UtilMain.INCOME]);
				// Expenses add up signed: -35.5 + -500 = -535.5, while the income total is 1200.
				Assert.Equal(-535.5m, totals[UtilMain.EXPENSE]);
			}
		}

		[Fact]
		public void TheDemoAllowsFifteenOperationsAnAccount()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "");
				Guid other = t.AddAccount("Wallet", "");
				// addOp is asked before each add, at counts 0 to 14, and must allow each one.
				for (int i = 0; i < 15; i++)
				{
					Assert.True(DemoControl.addOp(t.Main.countOperations(id)));
					t.AddOperation(id, "Home", new DateTime(2026, 3, 1).AddDays(i), "Op" + i, i + 1, DataObject.EXPENSE);
				}
				// At 15 operations the limit is reached, yet the second account, with 0, may still
				// add, so the count is per account.
				Assert.False(DemoControl.addOp(t.Main.countOperations(id)));
				Assert.True(DemoControl.addOp(t.Main.countOperations(other)));
			}
		}

		[Fact]
		public void TheDialogsKeysAreFiltered()
		{
			// The apostrophe is refused as text, while digits, comma, period and backspace pass
			// the numeric filter.
			Assert.False(InOnly.isText('\''));
			Assert.True(InOnly.isText('a'));
			foreach (char c in "09,.\b")
				Assert.True(InOnly.isNumericOrSeparator(c));
			Assert.False(InOnly.isNumericOrSeparator('a'));
		}
	}
}
