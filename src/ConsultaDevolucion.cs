/*
 * Builds the SQL text that reads one row of the DEVOLUCION table together with the abbreviation of
 * its branch from SUCURSAL. The row is always matched on @consecutivo plus either @identificador
 * or @folio, and the caller binds those parameters and runs the returned builder.
 */
using Common.Objetos;
using System;
using System.Text;

namespace Common.Querys
{
    public class ConsultaDevolucion
    {
        public StringBuilder buscar(int identificador)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idDevolucion,A.identificador,A.consecutivo,A.elemento,A.idElemento,A.consecutivoElemento,A.fechaElemento,A.monto,A.idSucursal,");
            sql.Append("A.atiende,A.usuarioCreacion,A.fechaCreacion,A.motivo,A.idSucursalOrigen,A.estatus,A.usuarioCancelacion,A.fechaCancelacion,A.motivoCancelacion, ");
            sql.Append("A.folio,B.abreviatura, A.estatusFinanciero,A.fechaModificacion,A.usuarioModificacion,A.comentariosEstatus ");

            sql.Append(String.Format("from {0} A ", Tablas.DEVOLUCION));
            sql.Append(String.Format("inner join {0} B on (A.idSucursal = B.idSucursal)", Tablas.SUCURSAL));
            sql.Append("where A.consecutivo=@consecutivo ");

            // A positive identifier selects the @identificador filter; zero or a negative value
            // falls back to @folio, so the caller must bind @folio in that case. For example,
            // buscar(0) ends the query with "and A.folio=@folio".
            if (identificador > 0)
            {
                sql.Append("and A.identificador=@identificador  ");
            }
            else
            {
                sql.Append("and A.folio=@folio ");
            }
            return sql;
        }
    }
}
