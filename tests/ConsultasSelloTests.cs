/*
 * Checks the folder structure queries. The template structure is read by parent in consecutive
 * order. Branch structures are saved through guardarEstructuraSucursal and then read by name and
 * parent, by parent alone, by code, or by a LIKE filter within a main code.
 */
using System;
using System.Data;
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    [Collection("BaseDatos")]
    public class ConsultasSelloTests
    {
        private readonly BaseDatos bd;
        private readonly ConsultasSello consulta = new ConsultasSello();

        public ConsultasSelloTests(BaseDatos bd)
        {
            this.bd = bd;
        }

        [Fact]
        public void obtenerEstructuraEnOrdenDeConsecutivo()
        {
            // Rows are inserted out of consecutive order, so the expected Actas-then-Contratos
            // result shows sorting by consecutivo; the root has parent 0 and so isn't one of
            // parent 1's children.
            bd.ejecutar("insert into estructuracarpetas(idEstructuraCarpetas, codigo, nombreCarpeta, padre, consecutivo) values " +
                "(1, '1', 'Raiz', 0, 1), (2, '1.2', 'Contratos', 1, 2), (3, '1.1', 'Actas', 1, 1)");

            DataTable hijos = bd.ejecutar(consulta.obtenerEstructura(), "@padre", 1);
            Assert.Equal(2, hijos.Rows.Count);
            Assert.Equal("Actas", hijos.Rows[0]["nombreCarpeta"]);
            Assert.Equal("Contratos", hijos.Rows[1]["nombreCarpeta"]);
        }

        [Fact]
        public void estructuraSucursalGuardaBuscaYFiltra()
        {
            string[] nombres = { "Centro", "Norte", "Actas Centro" };
            Int64[] padres = { 0, 0, 1 };
            string[] principales = { "S1", "S1", "S2" };
            // consecutivo runs 3, 2, 1 while ids run 1, 2, 3, so expecting Norte before Centro in
            // the parent-0 search shows ordering by consecutivo.
            for (int i = 0; i < nombres.Length; i++)
                bd.ejecutar(consulta.guardarEstructuraSucursal(), "@idEstructuraSucursal", i + 1, "@codigo", "C" + (i + 1),
                    "@nombreArchivoCarpeta", nombres[i], "@nivel", 1, "@porcentaje", 0m, "@padre", padres[i], "@rutaFisica", "/" + nombres[i],
                    "@usuarioCreacion", "ana", "@fechaCreacion", DateTime.Now, "@usuarioModificacion", "ana",
                    "@fechaModificacion", DateTime.Now, "@consecutivo", 3 - i, "@tipoArchivo", "carpeta", "@permiteAgregar", true,
                    "@codigoPrincipal", principales[i]);

            // A non-blank name adds the @sucursal filter; Norte's parent is 0, so asking for
            // parent 1 returns nothing.
            DataTable porNombre = bd.ejecutar(consulta.obtenerEstructuraSucursal("Norte"), "@sucursal", "Norte", "@padre", 0);
            Assert.Equal(1, porNombre.Rows.Count);
            Assert.Equal("C2", porNombre.Rows[0]["codigo"]);
            Assert.Empty(bd.ejecutar(consulta.obtenerEstructuraSucursal("Norte"), "@sucursal", "Norte", "@padre", 1).Rows);

            // A name made only of spaces drops the name filter, so @sucursal isn't bound and both
            // parent-0 folders return.
            DataTable hijos = bd.ejecutar(consulta.obtenerEstructuraSucursal("  "), "@padre", 0);
            Assert.Equal(2, hijos.Rows.Count);
            Assert.Equal("Norte", hijos.Rows[0]["nombreArchivoCarpeta"]);

            // Called with no name, the text searches by code.
            DataTable porCodigo = bd.ejecutar(consulta.obtenerEstructuraSucursal(), "@codigo", "C3");
            Assert.Equal("Actas Centro", porCodigo.Rows[0]["nombreArchivoCarpeta"]);
            Assert.Equal("/Actas Centro", porCodigo.Rows[0]["rutaFisica"]);

            // The pattern matches both Centro and Actas Centro, but only Centro has main code S1.
            DataTable filtro = bd.ejecutar(consulta.filtroEstructuraSucursal(), "@filtro", "%Centro%", "@codigoPrincipal", "S1");
            Assert.Equal(1, filtro.Rows.Count);
            Assert.Equal("C1", filtro.Rows[0]["codigo"]);
        }
    }
}
