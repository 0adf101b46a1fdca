// Stand-in for the GeneXus runtime (not the real one): the context, its session and the
// procedure base class, with only the members that the procedure and its example call.
namespace GeneXus.Application
{
	using System.Collections.Generic;
	using GeneXus.Data;

	public interface IGxSession
	{
		string Get( string key );
		void Set( string key, string value );
	}

	public class GxSession : IGxSession
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string Get( string key )
		{
			return values.TryGetValue(key, out var value) ? value : "";
		}

		public void Set( string key, string value )
		{
			values[key] = value;
		}
	}

	public interface IGxContext
	{
		int Gx_err { get; set; }
		IGxDataStore GetDataStore( string name );
		void SetDefaultTheme( string theme );
		void SetSubmitInitialConfig( IGxContext context );
		void CloseConnections( );
		IGxSession GetSession( );
	}

	public class GxContext : IGxContext
	{
		internal readonly Dictionary<string, IGxDataStore> DataStores = new Dictionary<string, IGxDataStore>(System.StringComparer.OrdinalIgnoreCase);
		private string theme;
		private IGxSession session = new GxSession();

		public int Gx_err { get; set; }

		public IGxDataStore GetDataStore( string name )
		{
			return DataStores.GetValueOrDefault(name);
		}

		public void SetDefaultTheme( string theme )
		{
			this.theme = theme;
		}

		public void SetSubmitInitialConfig( IGxContext context )
		{
			theme = ((GxContext)context).theme;
			session = context.GetSession();
		}

		public void CloseConnections( )
		{
			foreach ( IGxDataStore dataStore in DataStores.Values )
				dataStore.Connection.Close();
		}

		public IGxSession GetSession( )
		{
			return session;
		}
	}
}

namespace GeneXus.Procedure
{
	using GeneXus.Application;

	public abstract class GXProcedure
	{
		protected IGxContext context;
		protected bool IsMain;

		public abstract void initialize( );

		// A library procedure ends no application: its caller's process goes on.
		protected void exitApplication( )
		{
		}
	}
}

namespace GeneXus.Reports { }
namespace GeneXus.Http { }
namespace GeneXus.WC { }
namespace com.genexus.distributed { }
