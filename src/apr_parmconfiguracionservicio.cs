/*
 * Looks up a configuration option's value for a service code and an option code. It first parses
 * the XML collection stored in the web session under "SDT_ParmConfServicio" and scans all of its
 * items. It falls back to the AFSERCONF20 table only when that scan leaves the value blank. The
 * table query runs through the single cursor in the helper class, which binds the two codes and
 * copies row columns into buffers registered by initialize. initialize must run before
 * executePrivate, and executePrivate ends by calling cleanup.
 */
namespace GeneXus.Programs {
using System;
using System.Data;
			using GeneXus.Utils;
		using GeneXus.Reports;
		using GeneXus.Data;
		using GeneXus.Data.NTier;
		using GeneXus.Data.NTier.ADO;
		using GeneXus.Http;
		using GeneXus.Procedure;
		using GeneXus.Application;
		using com.genexus.distributed;
		using GeneXus.WC;

	/// <summary>
	/// apr_parmconfiguracionservicio
	/// </summary>
	public class apr_parmconfiguracionservicio : GXProcedure
	{
		/// <summary>
		/// Standalone entry: creates its own context and loads the data stores. IsMain is true so
		/// that cleanup closes the connections.
		/// </summary>
		public apr_parmconfiguracionservicio( ) : base()
		{
			context = new GxContext( );
				DataStoreUtil.LoadDataStores( context);
			IsMain =  true ;
			this.context.SetDefaultTheme("SiaGx");
		}

		/// <summary>
		/// Nested use shares the caller's context. IsMain is false, so cleanup leaves the caller's
		/// connections open.
		/// </summary>
		public apr_parmconfiguracionservicio( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void release( )
		{
		}

		/// <summary>
		/// The inputs go into fields and the output starts empty. The result is read back from
		/// AV10CGTSCRValOpc after executePrivate.
		/// </summary>
		public void execute( long aP0_CGTSCRCodSer ,
							 String aP1_CGTSCRCodOpc ,
							 out String aP2_CGTSCRValOpc )
		{
         	AV8CGTSCRCodSer = aP0_CGTSCRCodSer;
         	AV9CGTSCRCodOpc = aP1_CGTSCRCodOpc;
         	AV10CGTSCRValOpc = "" ;
         	initialize();
         	executePrivate();
         	aP2_CGTSCRValOpc = AV10CGTSCRValOpc;
         }

		public string executeUdp(  long aP0_CGTSCRCodSer ,
					  string aP1_CGTSCRCodOpc )
		{
         	// The out value is discarded because the same string is still held in
         	// AV10CGTSCRValOpc.
         	execute(aP0_CGTSCRCodSer, aP1_CGTSCRCodOpc, out _);
         	return AV10CGTSCRValOpc ;
         }

		/// <summary>
		/// Runs the lookup on a new instance queued to the thread pool. The caller does not wait
		/// for that run to finish.
		/// </summary>
		public void executeSubmit( long aP0_CGTSCRCodSer ,
								   String aP1_CGTSCRCodOpc ,
								   out String aP2_CGTSCRValOpc )
		{
			apr_parmconfiguracionservicio objapr_parmconfiguracionservicio;
			objapr_parmconfiguracionservicio = new apr_parmconfiguracionservicio();
			objapr_parmconfiguracionservicio.AV8CGTSCRCodSer = aP0_CGTSCRCodSer;
			objapr_parmconfiguracionservicio.AV9CGTSCRCodOpc = aP1_CGTSCRCodOpc;
			objapr_parmconfiguracionservicio.AV10CGTSCRValOpc = "" ;
			objapr_parmconfiguracionservicio.context.SetSubmitInitialConfig(context);
			objapr_parmconfiguracionservicio.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(executePrivateCatch),objapr_parmconfiguracionservicio);
			// The out value is read from this instance's field, which the queued run does not
			// write.
			aP2_CGTSCRValOpc=this.AV10CGTSCRValOpc;
		}

