// Stands in for the runtime's procedure base and utilities, which no registry here serves: only
// the members that the procedures call.
using System;
using System.Globalization;
using GeneXus.Application;

namespace GeneXus.Procedure {
	public abstract class GXProcedure {
		protected IGxContext context;
		protected bool IsMain;

		public abstract void initialize( );

		/// <summary>
		/// Nothing is left to release here: cleanup closes the connections of a main procedure.
		/// </summary>
		protected void exitApplication( )
		{
		}
	}
}

namespace GeneXus.Utils {
	public static class StringUtil {
		/// <summary>
		/// The number with the given decimals, right-aligned in length characters.
		/// </summary>
		public static string Str( decimal value, int length, int decimals )
		{
			return value.ToString( "F" + decimals, CultureInfo.InvariantCulture ).PadLeft( length );
		}
	}

	public class LocalUtil {
		/// <summary>
		/// Always day, month and year (dd/MM/yyyy with the given separator); the format number is
		/// not read.
		/// </summary>
		public string DToC( DateTime date, int format, string separator )
		{
			return date.ToString( "dd" ) + separator + date.ToString( "MM" ) + separator + date.ToString( "yyyy" );
		}
	}

	public static class GXUtil {
		public static void SaveToEventLog( string source, Exception e )
		{
			Console.Error.WriteLine( source + ": " + e );
		}
	}
}
