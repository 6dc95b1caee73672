/*
 * Builds the SQL for a queue of invoicing requests kept in PORTAL_FACTURAS. Requests are inserted,
 * searched by code or status, updated with series and folio, and annotated with comments.
 * procesarInformacionElemento replaces the request's product lines in PRODUCTO_CONTPAQI and
 * updates its status in one command text, and productosProgramacion reads those lines back.
 * actualizarComentarios raises the intentos counter, which buscarProgramacion uses to stop
 * returning a PROCESAR request after five attempts. selectFolioContpaqi increments and reads a
 * folio counter in CONTPAQI_FOLIO.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Common.Objetos;
using Common.ValueObjects;
using Common.Entities;

namespace Common.Querys
{
    public class ConsultaFacturaPortal
    {
        public StringBuilder buscarProgramacion(string codigoFacturacion = null,
            EstatusCfdi estatus = EstatusCfdi.TODAS)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select idFacturaPortal, codigoFacturacion, idDatosFiscales, ");
            // The ifnull defaults give readers non-null values before numbering: an empty serie, a
            // folio of 0, an estatusElemento of 0, a minimal fechaElemento and a
            // consecutivoElemento of 0.
            sql.Append("idSucursal, ifnull(serie,'') as serie, ifnull(folio,0) as folio, total, comentarios, estatus, ifnull(estatusElemento,0) as estatusElemento, usuarioCreacion, fechaCreacion, usuarioModificacion, fechaModificacion, ");
            sql.Append("idDocumento,formaPago,regimenFiscal,usoCfdi,ifnull(fechaElemento,'0001-01-01 00:00:00') as fechaElemento,ifnull(consecutivoElemento,0) as consecutivoElemento ,tipoElemento, idElemento, intentos, contacto ");
            sql.Append(String.Format("from {0} ", Tablas.PORTAL_FACTURAS));
            sql.Append("where 1=1 ");

            // A non-null code takes precedence and the estatus argument is then ignored. An empty
            // string counts as non-null and still takes this branch.
            if (codigoFacturacion != null)
            {
                sql.Append("and codigoFacturacion=@codigoFacturacion ");
            }
            else {
                sql.Append("and estatus=@estatus ");

                // PENDIENTE also requires that no series or folio has been assigned yet.
                if (estatus == EstatusCfdi.PENDIENTE) {
                    sql.Append("and serie is null ");
                    sql.Append("and folio is null ");
                }

                // PROCESAR skips rows that already have five or more attempts and orders the rest
                // by branch. No other status adds an ordering.
                if (estatus == EstatusCfdi.PROCESAR) {
                    sql.Append("and intentos<5 ");
                    sql.Append("order by idSucursal ");
                }
            }

            return sql;
        }

        public StringBuilder insertarProgramacion()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("insert into {0} ", Tablas.PORTAL_FACTURAS));
            sql.Append("(idFacturaPortal,codigoFacturacion,idDatosFiscales,idSucursal,serie,folio,total,comentarios,estatus,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion,formaPago,regimenFiscal,usoCfdi,tipoElemento,contacto) ");
            sql.Append("values ");
            // Both timestamps come from the database clock. Columns not listed here, such as
            // intentos, idDocumento and estatusElemento, take their column defaults.
            sql.Append("(@idFacturaPortal,@codigoFacturacion,@idDatosFiscales,@idSucursal,@serie,@folio,@total,@comentarios,@estatus,@usuarioCreacion,now(),@usuarioModificacion,now(),@formaPago,@regimenFiscal,@usoCfdi,@tipoElemento,@contacto) ");

            return sql;
        }

        /// <summary>
        /// Two statements in one command: the first increments the counter and the second reads it
        /// back, so the caller gets the new value. For example, a stored folio of 41 becomes 42 and
        /// 42 is returned. The command must run with multiple statements allowed.
        /// </summary>
        public StringBuilder selectFolioContpaqi() {
            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("update {0} set folio=folio+1 where idSucursal=@idSucursal and serie=@serie and idEmpresaContpaq=@idEmpresaContpaq and codigoConcepto=@codigoConcepto; ", Tablas.CONTPAQI_FOLIO));
            sql.Append(String.Format("select folio from {0} where idSucursal=@idSucursal and serie=@serie and idEmpresaContpaq=@idEmpresaContpaq and codigoConcepto=@codigoConcepto; ", Tablas.CONTPAQI_FOLIO));

            return sql;
        }

        public StringBuilder actualizarProgramacion()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("update {0} set ", Tablas.PORTAL_FACTURAS));
            sql.Append("serie=@serie, ");
            sql.Append("folio=@folio, ");
            sql.Append("estatus=@estatus, ");
            sql.Append("comentarios=@comentarios, ");
            sql.Append("fechaModificacion=now() ");
            sql.Append("where idFacturaPortal=@idFacturaPortal ");
            // Both the id and the billing code must match; if they disagree, no row is updated.
            sql.Append("and codigoFacturacion=@codigoFacturacion ");
            
            return sql;
        }

        public StringBuilder procesarInformacionElemento(List<ProductoContpaqi> productosContpaqi) {
            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("insert into {0}", Tablas.PRODUCTO_CONTPAQI));
            sql.Append("(idFacturaPortal, idProducto, codigoProducto, codigoUnidadBase, controlExistencia, tipoProducto, fechaAltaProducto, codigoAlmacen, unidades, precio, usuarioCreacion, fechaCreacion)");
            sql.Append(" values ");

            List<string> valueProductos = new List<string>();

            foreach (ProductoContpaqi productoContpaqi in productosContpaqi) {
                valueProductos.Add(String.Format("(@idFacturaPortal, {0}, '{1}', ", productoContpaqi.idProducto, escaparTexto(productoContpaqi.codigoProducto)) +
                    String.Format("'{0}', {1}, {2}, ", escaparTexto(productoContpaqi.codigoUnidadBase), productoContpaqi.controlExistencia, productoContpaqi.tipoProducto) +
                    String.Format("'{0}', '{1}', {2}, ", productoContpaqi.fechaAltaProducto.ToString("yyyy-MM-dd"), escaparTexto(productoContpaqi.codigoAlmacen), productoContpaqi.unidades) +
                    String.Format("{0}, @usuarioCreacion, now()) ", productoContpaqi.precio));
            }
            sql.Append(String.Join(",", valueProductos)).Append(";");

            // Both prefixes are inserted at position 0, so the finished text runs: delete the old
            // lines, update the request, then insert the new lines. Deleting first means
            // processing the same request again replaces its lines instead of duplicating them.
            sql.Insert(0, String.Format("update {0} set estatus=@estatus,estatusElemento=@estatusElemento,consecutivoElemento=@consecutivoElemento,fechaElemento=@fechaElemento,idElemento=@idElemento where idFacturaPortal=@idFacturaPortal; ", Tablas.PORTAL_FACTURAS));
            sql.Insert(0, String.Format("delete from {0} where idFacturaPortal=@idFacturaPortal; ", Tablas.PRODUCTO_CONTPAQI));

            return sql;
        }

        /// <summary>
        /// A null value becomes an empty string. Otherwise backslashes are doubled and single
        /// quotes are doubled, so the value stays inside its quoted literal; for example, O'Brien
        /// becomes O''Brien.
        /// </summary>
        private static string escaparTexto(object valor) {
            if (valor == null)
                return "";

            return valor.ToString().Replace("\\", "\\\\").Replace("'", "''");
        }

        public StringBuilder productosProgramacion() {
            StringBuilder sql = new StringBuilder();
            sql.Append("select idProductoContpaqi, idFacturaPortal, idProducto, ");
            sql.Append("codigoProducto, codigoUnidadBase, controlExistencia, tipoProducto, fechaAltaProducto, ");
            sql.Append("codigoAlmacen, unidades, precio, usuarioCreacion, fechaCreacion ");
            sql.Append(String.Format("from {0} ", Tablas.PRODUCTO_CONTPAQI));
            sql.Append("where idFacturaPortal=@idFacturaPortal ");

            return sql;
        }

        public StringBuilder actualizarComentarios(EstatusCfdi estatus) {
            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("update {0} set ",Tablas.PORTAL_FACTURAS));
            sql.Append("comentarios=@comentarios, ");
            sql.Append("intentos=intentos + 1, ");

            // Every call adds one attempt, but only TIMBRADO changes the status. Any other outcome
            // leaves the request in its current status, and a PROCESAR request stops being listed
            // once its attempts reach five.
            if (estatus == EstatusCfdi.TIMBRADO) {
                sql.Append("estatus=@estatus, ");
            }
            
            sql.Append("fechaModificacion=now() ");
            sql.Append("where idFacturaPortal=@idFacturaPortal ");
            sql.Append("and codigoFacturacion=@codigoFacturacion ");

            return sql;
        }

    }
}
