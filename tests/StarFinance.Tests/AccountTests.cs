/*
 * Drives the account features against a fresh database from TestDB, one per test and disposed at
 * the end, calling DBConnect and the Util classes directly instead of the forms. Each test adds
 * accounts and operations through TestDB, acts through UtilAccount (t.Accounts), UtilMain (t.Main)
 * and UtilCategory, and checks the result by reading it back from the database. Backup and
 * compaction close t.DB around the file work and reopen it before asserting again. Two tests look
 * outside the database: the single-instance lock and the message keys found in the program's
 * sources.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using StarFinance;
using Xunit;

namespace StarFinance.Tests
{
	/// <summary>
	/// The jobs of the accounts window (FormAccount) and its dialogs, through the classes they
	/// call.
	/// </summary>
	public class AccountTests
	{
		[Fact]
		public void FirstStartCreatesTheDatabaseBesideTheProgramWithItsVersion()
		{
			string dir = Path.GetDirectoryName(typeof(DBConnect).Assembly.Location);
			// getAppPath ends in a backslash, the separator the program writes.
			// SqlCeConnection.DataSource turns each '\' into '/', so "dir\" + name opens dir/name
			// on this host.
			Assert.Equal(dir + "\\", WindowHelper.getAppPath());
			using (TestDB t = new TestDB())
			{
				Assert.True(File.Exists(Path.Combine(dir, t.Name)));
				Assert.True(new DBConnect().dbValid(WindowHelper.getAppPath() + t.Name, "", TestDB.PASSWORD));
				// SqlCeConnection.Open throws for a file that doesn't exist rather than making
				// one, and the test expects dbValid to report that as false.
				Assert.False(new DBConnect().dbValid(WindowHelper.getAppPath() + "missing.sdf", "", TestDB.PASSWORD));
				Assert.Equal("2005.0.4", t.Accounts.getAppVersion());
			}
		}

		[Fact]
		public void AddAccountStoresItWithDefaultCategoriesUpToTheDemoLimit()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "pw1");
				Assert.True(t.Accounts.isDuplicatedName("Savings"));
				Assert.True(t.Accounts.isValidPassword("Savings", "pw1"));
				// A new account gets five categories; MenuTests shows them as Bill, Home, Job,
				// Misc and Travel.
				Assert.Equal(5, new UtilCategory(t.DB, id).getCategories().Count);

				ListBox lbx = new ListBox();
				t.AddAccount("Wallet", "");
				t.Accounts.fillAccounts(lbx);
				// Savings and Wallet come back in the order they were added, which here is also
				// alphabetical.
				Assert.Equal(new object[] { "Savings", "Wallet" }, new ArrayList(lbx.Items).ToArray());

				Assert.True(DemoControl.addAccount(1));
				// With two accounts stored, countAccounts gives 2 and the demo limit refuses
				// another, while a count of 1 still allows one.
				Assert.False(DemoControl.addAccount(t.Accounts.countAccounts()));
			}
		}

		[Fact]
		public void RenameKeepsTheAccountUnderItsNewName()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "pw1");
				t.Accounts.renameAccount("Savings", "Holidays");
				Assert.False(t.Accounts.isDuplicatedName("Savings"));
				// The Guid is kept, so the account's categories and operations stay reachable
				// through the same id.
				Assert.Equal(id, t.Accounts.getAccountID("Holidays"));
				Assert.True(t.Accounts.isValidPassword("Holidays", "pw1"));
			}
		}

		[Fact]
		public void ChangePasswordReplacesTheOldOne()
		{
			using (TestDB t = new TestDB())
			{
				t.AddAccount("Savings", "pw1");
				t.Accounts.changePassword("Savings", "pw2");
				Assert.False(t.Accounts.isValidPassword("Savings", "pw1"));
				Assert.True(t.Accounts.isValidPassword("Savings", "pw2"));
			}
		}

		[Fact]
		public void RemoveNeedsThePasswordAndTakesOnlyThatAccountsData()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "pw1");
				Guid other = t.AddAccount("Wallet", "pw2");
				t.AddOperation(id, "Home", new DateTime(2026, 1, 5), "Rent", 500, DataObject.EXPENSE);
				t.AddOperation(other, "Job", new DateTime(2026, 1, 6), "Pay", 900, DataObject.INCOME);
				// A filter on Savings lets the test check below that removal also drops the
				// account's filters.
				t.Main.getFilterManager().setDateStarting(id, new DateTime(2026, 1, 1));

				// A wrong password must change nothing: the operation count stays 1.
				Assert.False(t.Accounts.removeAccount("Savings", "wrong"));
				Assert.Equal(1, t.Main.countOperations(id));

				Assert.True(t.Accounts.removeAccount("Savings", "pw1"));
				Assert.False(t.Accounts.isDuplicatedName("Savings"));
				Assert.Equal(0, t.Main.countOperations(id));
				Assert.Empty(new UtilCategory(t.DB, id).getCategories());
				Assert.Empty(t.Main.getFilterManager().getArrayFilters(id));
				// Wallet's operation and its five categories must survive, so removal is limited
				// to the one account.
				Assert.Equal(1, t.Main.countOperations(other));
				Assert.Equal(5, new UtilCategory(t.DB, other).getCategories().Count);
			}
		}

		[Fact]
		public void OpenChecksThePasswordAndFindsTheAccount()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "pw1");
				Assert.False(t.Accounts.isValidPassword("Savings", "pw2"));
				Assert.True(t.Accounts.isValidPassword("Savings", "pw1"));
				Assert.Equal(id, t.Accounts.getAccountID("Savings"));
				// An unknown name gives Guid.Empty, not an exception.
				Assert.Equal(Guid.Empty, t.Accounts.getAccountID("Nobody"));
				Assert.Equal("Savings", t.Main.getAccountName(id));
			}
		}

		[Fact]
		public void AutoOpenMarksOneAccountAtATime()
		{
			using (TestDB t = new TestDB())
			{
				t.AddAccount("Savings", "pw1");
				t.AddAccount("Wallet", "pw2");
				// With no account marked, getAutoOpenAcc gives null.
				Assert.Null(t.Accounts.getAutoOpenAcc());

				t.Accounts.setAutoOpenAcc("Savings");
				// Marking Wallet clears the mark on Savings, so at most one account opens on its
				// own.
				t.Accounts.setAutoOpenAcc("Wallet");
				Assert.Equal("Wallet", t.Accounts.getAutoOpenAcc());
				Assert.False(t.Accounts.isAutoOpenAcc("Savings"));

				t.Accounts.disableAutoOpenAcc();
				Assert.Null(t.Accounts.getAutoOpenAcc());
			}
		}

		/// <summary>
		/// Backup > Create copies the closed database file; Backup > Restore copies an account
		/// of the copy back with its categories, operations and filters.
		/// </summary>
		[Fact]
		public void BackupCopiesTheDatabaseAndRestoreBringsAnAccountBack()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "pw1");
				new UtilCategory(t.DB, id).addCategory("Food");
				t.AddOperation(id, "Food", new DateTime(2026, 2, 3), "Bread", 2.5m, DataObject.EXPENSE);
				t.AddOperation(id, "Job", new DateTime(2026, 2, 1), "Pay", 900, DataObject.INCOME);
				t.Main.getFilterManager().setDateRange(id, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28));
				string filters = t.Main.getFilterManager().getFilters(id);

				string backup = Path.Combine(Path.GetTempPath(), t.Name + ".sbk");
				// The connection is closed around the copy, as Backup > Create copies the closed
				// file, and reopened so the account can be removed.
				t.DB.close();
				File.Copy(t.File, backup, true);
				t.DB.open();
				// Removing Savings first frees the name, which is checked before changeAccountDB
				// copies the account back in.
				Assert.True(t.Accounts.removeAccount("Savings", "pw1"));

				DBConnect dbBackup = new DBConnect(backup, "", TestDB.PASSWORD);
				UtilAccount accBackup = new UtilAccount(dbBackup);
				Assert.True(accBackup.isValidPassword("Savings", "pw1"));
				Assert.False(t.Accounts.isDuplicatedName("Savings"));
				// changeAccountDB reads Savings, checked with pw1, from the backup connection and
				// writes it into t.DB, where its id is looked up afterwards.
				t.Accounts.changeAccountDB("Savings", "pw1", dbBackup);
				// The backup connection is closed before its file is deleted.
				dbBackup.close();
				File.Delete(backup);

				Guid restored = t.Accounts.getAccountID("Savings");
				Assert.True(t.Accounts.isValidPassword("Savings", "pw1"));
				// Six categories: the five defaults plus Food.
				Assert.Equal(6, new UtilCategory(t.DB, restored).getCategories().Count);
				Hashtable values = new Hashtable();
				foreach (Hashtable op in t.Main.getAllOperations(restored))
					values[op["Description"]] = op["Value"];
				// The expense comes back negative and the income positive, so the sign carries the
				// kind of operation.
				Assert.Equal(-2.5m, values["Bread"]);
				Assert.Equal(900m, values["Pay"]);
				// The restored date range filter text must equal the one read before the backup.
				Assert.Equal(filters, t.Main.getFilterManager().getFilter(restored, UtilFilter.FILTER_DATE_RANGE));
			}
		}

		[Fact]
		public void ClosingCompactsTheDatabaseInPlace()
		{
			using (TestDB t = new TestDB())
			{
				Guid id = t.AddAccount("Savings", "pw1");
				t.DB.close();
				// compactDB gets the bare file name; the test expects no tempALFA.sdf left in the
				// program's directory and the account readable from the reopened file.
				DBConnect.compactDB(t.Name, "", TestDB.PASSWORD);
				Assert.False(File.Exists(TestDB.OnDisk(WindowHelper.getAppPath() + "tempALFA.sdf")));
				t.DB.open();
				Assert.Equal(id, t.Accounts.getAccountID("Savings"));
			}
		}

		/// <summary>The lock a second launch finds, so it exits before showing a window.</summary>
		[Fact]
		public void ASecondInstanceIsSeen()
		{
			// The test expects the first call in the process to find no running instance and the
			// second to find the lock the first left.
			Assert.False(WindowHelper.IsInstanceRunning());
			Assert.True(WindowHelper.IsInstanceRunning());
		}

		/// <summary>Every message key the forms ask for is in the embedded Msgs resource.</summary>
		[Fact]
		public void EveryMessageKeyHasAText()
		{
			DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(AccountTests).Assembly.Location));
			// Walks up from the test assembly's folder to the first ancestor that holds src.
			while (!Directory.Exists(Path.Combine(dir.FullName, "src")))
				dir = dir.Parent;
			int keys = 0;
			// Only literal getString("key") calls are matched; a key passed in a variable isn't
			// checked.
			foreach (string file in Directory.GetFiles(Path.Combine(dir.FullName, "src"), "*.cs"))
				foreach (Match m in Regex.Matches(File.ReadAllText(file), "getString\\(\"([^\"]*)\"\\)"))
				{
					Assert.False(String.IsNullOrEmpty(Constants.rsMsgs.getString(m.Groups[1].Value)), m.Groups[1].Value);
					keys++;
				}
			// More than 30 matches shows the scan found the sources, since an empty scan would
			// pass every check.
			Assert.True(keys > 30);
		}
	}
}
