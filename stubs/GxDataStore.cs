// Stands in for the runtime's data stores, which no registry here serves: each one is a PostgreSQL
// connection, through Npgsql, with one transaction.
using System;
using System.Collections.Generic;
using GeneXus.Application;
using Npgsql;

namespace GeneXus.Data {
	public interface IGxDataStore {
		SmartCacheProvider SmartCacheProvider { get; }
	}

	/// <summary>
	/// One connection with one transaction, both begun at the first statement: nothing is durable
	/// until the context commits its data stores.
	/// </summary>
	public class GxDataStore : IGxDataStore {
		internal string connectionString;
		private NpgsqlConnection connection;
		private NpgsqlTransaction transaction;

		public SmartCacheProvider SmartCacheProvider { get; } = new SmartCacheProvider();

		internal GxDataStore( string connectionString )
		{
			this.connectionString = connectionString;
		}

		internal NpgsqlCommand Command( string sql )
		{
			if ( connection == null )
			{
				connection = new NpgsqlConnection( connectionString );
				connection.Open();
			}
			if ( transaction == null )
				transaction = connection.BeginTransaction();
			return new NpgsqlCommand( sql, connection, transaction );
		}

		internal void Commit( )
		{
			transaction?.Commit();
			transaction = null;
		}

		internal void Close( )
		{
			connection?.Dispose();
			connection = null;
			transaction = null;
		}
	}

	/// <summary>
	/// Records which tables changed; this stand-in caches no query results.
	/// </summary>
	public class SmartCacheProvider {
		internal readonly HashSet<string> updatedTables = new HashSet<string>();

		public void SetUpdated( string table )
		{
			updatedTables.Add( table );
		}
	}

	public static class DataStoreUtil {
		/// <summary>
		/// Registers the data store "Default": the Npgsql connection string in the setting
		/// GX_CONNECTION_DEFAULT, else the local database that db/start.sh makes.
		/// </summary>
		public static void LoadDataStores( IGxContext context )
		{
			((GxContext)context).dataStores["Default"] = new GxDataStore( Environment.GetEnvironmentVariable( "GX_CONNECTION_DEFAULT" ) ?? "Host=localhost;Username=gx;Password=gx;Database=gxfe" );
		}
	}
}