		private void executePrivateCatch( Object stateInfo )
		{
			try
			{
				((apr_parmconfiguracionservicio)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				// The exception is logged under "Design" and then rethrown.
				GXUtil.SaveToEventLog("Design", e);
				throw;
			}
		}

		void executePrivate( )
		{
			AV11SDTParmConfiguracionServicio.FromXml(AV13Websession.Get("SDT_ParmConfServicio"), "");
			AV10CGTSCRValOpc = "";
			AV16GXV1 = 1;
			// The collection is 1-based and the loop never breaks, so the last matching item wins.
			// For example, with items (5,"A","x") and (5,"A"," y "), looking up 5 and "A" yields
			// "y".
			while ( AV16GXV1 <= AV11SDTParmConfiguracionServicio.Count )
			{
				AV12SDTParmConfiguracionServicioItem = ((SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem)AV11SDTParmConfiguracionServicio.Item(AV16GXV1));
				if ( ( AV12SDTParmConfiguracionServicioItem.gxTpr_Cgtscrcodser == AV8CGTSCRCodSer ) && ( StringUtil.StrCmp(AV12SDTParmConfiguracionServicioItem.gxTpr_Cgtscrcodopc, AV9CGTSCRCodOpc) == 0 ) )
				{
					AV10CGTSCRValOpc = StringUtil.Trim( AV12SDTParmConfiguracionServicioItem.gxTpr_Cgtscrvalopc);
				}
				AV16GXV1 = AV16GXV1+1;
			}
			// Both no match and a matched value made only of spaces leave this blank, which
			// triggers the table lookup.
			if ( String.IsNullOrEmpty(StringUtil.RTrim( AV10CGTSCRValOpc)) )
			{
				/* Using cursor P003S2 */
				pr_default.execute(0, new Object[] {AV8CGTSCRCodSer, AV9CGTSCRCodOpc});
				// Status 101 means no row was found. The break keeps only the first row, and
				// unlike the session value this one is not trimmed.
				while ( (pr_default.getStatus(0) != 101) )
				{
					A639CGTSCRValOpc = P003S2_A639CGTSCRValOpc[0];
					AV10CGTSCRValOpc = A639CGTSCRValOpc;
					break;
				}
				pr_default.close(0);
			}
			cleanup();
		}

		public void cleanup( )
		{
			CloseOpenCursors();
			// Only a standalone instance owns the connections it closes here.
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
			AV11SDTParmConfiguracionServicio = new GxObjectCollection( context, "SDTParmConfiguracionServicio.SDTParmConfiguracionServicioItem", "SureGx-Privado", "SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem", "GeneXus.Programs");
			AV13Websession = context.GetSession();
			AV12SDTParmConfiguracionServicioItem = new SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem(context);
			P003S2_A638CGTSCRCodOpc = new string[] {""} ;
			P003S2_A637CGTSCRCodSer = new long[1] ;
			P003S2_A639CGTSCRValOpc = new string[] {""} ;
			P003S2_n639CGTSCRValOpc = new bool[] {false} ;
			A639CGTSCRValOpc = "";
			// The buffer arrays are listed in the same order getResults fills them: option code,
			// service code, value and the value's null flag.
			pr_default = new DataStoreProvider(context, new apr_parmconfiguracionservicio__default(),
				new Object[][] {
					new Object[] {
					P003S2_A638CGTSCRCodOpc, P003S2_A637CGTSCRCodSer, P003S2_A639CGTSCRValOpc, P003S2_n639CGTSCRValOpc
					}
				}
			);
			context.Gx_err = 0;
		}

		private int AV16GXV1 ;
		private long AV8CGTSCRCodSer ;
		private string AV9CGTSCRCodOpc ;
		private string AV10CGTSCRValOpc ;
		private string A639CGTSCRValOpc ;
		private IGxSession AV13Websession ;
		private IDataStoreProvider pr_default ;
		private string[] P003S2_A638CGTSCRCodOpc ;
		private long[] P003S2_A637CGTSCRCodSer ;
		private string[] P003S2_A639CGTSCRValOpc ;
		private bool[] P003S2_n639CGTSCRValOpc ;
		[ObjectCollection(ItemType=typeof( SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem ))]
		private IGxCollection AV11SDTParmConfiguracionServicio ;
		private SdtSDTParmConfiguracionServicio_SDTParmConfiguracionServicioItem AV12SDTParmConfiguracionServicioItem ;
	}

	public class apr_parmconfiguracionservicio__default : DataStoreHelperBase, IDataStoreHelper
	{
		/// <summary>
		/// Static and built once on first use, so every instance shares these cursor definitions.
		/// </summary>
		private static CursorDef[] def;

		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
				new ForEachCursor(def[0])
			};
		}

		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				Object[] prmP003S2;
				// The service code is bound as Decimal(10,0) and the option code as VarChar of
				// length 4.
				prmP003S2 = new Object[] {
				new Object[] {"@AV8CGTSCRCodSer",SqlDbType.Decimal,10,0} ,
				new Object[] {"@AV9CGTSCRCodOpc",SqlDbType.VarChar,4,0}
				};
				// Reads with NOLOCK and filters on both codes. Any row that satisfies the filter
				// has the same values in the ORDER BY columns, so the sort does not choose which
				// row comes first.
				def= new CursorDef[] {
					new CursorDef("P003S2", "SELECT [CGTSCRCodOpc], [CGTSCRCodSer], [CGTSCRValOpc] FROM [AFSERCONF20] WITH (NOLOCK) WHERE [CGTSCRCodSer] = @AV8CGTSCRCodSer and [CGTSCRCodOpc] = @AV9CGTSCRCodOpc ORDER BY [CGTSCRCodSer], [CGTSCRCodOpc] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP003S2,1, 0,false,true )
				};
			}
		}

		public void getResults( int cursor ,
                                IFieldGetter rslt ,
                                Object[] buf )
		{
			switch ( cursor )
			{
				// Columns are 1-based in the order of the SELECT. Index 3 also records whether the
				// value column was NULL.
				case 0 :
					((string[]) buf[0])[0] = rslt.getVarchar(1);
					((long[]) buf[1])[0] = rslt.getLong(2);
					((string[]) buf[2])[0] = rslt.getVarchar(3);
					((bool[]) buf[3])[0] = rslt.wasNull(3);
					return;
			}
		}

		public void setParameters( int cursor ,
                                   IFieldSetter stmt ,
                                   Object[] parms )
		{
			switch ( cursor )
			{
				case 0 :
					// Parameters bind positionally in the same order as the Object[] passed to
					// pr_default.execute.
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (string)parms[1]);
					return;
			}
		}

	}

}
