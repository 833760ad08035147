/*
 * Builds SQL text for the finance account, operation and category tables and runs it through one
 * DBConnect, then shows the results in a Windows Forms DataGrid. The UtilFilter made in the
 * constructor shares that connection, so filters stored through getFilterManager are read back by
 * fillDataGrid and appended to its query. Rows come back as an ArrayList of Hashtables keyed by
 * column name or alias. The static total methods need no database: they split a DataTable's Value
 * column by sign, with non-negative values counted as income and negative values as expense.
 */
using System;
using System.Resources;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;


namespace StarFinance {
	/// <summary>
	/// Summary description for UtilMain.
	/// </summary>
	public class UtilMain{
		/// <summary>
		/// Keys of the Hashtable returned by getTotalValues.
		/// </summary>
		public const string EXPENSE			= "Expense"; 
		public const string INCOME			= "Income"; 

		/// <summary>
		/// Column names used as Hashtable keys and as grid column names; they must match the names
		/// or aliases the queries return and the columns createTable builds from them.
		/// </summary>
		public const string DATE			= "Date"; 
		public const string VALUE			= "Value"; 
		public const string DESCRIPTION		= "Description"; 
		public const string CATEGORY		= "Category"; 
		public const string OPERATION_ID	= "OperationID"; 

		private DBConnect utDB; 
		private UtilFilter utFilter; 

		/// <summary>
		/// 
		/// </summary>
		/// <param name="dbConn"></param>
		public UtilMain( DBConnect dbConn ) {

			this.utDB = dbConn; 
			// The filter manager uses the same connection, so both read and write the same tables.
			this.utFilter = new UtilFilter( utDB ); 
		}

		/// <summary>
		///		Get data from datagrid and returns arrayList
		/// </summary>
		/// <param name="dgAux"></param>
		/// <returns>empty list - if datagrid have no rows
		///				if have rows - return DateTime | Description | Value | Category</returns>
		public ArrayList getDataFromGrid( DataGrid dgAux ) {

			ArrayList arFromGrid = new ArrayList() ; 
			// The grid's DataSource must be a DataTable, as fillDataGrid sets it, or this cast
			// throws; the empty table bound when there are no rows gives an empty list.
			DataTable auxDataTable = (DataTable)dgAux.DataSource; 

			for (int i = 0; i < auxDataTable.Rows.Count ; i++) {

				Hashtable hsAux = new Hashtable(); 
				DataRow drAux		= auxDataTable.Rows[i];  

				// Date, Description and Category are turned into strings by concatenation, and
				// Value is kept as the object the table holds, which after fillDataGrid is already
				// a formatted string.
				hsAux.Add( DATE, ""+drAux[DATE] ) ; 
				hsAux.Add( DESCRIPTION, ""+drAux[DESCRIPTION] ) ; 
				hsAux.Add( VALUE, drAux[VALUE] ) ; 
				hsAux.Add( CATEGORY, ""+drAux[CATEGORY] ) ; 
				
				arFromGrid.Add( hsAux ); 

			}

			return(  arFromGrid ); 
		}


		/// <summary>
		///		Return AccountName of specified account
		/// </summary>
		/// <param name="gidAccountID"></param>
		/// <returns></returns>
		public string getAccountName( Guid gidAccountID ) {

			string strSQL = "SELECT AccountName AN FROM FinanceAccount WHERE AccountID='" + gidAccountID +"'"; 
			ArrayList arData = utDB.consultQuery( strSQL ); 
			// Takes the first row without checking, so an unknown account id throws instead of
			// returning an empty name.
			return ( (Hashtable)arData[0] )["AN"].ToString(); 
		}

		/// <summary>
		///		Returns UtilFilter Object for Filter Managment 
		/// </summary>
		/// <returns></returns>
		public UtilFilter getFilterManager() {
			return( utFilter ); 
		}

	#region GENERIC METHODS
		/// <summary>
		///		Removes all opertions of account
		/// </summary>
		/// <param name="gidAccountID"></param>
		public void  removeAll( Guid gidAccountID ) {
			// Deletes only the operations; the account's stored filters are removed separately
			// through UtilFilter.removeAll.
			string sqlStr = @"DELETE FROM FinanceOperation WHERE AccountID = '" + gidAccountID +"'"; 
			utDB.executeQuery( sqlStr ); 
		}
	#endregion

