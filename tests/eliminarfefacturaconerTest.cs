/*
 * Tests the invoice deletion against a live PostgreSQL database, reached through the same
 * "Default" registration that the procedure uses. The static setup finds every table with a
 * FECabId column. Insert seeds an invoice and its dependent rows, Rows counts what is left in all
 * those tables, and Traces counts matching lines in debug.log. Each test then checks the rows and
 * the trace lines for one invoice.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GeneXus.Application;
using GeneXus.Data;
using Npgsql;
using Xunit;

namespace GeneXus.Programs {
	/// <summary>
	/// Runs the procedure on the database that db/start.sh makes, each test on a company of its own.
	/// </summary>
	public class eliminarfefacturaconerTest {
		private static readonly DateTime Fecha = new DateTime( 2026, 3, 1 );
		/// <summary>
		/// Static fields initialize in textual order, so Connection must stay above Tables, whose
		/// query runs through Sql.
		/// </summary>
		private static readonly string Connection = DefaultConnection();
		/// <summary>
		/// information_schema reports unquoted names in lowercase, which is why Insert compares
		/// with "fefactura".
		/// </summary>
		private static readonly string[] Tables = ((string)Sql( "SELECT string_agg(table_name, ',') FROM information_schema.columns WHERE column_name = @p0", "fecabid" )).Split( ',' );

		private static string DefaultConnection( )
		{
			GxContext settings = new GxContext();
			DataStoreUtil.LoadDataStores( settings );
			return settings.dataStores["Default"].connectionString;
		}

		private static Object Sql( string text, params Object[] values )
		{
			using ( NpgsqlConnection connection = new NpgsqlConnection( Connection ) )
			{
				connection.Open();
				NpgsqlCommand command = new NpgsqlCommand( text, connection );
				for ( int i = 0; i < values.Length; i++ )
					command.Parameters.AddWithValue( "p" + i, values[i] );
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// The invoice and one row in each of the eleven tables that depend on it.
		/// </summary>
		private static void Insert( long empresa, long cab, string estado, int docNro )
		{
			Sql( "INSERT INTO FEFactura (EmpresaId, FEFechaAlta, FECabId, FECabEstadoFactura, FEIDDocNro) VALUES (@p0, @p1, @p2, @p3, @p4)", empresa, Fecha, cab, estado, docNro );
			// Binds three values by position, so each dependent table must start with EmpresaId,
			// FEFechaAlta and FECabId.
			foreach ( string table in Tables.Where( t => t != "fefactura" ) )
				Sql( "INSERT INTO " + table + " VALUES (@p0, @p1, @p2)", empresa, Fecha, cab );
		}

		private static long Rows( long empresa, long cab )
		{
			// For an intact invoice the sum is 12: the invoice plus eleven dependents. Zero means
			// everything went.
			return Tables.Sum( t => (long)Sql( "SELECT count(*) FROM " + t + " WHERE EmpresaId = @p0 AND FEFechaAlta = @p1 AND FECabId = @p2", empresa, Fecha, cab ) );
		}

		private static int Traces( long empresa, long cab )
		{
			// The line must end with exactly this text: the company padded to 18, the date as
			// dd/MM/yyyy, four spaces and the id padded to 15.
			string line = " EliminarFEFacturaconER Factura a sincronizar : " + empresa.ToString().PadLeft( 18 ) + " --01/03/2026--    " + cab.ToString().PadLeft( 15 );
			return File.ReadLines( "debug.log" ).Count( l => l.EndsWith( line ) );
		}

		[Fact]
		public void StandaloneDeletesNoteWithItsRows( )
		{
			long empresa = Random.Shared.Next();
			Insert( empresa, 1, "NC", 0 );
			Insert( empresa, 2, "NC", 0 );
			new eliminarfefacturaconer().execute( empresa, Fecha, 1 );
			Assert.Equal( 0, Rows( empresa, 1 ) );
			// The second note, under the same company and date, must survive.
			Assert.Equal( 12, Rows( empresa, 2 ) );
			Assert.Equal( 2, Traces( empresa, 1 ) );
		}

		[Theory]
		[InlineData( "FC", 0 )]
		[InlineData( "ND", 5 )]
		public void StandaloneKeepsOtherInvoices( string estado, int docNro )
		{
			long empresa = Random.Shared.Next();
			Insert( empresa, 1, estado, docNro );
			new eliminarfefacturaconer().execute( empresa, Fecha, 1 );
			Assert.Equal( 12, Rows( empresa, 1 ) );
			Assert.Equal( 1, Traces( empresa, 1 ) );
		}

		[Fact]
		public void NestedCallsCommitAndLeaveTheCallersConnection( )
		{
			long empresa = Random.Shared.Next();
			Insert( empresa, 1, "ND", 0 );
			Insert( empresa, 2, "NC", 0 );
			GxContext context = new GxContext();
			DataStoreUtil.LoadDataStores( context );
			GxDataStore caller = (GxDataStore)context.GetDataStore( "Default" );
			// The temporary table exists only on the caller's connection, so the count below fails
			// if the nested calls closed it.
			caller.Command( "CREATE TEMP TABLE CallerWork (Id int)" ).ExecuteNonQuery();
			new eliminarfefacturaconer( context ).execute( empresa, Fecha, 1 );
			new eliminarfefacturaconer( context ).execute( empresa, Fecha, 2 );
			Assert.Equal( 0, Rows( empresa, 1 ) + Rows( empresa, 2 ) );
			// A temporary table lives only as long as the connection that made it.
			Assert.Equal( 0L, caller.Command( "SELECT count(*) FROM CallerWork" ).ExecuteScalar() );
			context.CloseConnections();
		}

		[Fact]
		public void SubmitDeletesInTheBackground( )
		{
			long empresa = Random.Shared.Next();
			Insert( empresa, 1, "NC", 0 );
			GxContext context = new GxContext();
			DataStoreUtil.LoadDataStores( context );
			new eliminarfefacturaconer( context ).executeSubmit( empresa, Fecha, 1 );
			// executeSubmit returns before the delete commits, so this polls for up to about ten
			// seconds.
			for ( int i = 0; i < 100 && Rows( empresa, 1 ) > 0; i++ )
				Thread.Sleep( 100 );
			Assert.Equal( 0, Rows( empresa, 1 ) );
		}
	}
}
