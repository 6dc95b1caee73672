/*
 * Builds the SQL that reads rental headers from RENTA and their product lines from PRODUCTO_RENTA,
 * with the description and codes taken from PRODUCTO. buscarRenta chooses its filter from the
 * fields of the DTO it is given, and buscarProductosRenta reads the lines of one @idRenta.
 */
using Common.Objetos;
using System;
using System.Text;

namespace Common.Querys
{
    public class ConsultaRenta
    {
        public StringBuilder buscarRenta(RentaDTO rentaDTO)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("select idRenta, consecutivo,dias,secciones, tipo, idCliente, idDomicilio, fechaInicio, ");
            sql.Append("fechaFin, idSucursal, recibe, estatus, monto, iva, total, impreso, ");
            sql.Append("atiende, fechaPago, motivoCancelacion, llaveComprobante, fleteDomingo, ");
            sql.Append("pagado, envioExpress, numeroImpresion, usuarioCreacion, fechaCreacion, ");
            sql.Append("usuarioCancelacion, fechaCancelacion, comentarios, usuarioPago, sucursalPago, esTransferencia  ");
            sql.Append(String.Format("from {0} ", Tablas.RENTA));
            sql.Append("where 1=1 ");
            // A non-zero idRenta finds that single rental and ignores the branch. With idRenta 0,
            // every rental of @idSucursal is matched, narrowed to one consecutivo only when that
            // value is positive. For example, idRenta 0 and consecutivo 0 list the whole branch. A
            // null DTO throws NullReferenceException here.
            if (rentaDTO.idRenta == 0)
            {
                sql.Append("and idSucursal=@idSucursal ");
                if (rentaDTO.consecutivo > 0)
                {
                    sql.Append("and consecutivo=@consecutivo ");
                }
            }
            else
            {
                sql.Append("and idRenta=@idRenta ");
            }
            return sql;
        }

        public StringBuilder buscarProductosRenta()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idProductoRenta, A.idRenta, A.idProducto, ");
            sql.Append("A.cantidad, A.precio, A.importe, A.iva, A.subtotal, ");
            sql.Append("A.descuento, A.total, B.descripcion, B.codigoInterno, B.productoReferencia, B.cantidadVenta, A.idIncidenciaCliente ");
            sql.Append(String.Format("from {0} A ", Tablas.PRODUCTO_RENTA));
            // The inner join drops any line whose product has no row in PRODUCTO.
            sql.Append(String.Format("inner join {0} B on (A.idProducto =B.idProducto)", Tablas.PRODUCTO));
            sql.Append("where A.idRenta=@idRenta ");
            return sql;
        }
    }
}
