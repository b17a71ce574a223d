// Stands in for the runtime's cursor layer, which no registry here serves: it runs a helper's
// cursors, as written, on PostgreSQL through Npgsql, in the data store's transaction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GeneXus.Application;
using Npgsql;

namespace GeneXus.Data.NTier {
	public enum GxErrorMask {
		GX_NOMASK
	}

	public interface IFieldGetter {
		string getString( int column, int length );
		long getLong( int column );
		int getInt( int column );
		DateTime getGXDate( int column );
		bool wasNull( int column );
	}

	public interface IFieldSetter {
		void SetParameter( int index, Object value );
	}

	public interface IDataStoreHelper {
		ICursor[] getCursors( );
		void getResults( int cursor, IFieldGetter rslt, Object[] buf );
		void setParameters( int cursor, IFieldSetter stmt, Object[] buf );
	}

	public abstract class DataStoreHelperBase {
	}

	public class CursorDef {
		internal readonly string sql;

		public CursorDef( string name, string sql, bool forUpdate, GxErrorMask errorMask, bool hold, IDataStoreHelper parent, int blockSize, bool cached )
		{
			this.sql = sql;
		}

		public CursorDef( string name, string sql, GxErrorMask errorMask, bool hold, IDataStoreHelper parent, int blockSize, bool cached )
		{
			this.sql = sql;
		}
	}

	public interface ICursor {
	}

	public abstract class Cursor : ICursor {
		internal readonly CursorDef def;
		internal readonly List<Object[]> rows = new List<Object[]>();
		internal int next;
		internal int status;

		protected Cursor( CursorDef def )
		{
			this.def = def;
		}

		internal abstract void Run( NpgsqlCommand command );
	}

	/// <summary>
	/// Reads all of its rows at execute, so that the statements that follow can run on the same
	/// connection while it is open.
	/// </summary>
	public class ForEachCursor : Cursor {
		public ForEachCursor( CursorDef def ) : base( def )
		{
		}

		internal override void Run( NpgsqlCommand command )
		{
			using ( NpgsqlDataReader reader = command.ExecuteReader() )
			{
				while ( reader.Read() )
				{
					Object[] row = new Object[reader.FieldCount];
					reader.GetValues( row );
					rows.Add( row );
				}
			}
		}
	}

	public class UpdateCursor : Cursor {
		public UpdateCursor( CursorDef def ) : base( def )
		{
		}

		internal override void Run( NpgsqlCommand command )
		{
			command.ExecuteNonQuery();
		}
	}

	public interface IDataStoreProvider {
		void execute( int cursor, Object[] parms );
		void readNext( int cursor );
		int getStatus( int cursor );
		void close( int cursor );
	}

	public class DataStoreProvider : IDataStoreProvider {
		private readonly GxDataStore dataStore;
		private readonly IDataStoreHelper helper;
		private readonly ICursor[] cursors;
		private readonly Object[][] buffers;

		public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
		{
			this.dataStore = (GxDataStore)context.GetDataStore( "Default" );
			this.helper = helper;
			this.cursors = helper.getCursors();
			this.buffers = buffers;
		}

		/// <summary>
		/// Binds the values by position to the statement's :name placeholders and runs it. A
		/// ForEachCursor then hands its first row to the helper's getResults.
		/// </summary>
		public void execute( int cursor, Object[] parms )
		{
			Cursor c = (Cursor)cursors[cursor];
			c.rows.Clear();
			using ( NpgsqlCommand command = dataStore.Command( c.def.sql ) )
			{
				helper.setParameters( cursor, new FieldSetter( command ), parms );
				c.Run( command );
			}
			c.next = 0;
			if ( c is ForEachCursor )
				readNext( cursor );
		}

		/// <summary>
		/// Hands the next row to the helper's getResults; once no row is left the status is 101.
		/// </summary>
		public void readNext( int cursor )
		{
			Cursor c = (Cursor)cursors[cursor];
			if ( c.next < c.rows.Count )
			{
				helper.getResults( cursor, new FieldGetter( c.rows[c.next++] ), buffers[cursor] );
				c.status = 0;
			}
			else
			{
				c.status = 101;
			}
		}

		public int getStatus( int cursor )
		{
			return ((Cursor)cursors[cursor]).status;
		}

		public void close( int cursor )
		{
			((Cursor)cursors[cursor]).rows.Clear();
		}
	}

	/// <summary>
	/// Dates are bound as PostgreSQL dates.
	/// </summary>
	internal class FieldSetter : IFieldSetter {
		private readonly NpgsqlCommand command;
		private readonly List<string> names;

		internal FieldSetter( NpgsqlCommand command )
		{
			this.command = command;
			names = Regex.Matches( command.CommandText, @"(?<!:):(\w+)" ).Select( m => m.Groups[1].Value ).Distinct().ToList();
		}

		public void SetParameter( int index, Object value )
		{
			command.Parameters.AddWithValue( names[index], value is DateTime date ? DateOnly.FromDateTime( date ) : value );
		}
	}

	/// <summary>
	/// Columns count from 1. A null reads as the type's empty value, and wasNull tells it apart.
	/// The length that getString is given is not applied.
	/// </summary>
	internal class FieldGetter : IFieldGetter {
		private readonly Object[] row;

		internal FieldGetter( Object[] row )
		{
			this.row = row;
		}

		public bool wasNull( int column )
		{
			return row[column - 1] is DBNull;
		}

		public string getString( int column, int length )
		{
			return wasNull( column ) ? "" : (string)row[column - 1];
		}

		public long getLong( int column )
		{
			return wasNull( column ) ? 0 : Convert.ToInt64( row[column - 1] );
		}

		public int getInt( int column )
		{
			return wasNull( column ) ? 0 : Convert.ToInt32( row[column - 1] );
		}

		public DateTime getGXDate( int column )
		{
			return wasNull( column ) ? DateTime.MinValue : ((DateOnly)row[column - 1]).ToDateTime( TimeOnly.MinValue );
		}
	}
}
