// Replacement for System.Data.SqlServerCe (SQL Server CE, which can't be had on Linux).
// Only the members the program calls, handing the real work on to SQLite through
// Mono.Data.Sqlite. The password and encrypt settings of a connection string are accepted
// and not applied: the databases are plain SQLite files. SqlCeReplication is a plain
// stand-in for merge replication with a SQL Server publisher, a server that can't be had.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeException : Exception
	{
		public SqlCeException(string message, Exception inner) : base(message, inner)
		{
		}

		internal static SqlCeException From(SqliteException e)
		{
			return new SqlCeException(e.Message, e);
		}
	}

	/// <summary>SQL Server CE's NEWID(): a new Guid as text.</summary>
	[SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
	internal class NewIdFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return Guid.NewGuid().ToString();
		}
	}

	public class SqlCeConnection : IDisposable
	{
		private string connectionString;
		private SqliteConnection conn;

		static SqlCeConnection()
		{
			SqliteFunction.RegisterFunction(typeof(NewIdFunction));
		}

		public SqlCeConnection(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		/// <summary>
		/// The file named by "Data Source" in a connection string, with the '\' separators the
		/// program writes mapped to '/'.
		/// </summary>
		internal static string DataSource(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
					return part.Substring(eq + 1).Trim().Replace('\\', '/');
			}
			throw new SqlCeException("No Data Source in the connection string", null);
		}

		internal static SqliteConnection OpenFile(string file)
		{
			SqliteConnection c = new SqliteConnection("Data Source=" + file);
			try
			{
				c.Open();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
			return c;
		}

		public void Open()
		{
			string file = DataSource(connectionString);
			if (!File.Exists(file))
				throw new SqlCeException("The database file cannot be found: " + file, null);
			Close();
			conn = OpenFile(file);
		}

		public void Close()
		{
			if (conn != null)
				conn.Dispose();
			conn = null;
		}

		public void Dispose()
		{
			Close();
		}

		public SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand(this);
		}

		internal SqliteConnection Inner
		{
			get
			{
				if (conn == null)
					throw new InvalidOperationException("The connection is not open.");
				return conn;
			}
		}
	}

	public class SqlCeCommand
	{
		private SqlCeConnection connection;
		private string commandText;

		internal SqlCeCommand(SqlCeConnection connection)
		{
			this.connection = connection;
		}

		public string CommandText
		{
			get { return commandText; }
			set { commandText = value; }
		}

		private SqliteCommand create()
		{
			SqliteCommand cmd = connection.Inner.CreateCommand();
			cmd.CommandText = commandText;
			return cmd;
		}

		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand cmd = create())
					return cmd.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
		}

		public SqlCeDataReader ExecuteReader()
		{
			try
			{
				return new SqlCeDataReader(create().ExecuteReader());
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
		}
	}

	public class SqlCeDataReader : IDisposable
	{
		private SqliteDataReader reader;

		internal SqlCeDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public int FieldCount { get { return reader.FieldCount; } }

		/// <summary>One row a result column, with its name under "ColumnName".</summary>
		public DataTable GetSchemaTable()
		{
			DataTable schema = new DataTable("SchemaTable");
			schema.Columns.Add("ColumnName", typeof(string));
			for (int i = 0; i < reader.FieldCount; i++)
				schema.Rows.Add(new object[] { reader.GetName(i) });
			return schema;
		}

		public bool Read()
		{
			try
			{
				return reader.Read();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
		}

		public bool IsDBNull(int i) { return reader.IsDBNull(i); }
		public Type GetFieldType(int i) { return reader.GetFieldType(i); }
		public short GetInt16(int i) { return reader.GetInt16(i); }
		public int GetInt32(int i) { return reader.GetInt32(i); }
		public long GetInt64(int i) { return reader.GetInt64(i); }
		public decimal GetDecimal(int i) { return reader.GetDecimal(i); }
		public string GetString(int i) { return reader.GetString(i); }
		public DateTime GetDateTime(int i) { return reader.GetDateTime(i); }
		public double GetDouble(int i) { return reader.GetDouble(i); }
		public float GetFloat(int i) { return reader.GetFloat(i); }
		public object GetValue(int i) { return reader.GetValue(i); }
		public Guid GetGuid(int i) { return reader.GetGuid(i); }

		public void Dispose()
		{
			reader.Dispose();
		}
	}

	public class SqlCeEngine : IDisposable
	{
		private string connectionString;

		public SqlCeEngine(string connectionString)
		{
			this.connectionString = connectionString;
		}

		/// <summary>Makes a new empty database; the file must not exist yet.</summary>
		public void CreateDatabase()
		{
			string file = SqlCeConnection.DataSource(connectionString);
			if (File.Exists(file))
				throw new SqlCeException("The database file already exists: " + file, null);
			SqlCeConnection.OpenFile(file).Dispose();
		}

		/// <summary>Writes a compacted copy of the database to destination's Data Source.</summary>
		public void Compact(string destination)
		{
			using (SqlCeConnection source = new SqlCeConnection(connectionString))
			{
				source.Open();
				SqliteCommand cmd = source.Inner.CreateCommand();
				cmd.CommandText = "VACUUM INTO @file";
				cmd.Parameters.Add(new SqliteParameter("@file", SqlCeConnection.DataSource(destination)));
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					throw SqlCeException.From(e);
				}
				finally
				{
					cmd.Dispose();
				}
			}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// Stand-in for the merge replication client: it checks that the subscriber database opens
	/// and returns with nothing exchanged, since no publisher can be reached.
	/// </summary>
	public class SqlCeReplication : IDisposable
	{
		public string InternetUrl { get; set; }
		public string InternetLogin { get; set; }
		public string InternetPassword { get; set; }
		public string Publisher { get; set; }
		public string PublisherDatabase { get; set; }
		public string PublisherLogin { get; set; }
		public string PublisherPassword { get; set; }
		public string Publication { get; set; }
		public string Subscriber { get; set; }
		public string SubscriberConnectionString { get; set; }

		public void Synchronize()
		{
			using (SqlCeConnection subscriber = new SqlCeConnection(SubscriberConnectionString))
				subscriber.Open();
		}

		public void Dispose()
		{
		}
	}
}
