/*
 * Checks the return search against the shared test database. Three returns are seeded, then buscar
 * is run once with a nonzero identifier and once with zero, which switches the match to folio.
 * Both searches also filter by consecutive.
 */
using System.Data;
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Every class in this collection shares one BaseDatos instance and therefore one database, so
    /// rows inserted here stay visible to the others and fixed ids must not collide with theirs.
    /// </summary>
    [Collection("BaseDatos")]
    public class ConsultaDevolucionTests
    {
        private readonly BaseDatos bd;

        public ConsultaDevolucionTests(BaseDatos bd)
        {
            this.bd = bd;
        }

        [Fact]
        public void buscarPorIdentificadorOFolioDentroDelConsecutivo()
        {
            bd.ejecutar("insert into sucursal(idSucursal, abreviatura) values (1, 'CEN')");
            string insertar = "insert into devolucion(idDevolucion, identificador, consecutivo, folio, idSucursal) values (@id, @identificador, @consecutivo, @folio, @idSucursal)";
            bd.ejecutar(insertar, "@id", 1, "@identificador", 10, "@consecutivo", 100, "@folio", 500, "@idSucursal", 1);
            bd.ejecutar(insertar, "@id", 2, "@identificador", 10, "@consecutivo", 200, "@folio", 501, "@idSucursal", 1);
            // Branch 99 is never inserted into sucursal, and the last assertion depends on that.
            bd.ejecutar(insertar, "@id", 3, "@identificador", 11, "@consecutivo", 100, "@folio", 502, "@idSucursal", 99);

            ConsultaDevolucion consulta = new ConsultaDevolucion();
            DataTable porIdentificador = bd.ejecutar(consulta.buscar(10), "@consecutivo", 100, "@identificador", 10);
            Assert.Equal(1, porIdentificador.Rows.Count);
            Assert.Equal(1L, porIdentificador.Rows[0]["idDevolucion"]);
            // The abbreviation comes from the joined sucursal row of branch 1.
            Assert.Equal("CEN", porIdentificador.Rows[0]["abreviatura"]);

            // An identifier of zero makes the text match on folio, so @folio is bound in place of
            // @identificador; consecutive 100 with folio 501 matches nothing, because folio 501
            // belongs to consecutive 200.
            DataTable porFolio = bd.ejecutar(consulta.buscar(0), "@consecutivo", 200, "@folio", 501);
            Assert.Equal(1, porFolio.Rows.Count);
            Assert.Equal(2L, porFolio.Rows[0]["idDevolucion"]);
            Assert.Empty(bd.ejecutar(consulta.buscar(0), "@consecutivo", 100, "@folio", 501).Rows);

            // Return 3 matches both identifier and consecutive, but its branch has no sucursal
            // row, so the expected empty result shows that returns without a branch are dropped.
            Assert.Empty(bd.ejecutar(consulta.buscar(11), "@consecutivo", 100, "@identificador", 11).Rows);
        }
    }
}
