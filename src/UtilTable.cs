/*
 * Turns an ArrayList of Hashtables into a DataTable named "MainTable", one row per Hashtable.
 * Columns and their types are read from the first Hashtable's keys and value types; later rows are
 * read using those same keys. DateTime values are stored as short date strings in string columns,
 * so the table holds text where the data held dates.
 */
using System;
using System.Collections;
using System.Data; 
using System.Windows.Forms;

namespace StarFinance {
	/// <summary>
	/// Summary description for UtilTable.
	/// </summary>
	public class UtilTable {
		/// <summary>
		/// 
		/// </summary>
		public UtilTable() {
			
		}

		/// <summary>
		///		Creates a table with infomation in the ArrayList ( deduces keys and types )
		/// </summary>
		/// <param name="infoArList"></param>
		/// <returns></returns>
		public DataTable createTable( ArrayList infoArList ) {

			// The name must match the MappingName that fillDataGrid gives its styles.
			DataTable auxDataTable = new DataTable("MainTable"); 
			int intRows = infoArList.Count; 
			
			
			if( intRows != 0 ) {
				
				// Only the first row decides the columns, in the Hashtable's enumeration order
				// rather than insertion order.
				ArrayList arrHashKeys = getKeysAndTypesFromHashtable( (Hashtable)infoArList[ 0 ] ); 
				int intCol = arrHashKeys.Count;

				if( intCol != 0 ) {

					for (int i = 0; i < intCol; i++) {
						ArrayList tmpAux = (ArrayList) arrHashKeys[i] ; 
						DataColumn auxCol = new DataColumn(); 
						
						// A DateTime column is declared as string because its cells get
						// ToShortDateString text below.
						if( tmpAux[ 1 ].ToString().Equals( "System.DateTime" ) ) {
							auxCol.DataType   = typeof( string ); 
						} else 
							auxCol.DataType   = System.Type.GetType( tmpAux[ 1 ].ToString() ) ; 
							
						auxCol.ColumnName = tmpAux[ 0 ].ToString(); 
						auxCol.ReadOnly   = false; 
						
						auxDataTable.Columns.Add( auxCol ); 
					}

					for (int i = 0; i < intRows; i++) {
						DataRow auxDataRow	= auxDataTable.NewRow() ; 
						Hashtable auxHash	= (Hashtable)infoArList[i] ; 

						for (int j = 0; j < intCol; j++) {

							ArrayList arKeyType = (ArrayList)arrHashKeys[j] ;
							if( arKeyType[1].Equals( "System.DateTime" ) )
								auxDataRow[arKeyType[0].ToString()]			= ((DateTime)auxHash[arKeyType[0].ToString()]).ToShortDateString() ; 
							else
								auxDataRow[arKeyType[0].ToString()]			= auxHash[arKeyType[0].ToString()] ; 
						}

						auxDataTable.Rows.Add( auxDataRow ); 

					}
				}
			}

			return( auxDataTable ); 
		}

		/// <summary>
		///		Deduce Keys
		/// </summary>
		/// <param name="auxHash"></param>
		/// <returns></returns>
		public ArrayList getKeysAndTypesFromHashtable( Hashtable auxHash ) {
			
			ArrayList arrHashKeys	= new ArrayList() ; 
			ICollection keyCol		= auxHash.Keys; 

			foreach ( object o in keyCol ) {

				ArrayList arKeyType		= new ArrayList() ; 
				// Each entry holds exactly the key then the value's type name.
				arKeyType.Capacity	= 2 ; // 2 fixed element ( Key & Type ) 
				string strKey	= o.ToString() ; 

				arKeyType.Add( strKey ) ; 
				// Every value in the first row must be non-null, since GetType is called on it.
				arKeyType.Add( auxHash[strKey].GetType().ToString() ); 

				arrHashKeys.Add( arKeyType ); 
			}
			
			return( arrHashKeys ); 
		}
	}
}
