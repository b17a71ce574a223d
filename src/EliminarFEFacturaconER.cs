/*
 * Deletes one electronic invoice (header row in FEFactura) together with its rows in eleven
 * dependent tables, but only when that header is an 'NC' or 'ND' with FEIDDocNro equal to 0.
 * Callers pass company id, registration date and header id either to execute, which runs on the
 * calling thread, or to executeSubmit, which runs a fresh instance on the thread pool.
 * executePrivate locks the matching header with cursor 0, deletes the dependent rows and then the
 * header through cursors 1 to 12, and commits. The cursor SQL and parameter binding live in
 * eliminarfefacturaconer__default, which initialize hands to the data store provider.
 */
using System;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;

namespace GeneXus.Programs {
	public class eliminarfefacturaconer : GXProcedure {

		/// <summary>
		/// The A fields hold the columns of the header row that cursor 0 just read. The n fields
		/// are their null flags.
		/// </summary>
		private int A6FEIDDocNro;
		private long AV8EmpresaId ;
		private long AV10FECabId ;
		private long A3FECabId ;
		private long A1EmpresaId ;
		private string AV13Pgmname ;
		private string A103FECabEstadoFactura ;
		private DateTime AV9FEFEchaAlta ;
		private DateTime A2FEFechaAlta ;
		private bool n103FECabEstadoFactura ;
		private bool n6FEIDDocNro ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private string[] P00802_A103FECabEstadoFactura ;
		private bool[] P00802_n103FECabEstadoFactura ;
		private long[] P00802_A3FECabId ;
		private DateTime[] P00802_A2FEFechaAlta ;
		private long[] P00802_A1EmpresaId ;
		private int[] P00802_A6FEIDDocNro ;
		private bool[] P00802_n6FEIDDocNro ;

		/// <summary>
		/// Standalone use: builds its own context and data stores. IsMain makes cleanup close the
		/// connections.
		/// </summary>
		public eliminarfefacturaconer() : base() {
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		/// <summary>
		/// Nested use: shares the caller's context and its transaction, so cleanup leaves the
		/// connections open.
		/// </summary>
		public eliminarfefacturaconer( IGxContext context ) {
			this.context = context;
			IsMain = false;
			dsDefault = context.GetDataStore("Default");
		}

		public void release( ) {
		}

		/// <summary>
		/// Runs synchronously. initialize must come before executePrivate because it creates
		/// pr_default and the result buffers.
		/// </summary>
		public void execute( long aP0_EmpresaId ,
		                     DateTime aP1_FEFEchaAlta ,
		                     long aP2_FECabId )
		{
			this.AV8EmpresaId = aP0_EmpresaId;
			this.AV9FEFEchaAlta = aP1_FEFEchaAlta;
			this.AV10FECabId = aP2_FECabId;
			initialize();
			executePrivate();
		}

		/// <summary>
		/// Queues a separate instance on the thread pool, so the call returns before anything is
		/// deleted. The new instance gets its own context, seeded from this one by
		/// SetSubmitInitialConfig.
		/// </summary>
		public void executeSubmit( long aP0_EmpresaId ,
		                           DateTime aP1_FEFEchaAlta ,
		                           long aP2_FECabId )
		{
			eliminarfefacturaconer objeliminarfefacturaconer;
			objeliminarfefacturaconer = new eliminarfefacturaconer();
			objeliminarfefacturaconer.AV8EmpresaId = aP0_EmpresaId;
			objeliminarfefacturaconer.AV9FEFEchaAlta = aP1_FEFEchaAlta;
			objeliminarfefacturaconer.AV10FECabId = aP2_FECabId;
			objeliminarfefacturaconer.context.SetSubmitInitialConfig(context);
			objeliminarfefacturaconer.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(executePrivateCatch),objeliminarfefacturaconer);
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((eliminarfefacturaconer)stateInfo).executePrivate();
			}
			catch ( Exception e )
			{
				// Logs the failure and rethrows it on the worker thread.
				GXUtil.SaveToEventLog("Design", e);
				throw e;
			}
		}

