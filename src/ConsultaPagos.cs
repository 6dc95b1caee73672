/*
 * Builds the SQL that lists the payments of an element with their payment-method description and
 * branch abbreviation. It also builds two reads over RETIRO_DIARIO by identifier: the distinct
 * users who created records and the current amount of one user.
 */
using System;
using System.Text;
using Common.Objetos;

namespace Common.Querys
{
    public class ConsultaPagos
    {
        public StringBuilder pagosElemento()
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select A.idFormaPago,B.descripcion,A.monto,A.referencia,A.comision,A.elemento,A.idElemento, ");
            sql.Append("A.cambio,A.estatus,A.idSucursalElemento,A.usuario,A.fecha,A.usuarioReportar,A.numeroViaje,  ");
            // The branch is left-joined, so payments without a matching branch still appear. A
            // payment with idSucursal -1 always shows an empty abbreviation rather than any joined
            // value.
            sql.Append("A.idSucursal, (case A.idSucursal when -1 then '' else C.abreviatura end ) as abreviatura  ");

            sql.Append(String.Format("from {0} A ", Tablas.PAGO));
            // The inner join on FORMA_PAGO drops payments whose method id has no row there.
            sql.Append(String.Format("inner join {0} B on (A.idFormaPago=B.idFormaPago) ", Tablas.FORMA_PAGO));
            sql.Append(String.Format("left join {0} C on (A.idSucursal=C.idSucursal) ", Tablas.SUCURSAL));
            sql.Append("where idElemento=@idElemento ");
            
            return sql;
        }

        public StringBuilder usuariosAjusteRetiro() {
            StringBuilder sql = new StringBuilder();
            // distinct gives one row per creating user, however many records that user has for the
            // identifier.
            sql.Append(String.Format("select distinct usuarioCreacion from {0} where identificador=@identificador ", Tablas.RETIRO_DIARIO));
            return sql;
        }

        public StringBuilder montoDisponibleRetiro() {
            StringBuilder sql = new StringBuilder();
            sql.Append(String.Format("select montoActual from {0} where identificador=@identificador and usuarioCreacion=@usuarioCreacion ", Tablas.RETIRO_DIARIO));
            return sql;
        }
    }
}