	#region STATIS METHODS - get totals
		/// <summary>
		///		Get total incomes 
		/// </summary>
		/// <param name="dtAux"></param>
		/// <returns></returns>
		public static decimal getTotalIncomes( DataTable dtAux ) {

			decimal decAUX = new decimal( 0 ) ; 

			// A null table gives a total of zero.
			if( dtAux != null )
				for (int i = 0; i < dtAux.Rows.Count ; i++) {
					DataRow drAux = dtAux.Rows[ i ]; 
					decimal tmpAux	= Convert.ToDecimal( drAux [VALUE] ); 

					// Zero counts as income. For values 10, -4, 0 and -6, incomes total 10 and
					// expenses total -10.
					if( tmpAux >= new decimal( 0 ) )
						decAUX = decAUX+tmpAux; 
				}
	
			return( decAUX ); 
		}
		/// <summary>
		///		Get total expenses
		/// </summary>
		/// <param name="dtAux"></param>
		/// <returns></returns>
		public static decimal getTotalExpenses( DataTable dtAux ) {

			decimal decAUX = new decimal( 0 ) ; 

			if( dtAux != null )
				for (int i = 0; i < dtAux.Rows.Count ; i++) {
					DataRow drAux = dtAux.Rows[ i ]; 
					decimal tmpAux	= Convert.ToDecimal( drAux [VALUE] ); 

					if( tmpAux < new decimal( 0 ) )
						decAUX = decAUX+tmpAux; 
				}
			
			return(  decAUX ); 
		}
		/// <summary>
		///		Returns a HashTble with Incomes & Expenses
		/// </summary>
		/// <param name="dtAux"></param>
		/// <returns>Hashtable Keys: <code>EXPENSE INCOME</code></returns>
		public static Hashtable getTotalValues( DataTable dtAux ) {

			decimal decEXPAux = new decimal( 0 ); 
			decimal decINCAux = new decimal( 0 ); 


			// The expense total keeps its sign, so it is zero or negative.
			decEXPAux	= getTotalExpenses( dtAux ); 
			decINCAux	= getTotalIncomes( dtAux ); 

			Hashtable htAux = new Hashtable(); 
			htAux.Add( EXPENSE, decEXPAux ); 
			htAux.Add( INCOME, decINCAux ); 

			return( htAux ) ; 
		}
	#endregion