		private void executePrivate( )
		{
			// Writes the requested key to the debug log, with AV13Pgmname as the source.
			new prcdebugfile(context ).execute( AV13Pgmname, "Factura a sincronizar : " + StringUtil.Str( AV8EmpresaId, 18, 0) + " --" + context.localUtil.DToC( AV9FEFEchaAlta, 2, "/") + "--    " + StringUtil.Str( AV10FECabId, 15, 0));
			/* Using cursor P00802 */
			pr_default.execute(0, new Object[] {AV8EmpresaId, AV10FECabId, AV9FEFEchaAlta});
			// Status 101 means cursor 0 has no more rows. Because the SQL matches the full key, at
			// most one header is expected.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A103FECabEstadoFactura = P00802_A103FECabEstadoFactura[0];
				n103FECabEstadoFactura = P00802_n103FECabEstadoFactura[0];
				A3FECabId = P00802_A3FECabId[0];
				A2FEFechaAlta = P00802_A2FEFechaAlta[0];
				A1EmpresaId = P00802_A1EmpresaId[0];
				A6FEIDDocNro = P00802_A6FEIDDocNro[0];
				n6FEIDDocNro = P00802_n6FEIDDocNro[0];
				// The SQL already requires FEIDDocNro = 0, so this branch normally runs. Any other
				// value stops the loop without deleting anything.
				if ( (0==A6FEIDDocNro) )
				{
					new prcdebugfile(context ).execute( AV13Pgmname, "Factura a sincronizar : " + StringUtil.Str( A1EmpresaId, 18, 0) + " --" + context.localUtil.DToC( A2FEFechaAlta, 2, "/") + "--    " + StringUtil.Str( A3FECabId, 15, 0));
					/* Using cursor P00803 */
					pr_default.execute(1, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(1);
					// Each delete is followed by SetUpdated for its table, so that cached query
					// results for that table are treated as stale.
					dsDefault.SmartCacheProvider.SetUpdated("FEMediosPago") ;
					/* Using cursor P00804 */
					pr_default.execute(2, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(2);
					dsDefault.SmartCacheProvider.SetUpdated("FEEmiTelefonos") ;
					/* Using cursor P00805 */
					pr_default.execute(3, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(3);
					dsDefault.SmartCacheProvider.SetUpdated("FESubTotalInfo") ;
					/* Using cursor P00806 */
					pr_default.execute(4, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(4);
					dsDefault.SmartCacheProvider.SetUpdated("FEDscRcgGlobal") ;
					/* Using cursor P00807 */
					pr_default.execute(5, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(5);
					dsDefault.SmartCacheProvider.SetUpdated("FEDetalleDETSubRecargos") ;
					/* Using cursor P00808 */
					pr_default.execute(6, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(6);
					dsDefault.SmartCacheProvider.SetUpdated("FEDetalleDetSubDescuentos") ;
					/* Using cursor P00809 */
					pr_default.execute(7, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(7);
					dsDefault.SmartCacheProvider.SetUpdated("FEDetalleDETRetencPerceps") ;
					/* Using cursor P008010 */
					pr_default.execute(8, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(8);
					dsDefault.SmartCacheProvider.SetUpdated("FEDetalleDETCodItems") ;
					/* Using cursor P008011 */
					pr_default.execute(9, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(9);
					dsDefault.SmartCacheProvider.SetUpdated("FEDetalle") ;
					/* Using cursor P008012 */
					pr_default.execute(10, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(10);
					dsDefault.SmartCacheProvider.SetUpdated("FEReferencia") ;
					/* Using cursor P008013 */
					pr_default.execute(11, new Object[] {AV8EmpresaId, AV9FEFEchaAlta, AV10FECabId});
					pr_default.close(11);
					dsDefault.SmartCacheProvider.SetUpdated("FETOTRetencPerceps") ;
					/* Using cursor P008014 */
					pr_default.execute(12, new Object[] {A1EmpresaId, A2FEFechaAlta, A3FECabId});
					pr_default.close(12);
					dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
				}
				else
				{
					break;
				}
				pr_default.readNext(0);
			}
			// Nothing is committed until this point, so all twelve deletes become visible
			// together.
			pr_default.close(0);
			context.CommitDataStores("EliminarFEFacturaconER");
			cleanup();
		}

		public void cleanup( )
		{
			// This second commit also runs when cleanup is called on its own.
			context.CommitDataStores("EliminarFEFacturaconER");
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			// Each P00802 array has one slot, which the provider overwrites for every row fetched.
			// Their order must match the buffer indexes used in getResults.
			AV13Pgmname = "";
			P00802_A103FECabEstadoFactura = new string[] {""} ;
			P00802_n103FECabEstadoFactura = new bool[] {false} ;
			P00802_A3FECabId = new long[1] ;
			P00802_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
			P00802_A1EmpresaId = new long[1] ;
			P00802_A6FEIDDocNro = new int[1] ;
			P00802_n6FEIDDocNro = new bool[] {false} ;
			A103FECabEstadoFactura = "";
			A2FEFechaAlta = DateTime.MinValue;
			// The outer array has thirteen entries, one per cursor. Only cursor 0 returns data, so
			// the update cursors get empty buffers.
			pr_default = new DataStoreProvider(context, new eliminarfefacturaconer__default(),
				new Object[][] {
					new Object[] {
					P00802_A103FECabEstadoFactura, P00802_n103FECabEstadoFactura, P00802_A3FECabId, P00802_A2FEFechaAlta, P00802_A1EmpresaId, P00802_A6FEIDDocNro, P00802_n6FEIDDocNro
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
				}
			);
			// This name labels the debug-log entries.
			AV13Pgmname = "EliminarFEFacturaconER";
			context.Gx_err = 0;
		}

	}

}
