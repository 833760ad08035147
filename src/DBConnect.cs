/*
 * Wraps one SQL Server CE connection held in the shared conn field. The constructor with arguments
 * or dbValid builds a connection string from a database name and an optional password and stores
 * the connection there. After that, open, close, executeQuery and consultQuery all act on that
 * same field, and consultQuery turns a result set into a list of column-name-to-value tables.
 * syncDB, createDB and compactDB work on files under the application path through their own
 * replication, engine or connection objects. dbValid returns false on SqlCeException and compactDB
 * lets it propagate; the other methods show it in a message box instead of throwing it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections;

namespace StarFinance
{
	
	public class DBConnect
	{
		/// <summary>
		/// The constructor with arguments or dbValid must assign this before open, close,
		/// executeQuery or consultQuery is called, because each of those uses it directly.
		/// </summary>
		SqlCeConnection conn = null;
		/// <summary>
		/// Constructor vacío
		/// </summary>
		public DBConnect()
		{
		}
		/// <summary>
		/// Constructor de conexión
		/// </summary>
		/// <param name="dbName">Nombre de la base de datos</param>
		/// <param name="user">Usuario de la base de datos</param>
		/// <param name="password">Password de la conexión con la base de datos</param>
		public DBConnect(string dbName, string user, string password)
		{
			try 
			{
				// Example: dbName "fin.sdf" with password "pw" gives Data Source = fin.sdf;
				// password='pw'. An empty password leaves the password clause out.
				string strConn = "Data Source = " + dbName;
				
				
				// password must not be null: Equals is called on it, and the resulting
				// NullReferenceException is not a SqlCeException, so this catch does not handle
				// it.
				if (!password.Equals(""))
					strConn = strConn + "; password='" + password +"'";
				
				conn = new SqlCeConnection(strConn);
				conn.ConnectionString = strConn;
				conn.Open();
			} 
			catch (SqlCeException ex) 
			{
				// Only the message is shown. conn keeps the unopened connection, so queries fail
				// until open succeeds.
				MessageBox.Show(ex.Message,"SQL Exception");
			}
		}
		/// <summary>
		/// Metodo que comprueba si el nombre de usuario y contraseña es correcto para abrir el fichero
		/// </summary>
		/// <param name="dbName"></param>
		/// <param name="user"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public  bool dbValid(string dbName, string user, string password)
		{
            
            try
            {
                    string strConn = "Data Source = " + dbName;
				
				
                    if (!password.Equals(""))
                        strConn = strConn + "; password='" + password +"'";
				    // Assigning here replaces whatever connection the field held before, including
				    // one opened by the constructor.
				    conn = new SqlCeConnection(strConn);
                    conn.ConnectionString = strConn;
                    conn.Open();
				}
            catch (SqlCeException)
            {
                // Returning false leaves conn holding the new, unopened connection.
                return false;
            }
		    // The test connection is closed before true is returned, so the caller must call open
		    // before running queries on conn.
		    conn.Close();
		    return true;
		}

		/// <summary>
		/// Cierre de una conexión
		/// </summary>
		public void close()
		{
			try 
			{
				conn.Close();
			} 
			catch (SqlCeException ex) 
			{
				MessageBox.Show(ex.Message,"SQL Exception");
			}
		}
		/// <summary>
		/// Apertura de una conexión
		/// </summary>
		public void open()
		{
			try 
			{
				// Reopens the same conn, for example after close or after dbValid has closed it.
				conn.Open();
			} 
			catch (SqlCeException ex) 
			{
				MessageBox.Show(ex.Message,"SQL Exception");
			}		
		}
		/// <summary>
		/// Ejecuta un update, insert o delete sobre la base de datos
		/// </summary>
		/// <param name="strQuery"></param>
		public void executeQuery(string strQuery) 
		{
			try 
			{
				// conn must already be open. The affected-row count returned by ExecuteNonQuery is
				// discarded.
				SqlCeCommand cmd = conn.CreateCommand();
				cmd.CommandText = strQuery;
				cmd.ExecuteNonQuery();
			}
			catch (SqlCeException e) 
			{
				// The message is shown; the statement's effect is lost and execution continues.
				MessageBox.Show(e.Message, "SQL Exception");
				
			}
		}
		/// <summary>
		/// Ejecuta una query sobre la base de datos
		/// </summary>
		/// <param name="strQuery"></param>
		/// <returns></returns>
        public ArrayList consultQuery(string strQuery) 
        {
            // Enumero e inicializo los datatype de los register
            Hashtable numTypes = new Hashtable(22);
 
            // Maps the reader's field type names to the case numbers of the switch below. A type
            // missing from this table looks up as null and falls to the default case.
            numTypes.Add("System.Int16",0); 
            numTypes.Add("System.Int32",1); 
            numTypes.Add("System.Int64",2); 
            numTypes.Add("System.Decimal",3); 
            numTypes.Add("System.String",4); 
            numTypes.Add("System.DateTime",5); 
            numTypes.Add("System.Double",6); 
            numTypes.Add("System.Single",7); 
            numTypes.Add("System.Byte[]",8); 
            numTypes.Add("System.Guid",9); 


            ArrayList v = new ArrayList(); // Declaración donde se guarda la información de una select
            SqlCeDataReader dreader = null;
            try 
            {
                SqlCeCommand cmd = conn.CreateCommand();
                cmd.CommandText = strQuery;
                dreader = cmd.ExecuteReader();
                // FieldCount counts columns, not rows. A statement returning no columns makes the
                // method return null, while a select with columns but no rows returns an empty
                // list.
                int cantidadRegistros = dreader.FieldCount;
                if (cantidadRegistros != 0) 
                { 
                    ArrayList trad = new ArrayList(); // trad guarda los nombres de los registros 

                    // descarga información sobre los campos
                    DataTable schemaTable = dreader.GetSchemaTable();
                    DataRowCollection drc = schemaTable.Rows;
                    for (int i=0; i < cantidadRegistros ; i++ ) 
                    { 
                        // Row i of the schema table describes column ordinal i, so trad[i] becomes
                        // the key for reader column i.
                        DataRow dr = drc[i]; 
                        trad.Add(dr["ColumnName"].ToString()); 
                    } 
			
   
                
                    // Each row becomes one Hashtable keyed by column name. Example: selecting
                    // AccountID and AccountName where AccountName is NULL yields a table holding
                    // only "AccountID", mapped to a Guid.
                    while (dreader.Read()) 
                    {
                        Hashtable h = new Hashtable();
                        for (int i=0; i < cantidadRegistros ; i++ ) 
                        {
                            // NULL columns get no key at all, so callers must test for a missing
                            // key rather than for a DBNull value.
                            if(!dreader.IsDBNull(i)) 
                            {
                                // Añadimos las claves con sus respectivos valores
                                object registro = new Object();
                                object tipo = numTypes[dreader.GetFieldType(i).ToString()];
                                // Int16 values are stored as int; Int64 values stay long, so none
                                // outside the Int32 range is cut.
                                switch(tipo == null ? -1 : (int)tipo) 
                                { 
                                    case 0: 
                                    {
                                        registro = (int)dreader.GetInt16(i); 

                                        break; 
                                    } 
                                    case 1: 
                                    {
                                        registro = dreader.GetInt32(i); 
                                        break; 
                                    } 
                                    case 2: 
                                    { 
                                        registro = dreader.GetInt64(i); 
                                        break; 
                                    } 
                                    case 3: 
                                    { 
                                        registro = dreader.GetDecimal(i); 
                                        break; 
                                    } 
                                    case 4: 
                                    { 
                                        registro = dreader.GetString(i); 
                                        break; 
                                    } 
                                    case 5: 
                                    { 
                                        registro = dreader.GetDateTime(i); 
                                        break; 
                                    } 
                                    case 6: 
                                    { 
                                        registro = dreader.GetDouble(i); 
                                        break; 
                                    } 
                                    case 7: 
                                    { 
                                        registro = dreader.GetFloat(i); 
                                        break; 
                                    } 
                                    case 8: 
                                    { 
                                        // Binary columns are read through GetValue, which returns
                                        // the value as an object.
                                        registro = dreader.GetValue(i); 
                                        break; 
                                    } 
                                    case 9: 
                                    { 
                                        registro = dreader.GetGuid(i); 
                                        break; 
                                    } 
                                    default: 
                                    { 
                                        // After the message, registro is still the plain object
                                        // created above, and that object is what gets stored under
                                        // the column name.
                                        MessageBox.Show("Type not identified", dreader.GetFieldType(i).ToString()); 
                                        break; 
                                    } 
                                }
                                // Column names must be unique in the select, because Hashtable.Add
                                // throws ArgumentException on a repeated key and only
                                // SqlCeException is caught here.
                                h.Add(trad[i], registro);
                            }
                        }
                    
                        v.Add(h);
                    
                    }
                }
                else 
                {
                    v = null;
                } 
            }

            catch (SqlCeException ex) 
            {
                // After an error, v still holds the rows already added (possibly none), so the
                // caller receives that list rather than null.
                MessageBox.Show(ex.Message,"SQL Exception");
		    }
            finally
            {
                // The reader is closed here after success and after an error alike.
                if (dreader != null)
                    dreader.Dispose();
            }
            return v;
        }

        public void syncDB(
            string strNetUrl, 
            string strNetLogin, 
            string strNetPass, 
            string strPublisher, 
            string strPublisherDB, 
            string strPublisherLogin, 
            string strPublisherPass, 
            string strPublication,
            string strSubscriber, 
            string strLocalDB, 
            string strLocalDBPass) 
        {
            SqlCeReplication repl = null;
            try 
            {
                // Sets up SqlCeReplication with the web agent URL and credentials, the publisher
                // server, database, login and publication, and the subscriber name, then runs
                // Synchronize once.
                repl = new SqlCeReplication();
                // Parameters for replication.
                repl.InternetUrl = strNetUrl;
                repl.InternetLogin = strNetLogin;
                repl.InternetPassword = strNetPass;
                repl.Publisher = strPublisher; // IIS Servername 
                repl.PublisherDatabase = strPublisherDB; 
                repl.PublisherLogin = strPublisherLogin; 
                repl.PublisherPassword = strPublisherPass;
                repl.Publication = strPublication; // Publication Name
                repl.Subscriber = strSubscriber; // Device ID 

                // strLocalDB is appended directly to the string getAppPath returns. The password
                // clause is added only when strLocalDBPass is non-empty, and strLocalDBPass must
                // not be null.
                String strConn = "Data Source = " + WindowHelper.getAppPath() + strLocalDB;
                if (!strLocalDBPass.Equals(""))
                    strConn = strConn + ";password='" + strLocalDBPass +"'";  // Database password

                // Puts the provider name in front of the data source and password built above.
                repl.SubscriberConnectionString = 
                    "Provider=Microsoft.SQLSERVER.OLEDB.CE.2.0;" + strConn;  // SQL connectionstring 
                repl.Synchronize();
            }
            catch (SqlCeException merr) {
				MessageBox.Show(merr.Message, "SQL Exception");
            }
            finally {
                // Dispose runs both after a successful synchronization and after a reported error.
                repl.Dispose();
            }

        }

        public void createDB(string strDBName, string strUser, string strPass) {
            SqlCeEngine eng = null;
            SqlCeConnection newConn = null;
            try {
            // The database file is created under the application folder. A separate connection
            // then builds the schema; the shared conn field is not used.
            string path = WindowHelper.getAppPath();

            String strFile = path + strDBName;
            eng = new SqlCeEngine("Data Source = " + strFile + "; password='" + strPass +"';");
            eng.CreateDatabase();
            // Instancio la conexión
                
            newConn = new SqlCeConnection("Data Source = " + strFile + "; password='" + strPass +"'; encrypt=TRUE;"); 

            newConn.Open(); 
            // Creo las tablas

            SqlCeCommand cmd;
            // One command object is reused, with CommandText changed before each ExecuteNonQuery.
            // FINANCEACCOUNT is created first because the category, operation and filter tables
            // declare foreign keys to it, and FINANCECATEGORY must exist before FINANCEOPERATION
            // refers to it.
            cmd = newConn.CreateCommand();
            // Creo la tabla Cuenta 
            cmd.CommandText = 
                "create table FINANCEACCOUNT (" + 
                "AccountID uniqueidentifier not null, " +
                "AccountName NVARCHAR(20), " +
                "AccountPassword NVARCHAR(20), " +
                "AutoOpenStatus NCHAR(1), " +
                "primary key (AccountID)" +
                ")";
            cmd.ExecuteNonQuery();

            // Creo la tabla Categoria
            cmd.CommandText = 
                "create table FINANCECATEGORY (" + 
                "CategoryID uniqueidentifier not null, " +
                "AccountID uniqueidentifier not null, " +
                "CategoryName NVARCHAR(20), " +
                "primary key (CategoryID), " + 
                "foreign key (AccountID) references FINANCEACCOUNT (AccountID)" + 
                ")"; 
            cmd.ExecuteNonQuery();
            cmd.CommandText = "create  index CATACC_FK on FINANCECATEGORY (AccountID ASC)";
            cmd.ExecuteNonQuery();


            // Creo la tabla Operacion
            cmd.CommandText =
                "create table FINANCEOPERATION (" + 
                "OperationID uniqueidentifier not null, " +
                "AccountID uniqueidentifier not null, " +
                "CategoryID uniqueidentifier not null, " +
                "Description NVARCHAR(50), " + 
                "Value Money, " + 
                "TypeOperation NCHAR(1), " +
                "Date DATETIME, " +
                "primary key (OperationID), " +
                "foreign key (AccountID) references FINANCEACCOUNT (AccountID), " + 
                "foreign key (CategoryID) references FINANCECATEGORY (CategoryID) " + 
                ")";
            cmd.ExecuteNonQuery();
            // Each AccountID foreign-key column gets an ascending index. FINANCEOPERATION's
            // CategoryID column gets none.
            cmd.CommandText = "create  index OPACC_FK on FINANCEOPERATION (AccountID ASC)";
            cmd.ExecuteNonQuery();


    
            //Creo la tabla Filtros
            cmd.CommandText =
                "create table FINANCEFILTER (FilterID uniqueidentifier not null, "
                + "AccountID uniqueidentifier not null, "
                + "FilterType NVARCHAR(30), "
                + "FilterData NTEXT, " 
                + "primary key (FilterID), "
                + "foreign key (AccountID) references FINANCEACCOUNT (AccountID)"
                + ")";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "create  index FILTERACC_FK on FINANCEFILTER (AccountID ASC)";
            cmd.ExecuteNonQuery();

            // Creo la tabla Control
            cmd.CommandText =
                "create table FINANCECONTROL (" +
                "ControlID uniqueidentifier not null, " +
                "Property NVARCHAR(30), " +
                "PropertyValue NTEXT, " +
                "primary key (ControlID)" +
                ")";
            cmd.ExecuteNonQuery();
            // FINANCECONTROL holds property/value pairs. One row is seeded here, keyed by NEWID().
            cmd.CommandText =
                "INSERT INTO FinanceControl ( " +
                "ControlID, " +
                "Property, " +
                "PropertyValue" +
                ") ValueS ( " +
                "NEWID(), " +
                "'IntVer', " +
                "'2005.0.4' " +
                ")";   
            cmd.ExecuteNonQuery();

            } 
            catch (SqlCeException e) {
                 // If a statement fails, the steps before it are kept: the file and any tables
                 // already created stay in place, and the remaining statements are skipped.
                 MessageBox.Show(e.Message,"SQL Exception");
            }
            finally {
                // The engine and connection are released after success and after an exception alike.
                if (eng != null)
                    eng.Dispose();
                // The engine is disposed and newConn is closed whether creation succeeded or not.
                if (newConn != null)
                    newConn.Close();
            }
        }

       public static void compactDB(string strDBName,string strUser,string strPass) 
        {
            // Compacts by writing a copy to a temporary file in the same folder and swapping it
            // in. Nothing here catches the errors Compact throws, so a SqlCeException reaches the
            // caller.
            string path = WindowHelper.getAppPath();
            string strFile = path + strDBName;
            SqlCeEngine eng = new SqlCeEngine("Data Source = " + strFile + "; password='" + strPass +"';");  // Instantiate the Engine.             

			string strTempFile = path + "tempALFA.sdf";
			try {
				// A temp file left from an earlier run is removed so that Compact writes a new
				// file. Any failure of this delete, such as the file not existing, is ignored.
				System.IO.File.Delete( strTempFile );
			} catch ( System.Exception ){}

		
			// The compacted copy is written encrypted with the same password as the source.
			string strConn = "Data Source = " + strTempFile + "; password='" + strPass +"'; encrypt=TRUE";
			try {
				eng.Compact( strConn ); // Compact Database.     
			} finally {
				// If Compact throws, the engine is still disposed, and the original file stays
				// untouched because the delete and move below are skipped.
				eng.Dispose();
			}
			// The original is deleted first because File.Move does not overwrite an existing file.
			System.IO.File.Delete( strFile );        
			System.IO.File.Move(strTempFile, strFile);
        }
	}
}
