using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Procedure;

namespace GeneXus.Programs {
	/// <summary>
	/// Appends one trace line to debug.log in the working directory: date and time, the source
	/// name and the text.
	/// </summary>
	public class prcdebugfile : GXProcedure {

		private static readonly object logLock = new object();
		private string AV8Source ;
		private string AV9Text ;

		public prcdebugfile( IGxContext context ) {
			this.context = context;
			IsMain = false;
		}

		public void execute( string aP0_Source ,
		                     string aP1_Text )
		{
			this.AV8Source = aP0_Source;
			this.AV9Text = aP1_Text;
			initialize();
			executePrivate();
		}

		private void executePrivate( )
		{
			// A background submit may write while another procedure does.
			lock ( logLock )
			{
				File.AppendAllText( "debug.log", DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" ) + " " + AV8Source + " " + AV9Text + Environment.NewLine );
			}
			cleanup();
		}

		public void cleanup( )
		{
			exitApplication();
		}

		public override void initialize( )
		{
		}

	}

}
