// Stand-in for the GeneXus runtime's data layer (not the real one): SQLite, through
// Microsoft.Data.Sqlite, stands in for SQL Server. Each environment variable GX_DATASTORE_<NAME>
// gives a data store its SQLite connection string. Only the members the procedure calls.
namespace GeneXus.Data
{
	using System;
	using System.Collections;
	using Microsoft.Data.Sqlite;
	using GeneXus.Application;

	public interface IGxDataStore
	{
		SqliteConnection Connection { get; }
	}

	class GxDataStore : IGxDataStore
	{
		public GxDataStore( string connectionString )
		{
			Connection = new SqliteConnection(connectionString);
		}

		public SqliteConnection Connection { get; }
	}

	public static class DataStoreUtil
	{
		private const string Prefix = "GX_DATASTORE_";

		public static void LoadDataStores( IGxContext context )
		{
			foreach ( DictionaryEntry variable in Environment.GetEnvironmentVariables() )
			{
				string name = (string)variable.Key;
				if ( name.StartsWith(Prefix) )
					((GxContext)context).DataStores[name.Substring(Prefix.Length)] = new GxDataStore((string)variable.Value);
			}
		}
	}
}

namespace GeneXus.Data.NTier
{
	using System;
	using System.Data;
	using Microsoft.Data.Sqlite;
	using GeneXus.Application;

	public static class GxErrorMask
	{
		public const int GX_NOMASK = 0;
		public const int GX_MASKLOOPLOCK = 1;
	}

	public interface IFieldGetter
	{
		string getVarchar( int column );
		long getLong( int column );
		bool wasNull( int column );
	}

	public interface IFieldSetter
	{
		void SetParameter( int index, long value );
		void SetParameter( int index, string value );
	}

	public interface IDataStoreHelper
	{
		ICursor[] getCursors( );
		void getResults( int cursor, IFieldGetter rslt, Object[] buf );
		void setParameters( int cursor, IFieldSetter stmt, Object[] parms );
	}

	public class DataStoreHelperBase
	{
	}

	public class CursorDef
	{
		internal readonly string Statement;
		internal readonly string[] ParameterNames;

		public CursorDef( string name, string statement, bool hasNestedCursor, int errorMask, bool hold, IDataStoreHelper helper, Object[] parameterDefinitions, int blockSize, int timeout, bool cached, bool hasConditions )
		{
			Statement = statement;
			ParameterNames = Array.ConvertAll(parameterDefinitions, definition => (string)((Object[])definition)[0]);
		}
	}

	public interface ICursor
	{
	}

	// A cursor binds its parameters under the names of its definition and reads the current row;
	// columns and parameters are numbered from 1.
	public class Cursor : ICursor, IFieldGetter, IFieldSetter
	{
		internal readonly CursorDef Definition;
		internal SqliteCommand Command;
		internal SqliteDataReader Reader;
		internal int Status;

		public Cursor( CursorDef definition )
		{
			Definition = definition;
		}

		public string getVarchar( int column )
		{
			return wasNull(column) ? "" : Reader.GetString(column - 1);
		}

		public long getLong( int column )
		{
			return Reader.GetInt64(column - 1);
		}

		public bool wasNull( int column )
		{
			return Reader.IsDBNull(column - 1);
		}

		public void SetParameter( int index, long value )
		{
			Command.Parameters.AddWithValue(Definition.ParameterNames[index - 1], value);
		}

		public void SetParameter( int index, string value )
		{
			Command.Parameters.AddWithValue(Definition.ParameterNames[index - 1], value);
		}
	}

	public class ForEachCursor : Cursor
	{
		public ForEachCursor( CursorDef definition ) : base(definition)
		{
		}
	}

	public interface IDataStoreProvider
	{
		void execute( int cursor, Object[] parms );
		int getStatus( int cursor );
		void close( int cursor );
	}

	public class DataStoreProvider : IDataStoreProvider
	{
		private readonly IGxContext context;
		private readonly IDataStoreHelper helper;
		private readonly Object[][] buffers;
		private readonly ICursor[] cursors;

		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
		{
			this.context = context;
			this.helper = helper;
			this.buffers = buffers;
			cursors = helper.getCursors();
		}

		// Runs the cursor's SQL on the Default data store and puts its first row into the buffers;
		// SQLite lacks the table hint, so only that is dropped from the statement.
		public void execute( int cursor, Object[] parms )
		{
			Cursor current = (Cursor)cursors[cursor];
			SqliteConnection connection = context.GetDataStore("Default").Connection;
			if ( connection.State != ConnectionState.Open )
				connection.Open();
			current.Command = new SqliteCommand(current.Definition.Statement.Replace(" WITH (NOLOCK)", ""), connection);
			helper.setParameters(cursor, current, parms);
			current.Reader = current.Command.ExecuteReader();
			current.Status = current.Reader.Read() ? 0 : 101;
			if ( current.Status == 0 )
				helper.getResults(cursor, current, buffers[cursor]);
		}

		// 101 marks the end of the cursor.
		public int getStatus( int cursor )
		{
			return ((Cursor)cursors[cursor]).Status;
		}

		public void close( int cursor )
		{
			Cursor current = (Cursor)cursors[cursor];
			current.Reader.Dispose();
			current.Command.Dispose();
		}
	}
}

namespace GeneXus.Data.NTier.ADO { }
