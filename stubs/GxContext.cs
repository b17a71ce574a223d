// Stands in for the runtime's application context, which no registry here serves: only the members
// that the procedures call, over the data stores in GxDataStore.cs.
using System.Collections.Generic;
using GeneXus.Data;
using GeneXus.Utils;

namespace GeneXus.Application {
	public interface IGxContext {
		LocalUtil localUtil { get; }
		int Gx_err { get; set; }
		IGxDataStore GetDataStore( string name );
		void CommitDataStores( string callerName );
		void CloseConnections( );
		void SetSubmitInitialConfig( IGxContext other );
		void SetDefaultTheme( string theme );
	}

	public class GxContext : IGxContext {
		internal readonly Dictionary<string, GxDataStore> dataStores = new Dictionary<string, GxDataStore>();

		public LocalUtil localUtil { get; } = new LocalUtil();
		public int Gx_err { get; set; }

		public IGxDataStore GetDataStore( string name )
		{
			return dataStores[name];
		}

		/// <summary>
		/// Commits the open transaction of every data store; the next statement begins a new one.
		/// </summary>
		public void CommitDataStores( string callerName )
		{
			foreach ( GxDataStore dataStore in dataStores.Values )
				dataStore.Commit();
		}

		/// <summary>
		/// Closes this context's connections. Work that was not committed is rolled back.
		/// </summary>
		public void CloseConnections( )
		{
			foreach ( GxDataStore dataStore in dataStores.Values )
				dataStore.Close();
		}

		/// <summary>
		/// Takes the other context's data-store settings, before any statement runs here. Both
		/// contexts hold the data stores that DataStoreUtil.LoadDataStores registers.
		/// </summary>
		public void SetSubmitInitialConfig( IGxContext other )
		{
			foreach ( KeyValuePair<string, GxDataStore> dataStore in ((GxContext)other).dataStores )
				dataStores[dataStore.Key].connectionString = dataStore.Value.connectionString;
		}

		/// <summary>
		/// Nothing is rendered here, so the theme has no use.
		/// </summary>
		public void SetDefaultTheme( string theme )
		{
		}
	}
}
