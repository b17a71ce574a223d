/*
 * Defines, for the invoice-deletion procedure, the SQL of its thirteen cursors, the parameter
 * binding for each and the column mapping for the one query. Cursor 0 is a SELECT ... FOR UPDATE
 * over FEFactura. Cursors 1 to 12 each delete rows for the same key from one table, wrapped in a
 * SAVEPOINT. The data store provider calls getCursors once, then setParameters before each execute
 * and getResults for each row fetched. The position of each cursor in def is the number the
 * procedure passes to pr_default.execute.
 */
using System;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Utils;

namespace GeneXus.Programs {
	public class eliminarfefacturaconer__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			// Only index 0 is a row-returning ForEachCursor. Indexes 1 to 12 are UpdateCursors
			// that run a statement and return nothing.
			return new Cursor[] {
				new ForEachCursor(def[0])
				, new UpdateCursor(def[1])
				, new UpdateCursor(def[2])
				, new UpdateCursor(def[3])
				, new UpdateCursor(def[4])
				, new UpdateCursor(def[5])
				, new UpdateCursor(def[6])
				, new UpdateCursor(def[7])
				, new UpdateCursor(def[8])
				, new UpdateCursor(def[9])
				, new UpdateCursor(def[10])
				, new UpdateCursor(def[11])
				, new UpdateCursor(def[12])
			};
		}

		public void getResults( int cursor ,
		                        IFieldGetter rslt ,
		                        Object[] buf )
		{
			switch ( cursor )
			{
				// Fills the one-slot buffers in the order initialize registered them. The column
				// numbers start at 1 and follow the SELECT list. The null flags for
				// FECabEstadoFactura and FEIDDocNro come from wasNull on columns 1 and 5.
				case 0 :
					((string[]) buf[0])[0] = rslt.getString(1, 1);
					((bool[]) buf[1])[0] = rslt.wasNull(1);
					((long[]) buf[2])[0] = rslt.getLong(2);
					((DateTime[]) buf[3])[0] = rslt.getGXDate(3);
					((long[]) buf[4])[0] = rslt.getLong(4);
					((int[]) buf[5])[0] = rslt.getInt(5);
					((bool[]) buf[6])[0] = rslt.wasNull(5);
					return;
			}
		}

		public void getResultsSd( int cursor ,
		                          IFieldSetter stmt ,
		                          Object[] buf ,
		                          int sdtId )
		{
			// No cursor here is read into a structured data type, so there is nothing to map.
			return;
		}

		public void setParameters( int cursor ,
		                           IFieldSetter stmt ,
		                           Object[] buf )
		{
			switch ( cursor )
			{
				// Values arrive as EmpresaId, FECabId, FEFechaAlta. That order matches the
				// placeholders in P00802's WHERE clause, which differs from the other cursors.
				case 0 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (long)buf[1]);
					stmt.SetParameter(2, (DateTime)buf[2]);
					return;
				// Cursors 1 to 12 all bind EmpresaId, date, then header id, matching the order of
				// their DELETE placeholders.
				case 1 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 2 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 3 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 4 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 5 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 6 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 7 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 8 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 9 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 10 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 11 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
				case 12 :
					stmt.SetParameter(0, (long)buf[0]);
					stmt.SetParameter(1, (DateTime)buf[1]);
					stmt.SetParameter(2, (long)buf[2]);
					return;
			}
		}

		/// <summary>
		/// The definitions are static, so they are built once and shared by every instance of the
		/// helper.
		/// </summary>
		private static CursorDef[] def;

		private void cursorDefinitions()
		{
			// The null check makes later calls reuse the array already built.
			if (def == null)
			{
				// The array order fixes the cursor numbers: P00802 is 0 and P008014 is 12. The
				// statements are listed children first and FEFactura last, and the procedure runs
				// them in that order. FOR UPDATE on P00802 locks the header row until commit. Each
				// DELETE sets and releases the savepoint gxupdate around its statement.
				def = new CursorDef[] {
				new CursorDef("P00802", "Select FECabEstadoFactura, FECabId, FEFechaAlta, EmpresaId, FEIDDocNro, FEIdTerminal From FEFactura Where (EmpresaId = :AV8EmpresaId and FECabId = :AV10FECabId and FEFechaAlta = :AV9FEFEchaAlta) AND (FECabEstadoFactura = 'NC' or FECabEstadoFactura = 'ND') AND (FEIDDocNro = 0) Order By EmpresaId, FEFechaAlta, FECabId  FOR UPDATE OF FEFactura",true, GxErrorMask.GX_NOMASK,false, this,0,true )
,new CursorDef("P00803", "SAVEPOINT gxupdate;DELETE FROM FEMediosPago WHERE EmpresaId = :AV8EmpresaId AND FEFEchaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P00804", "SAVEPOINT gxupdate;DELETE FROM FEEmiTelefonos WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P00805", "SAVEPOINT gxupdate;DELETE FROM FESubTotalInfo WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P00806", "SAVEPOINT gxupdate;DELETE FROM FEDscRcgGlobal WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P00807", "SAVEPOINT gxupdate;DELETE FROM FEDetalleDETSubRecargos WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P00808", "SAVEPOINT gxupdate;DELETE FROM FEDetalleDetSubDescuentos WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P00809", "SAVEPOINT gxupdate;DELETE FROM FEDetalleDETRetencPerceps WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P008010", "SAVEPOINT gxupdate;DELETE FROM FEDetalleDETCodItems WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P008011", "SAVEPOINT gxupdate;DELETE FROM FEDetalle WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P008012", "SAVEPOINT gxupdate;DELETE FROM FEReferencia WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P008013", "SAVEPOINT gxupdate;DELETE FROM FETOTRetencPerceps WHERE EmpresaId = :AV8EmpresaId AND FEFechaAlta = :AV9FEFEchaAlta AND FECabId = :AV10FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
,new CursorDef("P008014", "SAVEPOINT gxupdate;DELETE FROM FEFactura WHERE EmpresaId = :EmpresaId and FEFechaAlta = :FEFechaAlta AND FECabId = :FECabId;RELEASE gxupdate;",GxErrorMask.GX_NOMASK,false, this,0,false )
				};
			}
		}

	}

}
