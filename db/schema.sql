-- The tables that eliminarfefacturaconer reads and deletes from, in their plainest form.
CREATE TABLE IF NOT EXISTS FEFactura (
	EmpresaId bigint NOT NULL,
	FEFechaAlta date NOT NULL,
	FECabId bigint NOT NULL,
	FECabEstadoFactura varchar(2),
	FEIDDocNro integer,
	FEIdTerminal integer,
	PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);
CREATE TABLE IF NOT EXISTS FEMediosPago (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEEmiTelefonos (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FESubTotalInfo (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEDscRcgGlobal (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEDetalleDETSubRecargos (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEDetalleDetSubDescuentos (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEDetalleDETRetencPerceps (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEDetalleDETCodItems (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEDetalle (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FEReferencia (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
CREATE TABLE IF NOT EXISTS FETOTRetencPerceps (EmpresaId bigint, FEFechaAlta date, FECabId bigint);