	#region OPERATION CRUD METHODS ( create, read, update, delete, ... 
		/// <summary>
		///		Returns Operation Date
		/// </summary>
		/// <param name="gidOperationID">UUID Identifier Account</param>
		/// <returns></returns>
		public DateTime getOperationDate( Guid gidOperationID ) {

			DateTime dtAUX; 

			string strSQL = "SELECT FIOP.Date FROM FinanceOperation FIOP WHERE OperationID='"
							+ gidOperationID 
							+"' "; 

			// Reads the value stored under the Date key of the first row and casts it to DateTime,
			// so a missing operation or a non-date value throws.
			dtAUX = (DateTime)((Hashtable)utDB.consultQuery( strSQL )[0])[DATE]  ; 

			return( dtAUX ); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier Account</param>
		/// <returns></returns>
		public int countOperations( Guid gidAccountID ) {

			string strSQL = "SELECT FIN.OperationID " 
							+" FROM FinanceOperation FIN " 
						    +" WHERE FIN.AccountID = '" 
							+gidAccountID 
							+"'"; 

			// Counts every operation of the account; stored filters are not applied here.
			return (utDB.consultQuery( strSQL ).Count); 
		}

		/// <summary>
		///		Removes Operation
		/// </summary>
		/// <param name="gidOperationID"></param>
		public void  removeData( Guid gidOperationID ) {

			string strSQL = @"DELETE FROM FinanceOperation WHERE OperationID = '" + gidOperationID +"' "; 
			utDB.executeQuery( strSQL ); 

		}
		/// <summary>
		///		Stores data according to passed arguments
		/// </summary>
		/// <param name="gidOperationID"></param>
		/// <param name="objData"></param>
		public void  updateData( Guid gidOperationID, DataObject objData ) {
		
			Guid gidAccountID = objData.AccountID; 
			// The category is looked up by name within this account, and the lookup throws if no
			// such category exists.
			Guid gidCategoryID = getCategoryIDFromCategoryName( objData.Category, gidAccountID ); 
			// Formats with en-US rules and no group separator, so 1234.5 becomes "1234.50", a
			// numeric literal with a dot and no commas.
			string strValue = UtilI18N.formatValueToUSLocation( objData.getValue() ); 


			// Value goes in without quotes as a number; the description has its single quotes
			// doubled by escapeSql.
			string strSQL = @"UPDATE FinanceOperation SET AccountID = '" + gidAccountID 
						+ @"', Description = '"			+ escapeSql( objData.Description )
						+ @"', Value ="			+ strValue
						+ @", CategoryID ='"		+ gidCategoryID
						+ @"', TypeOperation = '"	+ objData.TypeOperation
						+ @"', Date ='"				+ objData.Date 
						+ @"' WHERE OperationID ='" + gidOperationID+ "'"; 

			utDB.executeQuery( strSQL ); 
		}
		/// <summary>
		///		Adds data to storage
		/// </summary>
		/// <param name="objData"></param>
		public void addData( DataObject objData ) {

			string strSQL = ""; 

			// GET FIELDS //
			Guid gidAccountID = objData.AccountID; 
			Guid gidCategoryID = getCategoryIDFromCategoryName( objData.Category, gidAccountID ); 
			string strValue = UtilI18N.formatValueToUSLocation( objData.getValue() ); 


			// CREATES QUERY //
			strSQL = @"INSERT INTO FinanceOperation (OperationID, AccountID, Description, Value, CategoryID, TypeOperation, Date) ValueS ( NEWID(), '"
							+ gidAccountID  + @"','"				// AccountID
							+ escapeSql( objData.Description ) + @"', "	// Description
							+ strValue + @", '"						// Value
							+ gidCategoryID	+ @"', '"				// CategoryID
							+ objData.TypeOperation + @"', '"		// TypeOperation
							+ objData.Date + @"' )"; 				// Date

			utDB.executeQuery( strSQL ); 

		}

	#endregion

	#region PRIVATE METHODS
		/// <summary>
		///		Doubles single quotes of a text value for use in a query
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private static string escapeSql( string str ) {
			// "it's" becomes "it''s"; null is returned unchanged and concatenates as empty text.
			return( str == null ? null : str.Replace( "'", "''" ) ); 
		}

		/// <summary>
		///		Get AccountName from AccountID
		/// </summary>
		/// <param name="gidAccountID">UUID Account Identifyer</param>
		/// <returns></returns>
		private string getAccountNameFromAccountID( Guid gidAccountID ) {

			string strSQL = ""; 
			strSQL = @"SELECT AccountID, AccountName AName FROM FinanceAccount WHERE AccountID = '" + gidAccountID
				+ @"' "; 
			
			ArrayList arData = utDB.consultQuery( strSQL ); 
			// Like the other lookups here, assumes the query returns at least one row.
			Hashtable htAux = (Hashtable) arData[ 0 ]; 

			return( htAux["AName"].ToString() ); 
		}

		/// <summary>
		///		Returns CategoryName from Category ID
		/// </summary>
		/// <param name="gidCategoryID"></param>
		/// <returns></returns>
		private string getCategoryNameFromCategoryID( Guid gidCategoryID ) {

			string strSQL = ""; 
			strSQL = @"SELECT CategoryID CategoryID, CategoryName CName FROM FinanceCategory WHERE CategoryID = '"
				+ gidCategoryID
				+ @"' "; 
			
			ArrayList arData = utDB.consultQuery( strSQL ); 
			Hashtable htAux = (Hashtable) arData[ 0]; 

			return( htAux["CName"].ToString() ); 
		}

		/// <summary>
		///		Returns Category ID
		/// </summary>
		/// <param name="strCategoryName"></param>
		/// <param name="gidAccountID"></param>
		/// <returns></returns>
		private Guid getCategoryIDFromCategoryName( string strCategoryName, Guid gidAccountID ) {

			string strSQL = ""; 
			// Category names are only unique per account, so the account id is part of the match.
			strSQL = "SELECT CategoryID CID FROM FinanceCategory WHERE CategoryName = '" 
				+ escapeSql( strCategoryName ) 
				+ "' AND AccountID='" 
				+ gidAccountID +"' "; 
			
			ArrayList arData	= utDB.consultQuery( strSQL ); 
			Hashtable htAux		= (Hashtable) arData[ 0]; 

			// The cast needs the CID column to arrive as a Guid.
			return( (Guid)htAux["CID"] ); 
		}


		
	#endregion

	#region WINDOWS FORM DATAGRID METHODS
		///<summary>
		///		Gets all operations of account
		/// </summary>
		/// <param name="guidAccount"></param>
		public ArrayList getAllOperations( Guid guidAccount ) {

			// Joins on both CategoryID and AccountID so only the account's own categories match;
			// unlike fillDataGrid it also returns TypeOperation and applies no filters or
			// ordering.
			string	strQuery = @"SELECT FCAT.CategoryName Category, FIN.OperationID, FIN.Description, FIN.Value, FIN.Date, FIN.TypeOperation FROM FinanceOperation FIN, FinanceCategory FCAT WHERE FIN.AccountID = '"+ guidAccount + @"' AND FIN.CategoryID = FCAT.CategoryID AND FIN.AccountID = FCAT.AccountID"; 
			ArrayList arData	= utDB.consultQuery( strQuery ) ; 			
			
			return( arData ); 
		}

		/// <summary>
		///		Returns TableColumns Sizes considering most greatest string
		/// </summary>
		/// <param name="arData"></param>
		/// <returns></returns>
		private Hashtable getColumnSizes( ArrayList arData ) {

			// Starting widths in order Date, Value, Category, Description; Date is never widened.
			int[] intSizes = new int[4]{60,36, 55,68}; 

			if( arData != null ) {
				for (int i = 0; i < arData.Count; i++) {
					Hashtable hsAux	= (Hashtable)arData[i]; 
					// Six per character. A 20-character description gives 120, which replaces the
					// starting 68.
					int intSize		= 6; 
					object objValue, objCat, objDesc; 

					objValue	= hsAux[VALUE]; 
					if( objValue != null ) {
						// In fillDataGrid Value is already a formatted string here, so separators
						// count toward its length.
						int len		= objValue.ToString().Length*intSize; 
						if( len > intSizes[1] )
							intSizes[1]		= len; 
					}					

					objCat	= hsAux[CATEGORY]; 
					if( objCat != null ) {
						int len		= objCat.ToString().Length*intSize; 
						if( len > intSizes[2] )
							intSizes[2]		= len; 
					}

					objDesc	= hsAux[DESCRIPTION]; 
					if( objDesc != null) {
						int len		= objDesc.ToString().Length*intSize ; 
						if( len > intSizes[3] )
							intSizes[3]		= len; 
					}
					
				}
			}

			Hashtable htAux = new Hashtable(); 
			htAux.Add( DATE, intSizes[0] ); 
			htAux.Add( VALUE, intSizes[1] ); 
			htAux.Add( CATEGORY, intSizes[2] ); 
			htAux.Add( DESCRIPTION, intSizes[3] ); 
		
			return(htAux); 
		}

		/// <summary>
		///		Creates Table and shows it on the grid
		/// </summary>
		/// <param name="guidAccount"></param>
		/// <param name="auxDataGrid"></param>
		public void fillDataGrid( Guid guidAccount, DataGrid auxDataGrid, string orderBy) {

			UtilTable utTable	= new UtilTable(); 
			string strOrderBy	= ""; 
			// Matching ignores case; any other text leaves the query unordered. Date sorts newest
			// first and the rest ascend.
			switch ( orderBy.ToLower() ) {

				case "value":
						strOrderBy = " ORDER BY FIN.Value "; 
					break; 
				case "category":
						strOrderBy =" ORDER BY Category ";
					break; 
				case "description":
						strOrderBy =" ORDER BY FIN.Description ";
					break; 
				case "date":
						strOrderBy =" ORDER BY FIN.Date DESC ";
					break; 
				default:
					break; 
			}

			
			// Each stored filter begins with " AND ", so the concatenation extends the WHERE
			// clause directly; it is empty when the account has none.
			string strFilters	= utFilter.getFilters( guidAccount ); 
			string	strQuery	= @"SELECT FCAT.CategoryName Category," 
				+ @" FIN.OperationID, FIN.Description, FIN.Value, FIN.Date " 
				+" FROM FinanceOperation FIN, "
				+" FinanceCategory FCAT" 
				+ @" WHERE FIN.AccountID = '"+ guidAccount + @"' AND " 
				+" FIN.CategoryID = FCAT.CategoryID AND FIN.AccountID = FCAT.AccountID " 
				+ strFilters + strOrderBy; 

			
			// NUMBER FORMATING					
			ArrayList arData	= utDB.consultQuery( strQuery ) ; 
			// Value becomes a current-culture "N" string, so createTable makes that column a
			// string column.
			arData				= UtilI18N.formatNumbersArray( arData, VALUE ); 


			if( arData.Count != 0 ) {

				// createTable names its table "MainTable", which the styles below map to.
				DataTable dtAux		= utTable.createTable( arData ); 
				auxDataGrid.DataSource   = dtAux; 
				auxDataGrid.TableStyles.Clear(); 

				
				// CREATE JUST COLUMN TO HIDE IN DATAGRID
				DataGridTableStyle oTableStyle  = new DataGridTableStyle(); 
				oTableStyle.MappingName			= "MainTable";
				auxDataGrid.TableStyles.Add( oTableStyle ) ;


				// GET COLUMNS
				DataGridTableStyle auxTableStyle		= new DataGridTableStyle(); 
				auxTableStyle.MappingName				= "MainTable";
				auxTableStyle.GridColumnStyles.Add(oTableStyle.GridColumnStyles[ DATE ]);
				auxTableStyle.GridColumnStyles.Add(oTableStyle.GridColumnStyles[ DESCRIPTION ]);
				auxTableStyle.GridColumnStyles.Add(oTableStyle.GridColumnStyles[ VALUE ]);
				auxTableStyle.GridColumnStyles.Add(oTableStyle.GridColumnStyles[ CATEGORY ]);
				// Column to hide
				auxTableStyle.GridColumnStyles.Add(oTableStyle.GridColumnStyles[ OPERATION_ID ]);
				// The temporary style is removed before the final one is added, because the grid's
				// collection allows only one style per mapping name.
				auxDataGrid.TableStyles.Remove( oTableStyle ) ; 



				// SET COLUMNS
				GridColumnStylesCollection colStyles = auxTableStyle.GridColumnStyles; 
				Hashtable htColSizes		= getColumnSizes( arData ); 
				// Width zero hides the operation id while keeping it in each row.
				colStyles[ OPERATION_ID ].Width		=  0; 
				colStyles[ DATE ].Width		=  Int32.Parse( htColSizes[DATE].ToString() ) ; 
				colStyles[ DESCRIPTION ].Width=  Int32.Parse( htColSizes[DESCRIPTION].ToString() ); 
				colStyles[ VALUE ].Width		=  Int32.Parse( htColSizes[VALUE].ToString() ); 
				colStyles[ CATEGORY ].Width	=  Int32.Parse( htColSizes[CATEGORY].ToString() ); 
				
				auxDataGrid.TableStyles.Add( auxTableStyle );
			} else {

				// With no rows the grid is bound to an empty table and keeps whatever table styles
				// it had.
				DataTable dtAux = new DataTable(); 
				auxDataGrid.DataSource = dtAux; 
			}

			// Row headers are hidden in both cases.
			auxDataGrid.RowHeadersVisible = false;

		}
		
		
		

	#endregion

	}

}
