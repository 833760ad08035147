using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace StarFinance
{
	/// <summary>
	/// Utilitary class for all operations with the accounts.
	/// </summary>
	public class UtilAccount
	{
		private DBConnect utDB;

		#region -- Constructor --
        /// <summary>
        /// Create a new UtilAccount Object.
        /// </summary>
        /// <param name="dbConn">
        /// Object dbConn is the database connection.
        /// </param>
        public UtilAccount(DBConnect dbConn)
		{
			this.utDB = dbConn;
		}
		#endregion

		#region -- Methods --
		/// <summary>
		/// Sets the database connection.
		/// </summary>
		public void setDBConn(DBConnect dbConn)
		{
			utDB = dbConn;
		}

		/// <summary>
		/// Doubles the single quotes of a value that is placed inside a SQL string literal.
		/// </summary>
		private static String escapeSql(String strValue)
		{
			// Doubling quotes keeps the value inside one literal, so it's becomes 'it''s'. A null
			// value stays null and ends up as an empty literal '' when concatenated.
			return strValue == null ? null : strValue.Replace("'", "''");
		}

		/// <summary>
		/// This method fills the listbox with all the accounts in the account database.
		/// </summary>
		/// <param name="auxListBox">
		/// Listbox to be filled.</param>
		public void fillAccounts(ListBox auxListBox)
		{
			//Clear the listbox in the first moment
			auxListBox.Items.Clear();

			String strSQL = "SELECT AccountName ACN, AccountID ACID FROM FinanceAccount ORDER BY AccountName";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			if(auxArray != null) 
			{
				for (int i = 0; i < auxArray.Count; i++)
				{
					Hashtable Hs = (Hashtable) auxArray[i];
					auxListBox.Items.Add(Hs["ACN"]);
				}
			}

			// Setting SelectedIndex on an empty list throws, hence the count check.
			if (auxListBox.Items.Count > 0)
				auxListBox.SelectedIndex = 0;
		}

		public String getAppVersion()
		{
			String strAppVersion="";
			String strSQL = "SELECT PropertyValue PV FROM FinanceControl WHERE Property='IntVer' ";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			// Exactly one row is required. No row, or several rows, leaves the empty string.
			if(auxArray != null && auxArray.Count == 1) 
			{
				strAppVersion = ((Hashtable)auxArray[0])["PV"].ToString();
			}

			return strAppVersion;
		}

		public Guid getAccountID(String strAccount)
		{
			String strSQL = "SELECT AccountID ACID FROM FinanceAccount WHERE AccountName='" + escapeSql(strAccount) + "'";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			// Guid.Empty stands for no such account. With duplicate names the first row wins.
			if(auxArray != null && auxArray.Count > 0) 
			{
				Hashtable Hs = (Hashtable) auxArray[0];
				return (Guid) Hs["ACID"];
			}
			else return Guid.Empty;
		}

		/// <summary>
		/// For remove a account, the password validation is necessary
		/// </summary>
		/// <param name="strAccount">
		/// Account name
		/// </param>
		/// <param name="strPassword">
		/// Account password
		/// </param>
		public bool removeAccount(String strAccount, String strPassword)
		{
			bool removed = false;

			// The password check gates everything below. With a wrong name or password nothing is
			// deleted and false is returned.
			removed = isValidPassword(strAccount,strPassword);
			if (removed)
			{
				// The ID is looked up by name while the account row still exists. After the final
				// DELETE the same lookup would give Guid.Empty, and the operations, categories and
				// filters keyed by that ID would be left behind.
				Guid accid = getAccountID(strAccount);
				UtilMain uCtrl = new UtilMain(utDB);
				uCtrl.removeAll(accid);

				UtilCategory auxUtilCat = new UtilCategory(utDB, accid);
				auxUtilCat.removeAll();

				UtilFilter uFC = new UtilFilter(utDB);
				uFC.removeAll(accid);

				// The account row goes last, after every row that refers to its ID has been
				// removed.
				String strSQL = "DELETE FROM FinanceAccount WHERE AccountName = '" + escapeSql(strAccount) + "'";
				utDB.executeQuery(strSQL);
			}
			return removed;
		}

		/// <summary>
		/// Validate the account and password
		/// </summary>
		/// <param name="strAccount">
		/// Account name
		/// </param>
		/// <param name="strPassword">
		/// Account password
		/// </param>
		/// <returns>
		/// Returns a bool that is true if the the password is correct or false if the password is wrong.
		/// </returns>
		public bool isValidPassword(String strAccount, String strPassword)
		{
			bool validPass = false;
			// Name and password must both match the same row.
			String strSQL = "SELECT AccountID FROM FinanceAccount WHERE AccountName = '" + escapeSql(strAccount) + "' AND AccountPassword = '" + escapeSql(strPassword) + "' ";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			if(auxArray.Count != 0) validPass = true;
			return validPass;
		}

		/// <summary>
		/// Validates if the account name that is being created already exists.
		/// </summary>
		/// <param name="strAccountName">
		/// The name of the account
		/// </param>
		/// <returns>
		/// Returns true if already exists other account with the same name that is being creatd.
		/// </returns>
		public bool isDuplicatedName(String strAccountName)
		{
			bool duplicated = false;
			String strSQL = "SELECT AccountID FROM FinanceAccount WHERE AccountName = '" + escapeSql(strAccountName) + "'";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			if(auxArray.Count != 0) duplicated = true;
			return duplicated;
		}

		/// <summary>
		/// This method creates a new account in the database.
		/// </summary>
		/// <param name="strAccountName">
		/// The name of the account
		/// </param>
		/// <param name="strPassword">
		/// The Account Password
		/// </param>
		/// <param name="createDefaultCategories">
		/// If true the default categories are created for the account.
		/// </param>
		public void addAccount(String strAccountName, String strPassword, bool createDefaultCategories)
		{
			// NEWID() makes the ID inside the database, so the category inserts below have to read
			// it back by account name.
			String strSQL = "INSERT INTO FinanceAccount( AccountID, AccountName, AccountPassword ) VALUES ( NEWID(), '" + escapeSql(strAccountName) + "', '" + escapeSql(strPassword) + "' )";
			utDB.executeQuery(strSQL);
			if (createDefaultCategories)
			{
				strSQL = "SELECT AccountID ACID FROM FinanceAccount WHERE AccountName = '" + escapeSql(strAccountName) + "'";
				// With more than one account of this name, the first row returned is taken, which
				// need not be the one just inserted. An empty result throws here.
				Guid AccountID = (Guid) ((Hashtable) utDB.consultQuery(strSQL)[0])["ACID"];

				// The Guid is written in its default hyphenated form, which holds only hex digits
				// and hyphens, so it needs no escaping inside the quotes.
				strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( NEWID(), 'Home', '" + AccountID + "' )";
				utDB.executeQuery(strSQL);

				strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( NEWID(), 'Bill', '" + AccountID + "' )";
				utDB.executeQuery(strSQL);

				strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( NEWID(), 'Travel', '" + AccountID + "' )";
				utDB.executeQuery(strSQL);

				strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( NEWID(), 'Misc', '" + AccountID + "' )";
				utDB.executeQuery(strSQL);

				strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( NEWID(), 'Job', '" + AccountID + "' )";
				utDB.executeQuery(strSQL);
			}
		}
		
		/// <summary>
		/// Copies the account from other BD file into this one
		/// </summary>
		/// <param name="strAccountName">
		/// The name of the account
		/// </param>
		/// <param name="strPassword">
		/// The Account Password
		/// </param>
		/// <param name="utDBRestore">
		/// DBConnect Obj
		/// </param>
		public void changeAccountDB(String strAccountName, String strPassword, DBConnect utDBRestore)
		{
			// Copies from utDBRestore into this object's database: the account row first, then
			// categories, operations and filters, each re-keyed from idBackup to idNew.
			UtilAccount uA = new UtilAccount(utDBRestore);
			
			Guid idBackup = uA.getAccountID(strAccountName);
			String strSQL;
			
			// The copy gets a fresh ID. Source IDs are not carried over, and only the account name
			// links the two databases.
			strSQL = "INSERT INTO FinanceAccount( AccountID, AccountName, AccountPassword ) VALUES ( NEWID(), '" + escapeSql(strAccountName) + "', '" + escapeSql(strPassword) + "' )";
			this.utDB.executeQuery(strSQL);
			Guid idNew = getAccountID(strAccountName);
			UtilCategory ucBackup = new UtilCategory(utDBRestore, idBackup);

			UtilCategory ucNew = new UtilCategory(this.utDB, idNew);
			
			ArrayList arCat = ucBackup.getCategories();
			

			// Categories are copied by name only, so each one gets a new CategoryID in this
			// database.
			for(int pos = 0; pos < arCat.Count; pos++)
			{
				Hashtable Hs = (Hashtable) arCat[pos];
				ucNew.addCategory(Hs["CN"].ToString());
				
			}
			
			UtilMain uCtrlBackup = new UtilMain(utDBRestore);
			UtilMain uCtrlNew = new UtilMain(this.utDB);
			
			ArrayList arOp = uCtrlBackup.getAllOperations(idBackup);
			
			for(int pos = 0; pos < arOp.Count; pos++)
			{
				Hashtable Hs = (Hashtable) arOp[pos];
			
				DataObject dO = new DataObject();
				dO.AccountID = idNew;
				dO.Category = Hs["Category"].ToString();
				// The stored DateTime is turned into the year-month-day text that DataObject.Date
				// holds.
				dO.Date = UtilI18N.getDateYMD((DateTime) Hs["Date"]);
				dO.Description = Hs["Description"].ToString();
				// Only the first character of the stored type is kept. An empty string throws
				// here.
				dO.TypeOperation = Hs["TypeOperation"].ToString().ToCharArray()[0];
				// The unboxing cast needs the column to come back as decimal. Any other numeric
				// type throws.
				dO.Value = (decimal) Hs["Value"];
					
				uCtrlNew.addData(dO);
			}
			
			ArrayList arFilters = uCtrlBackup.getFilterManager().getArrayFilters(idBackup);

			for(int pos = 0; pos < arFilters.Count; pos++)
			{
				Hashtable Hs = (Hashtable) arFilters[pos];
				uCtrlNew.getFilterManager().store(idNew, Hs["FT"].ToString(),
					Hs["FD"].ToString());

			}
		}

		/// <summary>
		/// Rename an existing account
		/// </summary>
		/// <param name="strOldName">
		/// Old account name
		/// </param>
		/// <param name="strNewName">
		/// New account name
		/// </param>
		public void renameAccount(String strOldName, String strNewName)
		{
			// Every account with the old name is renamed. Nothing here checks that the new name is
			// free.
			String strSQL = "UPDATE FinanceAccount set AccountName='" + escapeSql(strNewName) + "' WHERE AccountName='" + escapeSql(strOldName) + "' ";
			utDB.executeQuery(strSQL);
		}

		/// <summary>
		/// Changes the account password
		/// </summary>
		/// <param name="strAccount">
		/// Account name
		/// </param>
		/// <param name="strNewPass">
		/// New password
		/// </param>
		public void changePassword(String strAccount, String strNewPass)
		{
			String strSQL = "UPDATE FinanceAccount set AccountPassword='" + escapeSql(strNewPass) + "' WHERE AccountName='" + escapeSql(strAccount) + "' ";
			utDB.executeQuery(strSQL);
		}

		public void setAutoOpenAcc(String strAccount)
		{
			// Clearing every flag before setting one keeps at most one account marked for
			// auto-open, as long as names are unique. In the other order the chosen account would
			// be cleared too.
			String strSQL = "UPDATE FinanceAccount set AutoOpenStatus='N' WHERE AutoOpenStatus='Y' ";
			utDB.executeQuery(strSQL);

			strSQL = "UPDATE FinanceAccount set AutoOpenStatus='Y' WHERE AccountName='" + escapeSql(strAccount) + "' ";
			utDB.executeQuery(strSQL);
		}

		public bool isAutoOpenAcc(String strAccount)
		{
			bool retVal = false;

			String strSQL = "SELECT AccountName AN FROM FinanceAccount WHERE AccountName='" + escapeSql(strAccount) + "' AND AutoOpenStatus='Y' ";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			if(auxArray != null && auxArray.Count > 0) retVal = true;

			return retVal;
		}

		public int countAccounts() 
		{
			String strSQL = "SELECT AccountID ACID FROM FinanceAccount";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			return auxArray.Count;
		}

		public void disableAutoOpenAcc()
		{
			String strSQL = "UPDATE FinanceAccount set AutoOpenStatus='N' WHERE AutoOpenStatus='Y' ";
			utDB.executeQuery(strSQL);
		}

		/// <summary>
		/// Get the autoOpenAcc accountname
		/// </summary>
		/// <returns>
		/// Account name. Can be null
		/// </returns>
		public String getAutoOpenAcc()
		{
			String retVal = null;
			String strSQL = "SELECT AccountName AN FROM FinanceAccount WHERE AutoOpenStatus='Y' ";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			// If several accounts are flagged, the first row returned is used. Null means none is
			// flagged.
			if(auxArray != null && auxArray.Count > 0) retVal = ((Hashtable) auxArray[0])["AN"].ToString();

			return retVal;
		}
		#endregion

	}
}
