using System;
using System.IO;
using System.Windows.Forms;
using StarFinance;
using Xunit;

// The program's forms and connections are used from one thread, as the program does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StarFinance.Tests
{
	/// <summary>
	/// A fresh database made by DBConnect.createDB beside the program, opened as FormAccount
	/// opens it, and deleted afterwards.
	/// </summary>
	public class TestDB : IDisposable
	{
		public const string PASSWORD = "pw";
		public readonly string Name = "T" + Guid.NewGuid().ToString("N") + ".sdf";
		public readonly DBConnect DB;
		public readonly UtilAccount Accounts;
		public readonly UtilMain Main;

		/// <summary>
		/// A message box or dialog that a test reaches fails it instead of waiting for a click:
		/// its modal loop goes idle and this throws out of it.
		/// </summary>
		static TestDB()
		{
			Application.Idle += delegate
			{
				foreach (Form frm in Application.OpenForms)
					throw new InvalidOperationException("A test reached a dialog: " + frm.Text);
			};
		}

		public TestDB()
		{
			new DBConnect().createDB(Name, "", PASSWORD);
			DB = new DBConnect(WindowHelper.getAppPath() + Name, "", PASSWORD);
			Accounts = new UtilAccount(DB);
			Main = new UtilMain(DB);
		}

		/// <summary>The file a path of the program names, its '\' separators mapped.</summary>
		public static string OnDisk(string path)
		{
			return path.Replace('\\', '/');
		}

		public string File { get { return OnDisk(WindowHelper.getAppPath() + Name); } }

		public Guid AddAccount(string name, string password)
		{
			Accounts.addAccount(name, password, true);
			return Accounts.getAccountID(name);
		}

		/// <summary>Adds an operation as the operation dialog builds it.</summary>
		public void AddOperation(Guid account, string category, DateTime date, string description, decimal amount, char type)
		{
			Main.addData(Operation(account, category, date, description, amount, type));
		}

		public static DataObject Operation(Guid account, string category, DateTime date, string description, decimal amount, char type)
		{
			DataObject objData = new DataObject();
			objData.AccountID = account;
			objData.Category = category;
			objData.Date = UtilI18N.getDateYMD(date);
			objData.Description = description;
			objData.TypeOperation = type;
			objData.Value = amount;
			return objData;
		}

		public void Dispose()
		{
			DB.close();
			System.IO.File.Delete(File);
		}
	}
}
