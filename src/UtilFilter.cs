using System;
using System.Collections;
using System.Resources;
using System.Data.SqlServerCe;



namespace StarFinance {
	/// <summary>
	/// Summary description for UtilFilter.
	/// </summary>
	public class UtilFilter {
				
		/// <summary>
		/// Filter type codes stored in FilterType; a date range and a starting date are kept
		/// exclusive by removeDateFilters, so at most one of the two exists per account.
		/// </summary>
		public const string FILTER_DATE_RANGE		= "DTR";
		public const string FILTER_DATE_STARTING	= "DTS";
		
		/// <summary>
		/// Column aliases used in the SELECTs below; hashtable rows from consultQuery are read back
		/// by these keys, so an alias and its constant must match.
		/// </summary>
		public const string FILTER_DATA 	= "FD";
		public const string FILTER_TYPE 	= "FT";
		public const string FILTER_ID	 	= "FID";

		private DBConnect utDB	= null; 

		/// <summary>
		/// 
		/// </summary>
		public UtilFilter( DBConnect dbConn ) {
			utDB	= dbConn; 
		}

		#region PERSISTENCE - remove filter & filters
		/// <summary>
		///		Removes a filter 
		/// </summary>
		/// <param name="gidAccountID">UUID Account Identifier</param>
		/// <param name="fltType">Filter Type to Store</param>
		public void remove( Guid gidAccountID, string fltType ) {

			// Removing a filter type that is not stored deletes nothing and is not an error.
			string strSQL = "DELETE FROM FinanceFilter WHERE AccountID = '"
							+ gidAccountID
							+ "' AND FilterType = '"
							+ fltType
							+ "' "; 
			utDB.executeQuery( strSQL ); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="gidAccountID">UUID Account Identifier</param>
		public void removeAll( Guid gidAccountID ) {
			string strSQL = @"DELETE FROM FinanceFilter WHERE AccountID = '" + gidAccountID +"'"; 
			utDB.executeQuery( strSQL ); 
		}

		#endregion

		#region PERSISTENCE - store filter
		/// <summary>
		///		Stores a filter 
		/// </summary>
		/// <param name="gidAccountID">UUID Account Identifier</param>
		/// <param name="fltType">Filter Type to Store</param>
		/// <param name="fltData">Filter Data to Store</param>
		public void store( Guid gidAccountID, string fltType, string fltData  ) {
			
			string strSQL = ""; 
			// exists runs its own SELECT before the write, so one account holds at most one row
			// per filter type as long as all writes go through store.
			if( this.exists( gidAccountID,fltType) ) {
				
				// update
				strSQL= "UPDATE FinanceFilter SET FilterData ='" 
						+ fltData
						+ "' WHERE AccountID ='" 
						+ gidAccountID 
						+ "' AND FilterType = '"
						+ fltType 
						+ "'"; 
			} else {
				
				// insert
				strSQL = @"INSERT INTO FinanceFilter ( FilterID, AccountID, FilterType, FilterData ) ValueS ( NEWID(), '"
							+ gidAccountID	+ @"','"					
							+ fltType 		+ @"', '"				
							+ fltData 		+ @"' )"; 
			}

			// fltData is written inside single quotes as is, so date filter text stores its
			// literals in double quotes; getFilter and getFilters turn them back into single
			// quotes on read.
			utDB.executeQuery( strSQL ); 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="gidAccountID">UUID Account Identifier</param>
		/// <param name="fltType">Filter Type</param>
		/// <returns></returns>
		public bool exists( Guid gidAccountID, string fltType ) {
			bool exists = false; 

			// Only row count matters; null or an empty list both mean absent.
			string strSQL = "SELECT FilterType FROM FinanceFilter WHERE AccountID = '"  
							+ gidAccountID
							+ "' AND FilterType = '"
							+ fltType
							+ "' "; 
			ArrayList arData =  utDB.consultQuery( strSQL ); 
			if( arData != null && arData.Count != 0 )
				exists = true; 
			return(exists); 
		}
		#endregion
		
		#region GENERIC METHODS - set DateRange / Start
		/// <summary>
		///		Set a Filter with UUID and Dates
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier of Account</param>
		/// <param name="dtFrom">Date ( from user datagrid )</param>
		/// <param name="dtTo">Date ( to user datagrid )</param>
		public void setDateRange( Guid gidAccountID, DateTime dtFrom, DateTime dtTo ) {

			// REMOVE DATE FILTERS 
			this.removeDateFilters( gidAccountID );

			// create filter string data
			string strFltData = " AND FIN.Date BETWEEN " 
				+ "\""+UtilI18N.getDateYMD( dtFrom )
				+ "\" AND "
				+ "\""+UtilI18N.getDateYMD( dtTo )
				+ "\" ";

			// store filter 
			store( gidAccountID, FILTER_DATE_RANGE , strFltData ); 
		}
		/// <summary>
		///		
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier of Account</param>
		/// <param name="dt">Date ( start user datagrid )</param>
		public void setDateStarting( Guid gidAccountID, DateTime dt ) {

			// REMOVE DATE FILTERS 
			this.removeDateFilters( gidAccountID );

			// create filter string data
			string strFltData = " AND FIN.Date >= "	+ "\"" + UtilI18N.getDateYMD( dt ) + "\" ";
			
			// store filter 
			store( gidAccountID, FILTER_DATE_STARTING, strFltData ); 
		}

		/// <summary>
		///		Removes Existing Date Filters if exists
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier of Account</param>
		public void removeDateFilters( Guid gidAccountID ) {
			remove( gidAccountID, FILTER_DATE_RANGE ); 
			remove( gidAccountID, FILTER_DATE_STARTING ); 
		}
		#endregion
		
		#region GENERIC QUERY METHODS  - getFilters & getFilter
		/// <summary>
		///		Returns a String with filters structure for query, Strigs with space chars!  
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier of Account</param>
		/// <returns>Empty string if no filters ; not empty string if have filters</returns>
		public string getFilters( Guid gidAccountID ) {
			
			// Stays empty when there are no rows, so the caller's query runs unfiltered.
			string strFilters = ""; 
			
			string strSQL = "SELECT FilterData FD FROM FinanceFilter WHERE AccountID ='" + gidAccountID + "'" ; 
			ArrayList arData = utDB.consultQuery( strSQL ); 

			if( arData != null ){
				// Fragments are joined in the order the database returns them; each starts with "
				// AND ", so any order gives a valid clause.
				for (int i = 0; i < arData.Count; i++) {
					Hashtable hsAux = (Hashtable)arData[i]; 
					strFilters		+= hsAux[FILTER_DATA].ToString(); 
				}
			}

			// Double quotes are only the storage form of the date literals; the SQL needs single
			// quotes.
			strFilters = strFilters.Replace("\"","'"); 
			return( strFilters );
		}


		/// <summary>
		///		Returns a String with filter structure for query ( MAX 1 ROW  ) -- WHERE CAUSE LIKE don't  works
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier of Account</param>
		/// <param name="fltType">Filter Type <see cref="UtilFilter"/> </param>
		/// <returns>
		/// <list type="table">
		///		<item type="test">
		///			if non existance then return empty string
		///		</item>
		///		<item type="test">
		///			if exists then return not empty string
		///		</item>
		/// </list>
		/// </returns>
		public string getFilter( Guid gidAccountID, string fltType ) {
			string strFltData = ""; 

			string strSQL = "SELECT FilterData FD FROM FinanceFilter WHERE AccountID ='" 
							+ gidAccountID 
							+ "' AND FilterType='" 
							+ fltType 
							+ "' "; 


			ArrayList arData = utDB.consultQuery( strSQL ); 

			// Only the first row is read; store keeps one row per type.
			if( arData != null && arData.Count>0 ){
				Hashtable hsAux = (Hashtable)arData[0];
				strFltData		= hsAux[FILTER_DATA].ToString(); 
			}

			if( !strFltData.Equals("") )
				strFltData = strFltData.Replace("\"","'"); 

			return(strFltData); 
		}

		/// <summary>
		///		Returns ArrayList with keys : FID, FT, FD ( filter structures( FilterID, FilterType, FilterData )
		/// </summary>
		/// <param name="gidAccountID">UUID Identifier of Account</param>
		/// <returns></returns>
		public ArrayList getArrayFilters( Guid gidAccountID ) {

			// Returns the raw consultQuery result, which may be null; callers check it.
			string strSQL = "SELECT FilterID FID, FilterType FT, FilterData FD FROM FinanceFilter WHERE AccountID ='" + gidAccountID + "'" ; 
			ArrayList arData = utDB.consultQuery( strSQL ); 
			return( arData ); 
		}
		
		#endregion
	}
}
