/*
 * Checks the rental searches, where the fields set in RentaDTO decide which filters apply, and the
 * product list of one rental joined to the product descriptions.
 */
using System.Data;
using Common.Objetos;
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    [Collection("BaseDatos")]
    public class ConsultaRentaTests
    {
        private readonly BaseDatos bd;
        private readonly ConsultaRenta consulta = new ConsultaRenta();

        public ConsultaRentaTests(BaseDatos bd)
        {
            this.bd = bd;
        }

        [Fact]
        public void buscarRentaPorSucursalConsecutivoOId()
        {
            string insertar = "insert into renta(idRenta, consecutivo, idSucursal) values (@idRenta, @consecutivo, @idSucursal)";
            bd.ejecutar(insertar, "@idRenta", 1, "@consecutivo", 10, "@idSucursal", 4);
            bd.ejecutar(insertar, "@idRenta", 2, "@consecutivo", 11, "@idSucursal", 4);
            bd.ejecutar(insertar, "@idRenta", 3, "@consecutivo", 10, "@idSucursal", 5);

            // An empty RentaDTO filters by branch only, so both rentals of branch 4 come back.
            Assert.Equal(2, bd.ejecutar(consulta.buscarRenta(new RentaDTO()), "@idSucursal", 4).Rows.Count);

            // Setting consecutivo adds that filter to the branch filter, leaving only rental 2.
            DataTable porConsecutivo = bd.ejecutar(consulta.buscarRenta(new RentaDTO { consecutivo = 11 }), "@idSucursal", 4, "@consecutivo", 11);
            Assert.Equal(1, porConsecutivo.Rows.Count);
            Assert.Equal(2L, porConsecutivo.Rows[0]["idRenta"]);

            // With idRenta set, branch 4 is still bound, yet the rental from branch 5 comes back,
            // so the search by id ignores the branch.
            DataTable porId = bd.ejecutar(consulta.buscarRenta(new RentaDTO { idRenta = 3 }), "@idRenta", 3, "@idSucursal", 4);
            Assert.Equal(1, porId.Rows.Count);
            Assert.Equal(5, porId.Rows[0]["idSucursal"]);
        }

        [Fact]
        public void buscarProductosRentaConSuDescripcion()
        {
            bd.ejecutar("insert into producto(idProducto, descripcion, codigoInterno) values (1, 'Andamio', 'AND-1'), (2, 'Polin', 'POL-2')");
            // No renta row exists for rental 30 or 31, and the list still returns rental 30's
            // product, so it doesn't need one.
            bd.ejecutar("insert into productorenta(idProductoRenta, idRenta, idProducto, cantidad) values (1, 30, 1, 4), (2, 31, 2, 1)");

            DataTable productos = bd.ejecutar(consulta.buscarProductosRenta(), "@idRenta", 30);
            Assert.Equal(1, productos.Rows.Count);
            Assert.Equal("Andamio", productos.Rows[0]["descripcion"]);
            Assert.Equal("AND-1", productos.Rows[0]["codigoInterno"]);
        }
    }
}
