/*
 * Checks the payment queries. Payments for one element come back with their payment form
 * description and branch abbreviation. The daily withdrawal texts list the distinct users of an
 * identifier and return one user's available amount.
 */
using System;
using System.Data;
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    [Collection("BaseDatos")]
    public class ConsultaPagosTests
    {
        private readonly BaseDatos bd;
        private readonly ConsultaPagos consulta = new ConsultaPagos();

        public ConsultaPagosTests(BaseDatos bd)
        {
            this.bd = bd;
        }

        [Fact]
        public void pagosElementoConFormaDePagoYSucursal()
        {
            bd.ejecutar("insert into formapago(idFormaPago, descripcion) values (1, 'Efectivo'), (2, 'Tarjeta')");
            // Branch 20 is used here so that it doesn't collide with branches inserted by other
            // classes sharing the database.
            bd.ejecutar("insert into sucursal(idSucursal, abreviatura) values (20, 'NOR')");
            string insertar = "insert into pago(idFormaPago, monto, idElemento, idSucursal) values (@idFormaPago, @monto, @idElemento, @idSucursal)";
            bd.ejecutar(insertar, "@idFormaPago", 1, "@monto", 100m, "@idElemento", 70, "@idSucursal", 20);
            // Neither branch -1 nor branch 99 has a sucursal row, yet the expected results differ:
            // -1 gives an empty abbreviation and 99 gives a null one.
            bd.ejecutar(insertar, "@idFormaPago", 2, "@monto", 50m, "@idElemento", 70, "@idSucursal", -1);
            bd.ejecutar(insertar, "@idFormaPago", 1, "@monto", 30m, "@idElemento", 70, "@idSucursal", 99);
            // This payment belongs to element 71, so it must be left out of element 70's three.
            bd.ejecutar(insertar, "@idFormaPago", 1, "@monto", 10m, "@idElemento", 71, "@idSucursal", 20);

            DataTable pagos = bd.ejecutar(consulta.pagosElemento(), "@idElemento", 70);
            // Sorting by amount puts 30, 50 and 100 in order, which map to branches 99, -1 and 20.
            pagos.DefaultView.Sort = "monto";
            pagos = pagos.DefaultView.ToTable();
            Assert.Equal(3, pagos.Rows.Count);
            Assert.Equal(DBNull.Value, pagos.Rows[0]["abreviatura"]);
            Assert.Equal("Tarjeta", pagos.Rows[1]["descripcion"]);
            Assert.Equal("", pagos.Rows[1]["abreviatura"]);
            Assert.Equal("Efectivo", pagos.Rows[2]["descripcion"]);
            Assert.Equal("NOR", pagos.Rows[2]["abreviatura"]);
        }

        [Fact]
        public void retiroDiarioPorIdentificador()
        {
            string insertar = "insert into retirodiario(identificador, usuarioCreacion, montoActual) values (@identificador, @usuario, @monto)";
            bd.ejecutar(insertar, "@identificador", 5, "@usuario", "ana", "@monto", 100m);
            // Two identical rows for the same user; the user list for identifier 5 expects two
            // entries, so repeated users collapse to one and identifier 6's user is left out.
            bd.ejecutar(insertar, "@identificador", 5, "@usuario", "ana", "@monto", 100m);
            bd.ejecutar(insertar, "@identificador", 5, "@usuario", "luis", "@monto", 250.5m);
            bd.ejecutar(insertar, "@identificador", 6, "@usuario", "eva", "@monto", 10m);

            DataTable usuarios = bd.ejecutar(consulta.usuariosAjusteRetiro(), "@identificador", 5);
            Assert.Equal(2, usuarios.Rows.Count);

            // Only the chosen user's amount, 250.5, is expected, not the sum of the identifier's
            // rows.
            DataTable monto = bd.ejecutar(consulta.montoDisponibleRetiro(), "@identificador", 5, "@usuarioCreacion", "luis");
            Assert.Equal(250.5m, monto.Rows[0]["montoActual"]);
        }
    }
}
