using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace StarFinance
{
	/// <summary>
	/// Utilitary class for all operations with the categories
	/// </summary>
	public class UtilCategory
	{
		private DBConnect utDB;
		/// <summary>
		/// Every query in this class filters on this ID, so the same category name can exist under
		/// different accounts.
		/// </summary>
		private Guid       gidAccountID;

		#region -- Constructor --
		public UtilCategory(DBConnect dbConn, Guid auxAccountID)
		{
			gidAccountID = auxAccountID;
			utDB = dbConn;

		}
		#endregion

		#region -- Methods --
		/// <summary>
		/// Doubles the single quotes of a value that is placed inside a SQL string literal.
		/// </summary>
		private static String escapeSql(String strValue)
		{
			return strValue == null ? null : strValue.Replace("'", "''");
		}

		/// <summary>
		/// The method return a list ot hashtables containing the categories of the account.
		/// </summary>
		/// <returns>
		/// ArrayList of hastables conatining categories name and IDs.
		/// </returns>
		public ArrayList getCategories()
		{
			// The Guid needs no escaping, since its default text form holds only hex digits and
			// hyphens.
			String strSQL = "SELECT CategoryID CID, CategoryName CN FROM FinanceCategory WHERE AccountID = '" + gidAccountID + "' ORDER BY CategoryName";
			return utDB.consultQuery(strSQL);
		}

		public void removeAll()
		{
			// Removes every category of the account in one statement.
			String strSQL = "DELETE FROM FinanceCategory WHERE AccountID = '" + gidAccountID + "'";
			utDB.executeQuery( strSQL );
		}

		/// <summary>
		/// Fills the control objAux (ComboBox or ListBox)
		/// </summary>
		/// <param name="objAux">
		/// Control
		/// </param>
		public void fillCategory( object objAux )
		{
			String strSQL = "SELECT CategoryName CN FROM FinanceCategory WHERE AccountID = '" + gidAccountID + "' ORDER BY CategoryName";
			ArrayList auxArray = utDB.consultQuery(strSQL);

			Hashtable Hs;
			// This is an exact type match. A ComboBox subclass goes to the else branch, and any
			// control that is not a ListBox then throws InvalidCastException on the cast.
			if ( objAux.GetType() == new ComboBox().GetType() )
			{
				//Clear the combobox before preparing to do the add
				((ComboBox)objAux).Items.Clear();

				//Fill the combo with the searched hastable
				for(int i = 0; i < auxArray.Count; i++)
				{
					// The (String) cast throws if a name comes back as DBNull.
					Hs = (Hashtable) auxArray[i];
					((ComboBox)objAux).Items.Add( (String)Hs["CN"] );
				}
			}
			else
			{
				//Clear the list before preparing to do the add
				((ListBox)objAux).Items.Clear();

				//Fill the list with the searched hastable
				for(int i = 0; i < auxArray.Count; i++)
				{
					Hs = (Hashtable) auxArray[i];
					((ListBox)objAux).Items.Add( (String)Hs["CN"] );
				}
			}
		}

		/// <summary>
		/// Renames a category
		/// </summary>
		/// <param name="strOldName">
		/// Old name
		/// </param>
		/// <param name="strNewName">
		/// New name
		/// </param>
		public void renameCategory(String strOldName, String strNewName)
		{
			// Limited to this account, so a category with the same name in another account keeps
			// its name.
			String strSQL = "UPDATE FinanceCategory set CategoryName='" + escapeSql(strNewName) + "' WHERE CategoryName='" + escapeSql(strOldName) + "' AND AccountID = '" + gidAccountID + "' ";
			utDB.executeQuery(strSQL);
		}

		/// <summary>
		/// Add a new category
		/// </summary>
		/// <param name="strCategoryName">
		/// Category name
		/// </param>
		public void addCategory(String strCategoryName)
		{
			String strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( NEWID(), '" + escapeSql(strCategoryName) + "', '" + gidAccountID + "' )";
			utDB.executeQuery(strSQL);
		}

		/// <summary>
		/// Keeps the given CategoryID instead of generating one with NEWID().
		/// </summary>
		public void addCategory(Guid guidCat, String strCategoryName)
		{
			String strSQL = "INSERT INTO FinanceCategory ( CategoryID, CategoryName, AccountID) VALUES ( '" + guidCat + "', '" + escapeSql(strCategoryName) + "', '" + gidAccountID + "' )";
			utDB.executeQuery(strSQL);
		}
		/// <summary>
		/// Validates if the category name that is being created already exists.
		/// </summary>
		/// <param name="strCategoryName">
		/// The name of the category
		/// </param>
		/// <returns>
		/// Returns true if already exists other category with the same name that is being creatd.
		/// </returns>
		public bool isDuplicatedName(String strCategoryName)
		{
			bool duplicated = false;
			String strSQL = "SELECT CategoryID FROM FinanceCategory WHERE CategoryName = '" + escapeSql(strCategoryName) + "' AND AccountID = '" + gidAccountID + "'";
			ArrayList auxArray = utDB.consultQuery(strSQL);
			if( auxArray.Count != 0 ) duplicated = true;
			return duplicated;
		}

		/// <summary>
		/// Validates if the category is not used by any operation of the account.
		/// </summary>
		/// <param name="strCategoryName">
		/// The name of the category
		/// </param>
		/// <returns>
		/// Returns true (isRemovable) if no operation uses the category; false otherwise.
		/// </returns>
		public bool isRemovable(String strCategoryName)
		{
			bool removable = false;
			// The inner join only yields rows for operations that point at a category of this name
			// in this account. So a category with no operations, or no category of that name at
			// all, counts as removable.
			String strSQL = "SELECT FinanceCategory.CategoryID CCID " + 
				"FROM FinanceOperation, FinanceCategory " + 
				"WHERE FinanceCategory.CategoryID = FinanceOperation.CategoryID " + 
				"AND FinanceCategory.CategoryName = '" + escapeSql(strCategoryName) + "' " + 
				"AND FinanceCategory.AccountID = '" + gidAccountID + "'";
			ArrayList auxArray = utDB.consultQuery(strSQL);
			if( auxArray.Count == 0 ) removable = true;
			return removable;
		}
		/// <summary>
		/// Deletes/Remove the category
		/// </summary>
		/// <param name="strCategoryName">
		/// Category name
		/// </param>
		public void remove(String strCategoryName)
		{
			// Deletes without consulting isRemovable. Operations pointing at the category are not
			// touched here.
			String strSQL = "DELETE FROM FinanceCategory WHERE CategoryName = '" + escapeSql(strCategoryName) + "' AND AccountID = '" + gidAccountID + "'";
			utDB.executeQuery( strSQL );
		}
		#endregion
	}
}
