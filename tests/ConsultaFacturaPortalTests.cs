/*
 * Checks the portal invoice programming texts. The constructor clears the invoice and product
 * tables, programar inserts an invoice with fixed fiscal values, buscar lists invoices by status,
 * and comentar stores a comment together with a status. The tests cover status changes and retry
 * counting, folio reservation from a counter row, and replacing an invoice's stored products.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common.Entities;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    [Collection("BaseDatos")]
    public class ConsultaFacturaPortalTests
    {
        private readonly BaseDatos bd;
        private readonly ConsultaFacturaPortal consulta = new ConsultaFacturaPortal();

        public ConsultaFacturaPortalTests(BaseDatos bd)
        {
            this.bd = bd;
            // Each test reuses invoice id 1, so both tables must be emptied before every test.
            bd.ejecutar("delete from portalfacturas; delete from productocontpaqi");
        }

        /// <summary>
        /// serie and folio may be null; a lookup by code is expected to return them as an empty
        /// string and zero.
        /// </summary>
        private void programar(Int64 id, string codigo, int idSucursal, string serie, object folio, EstatusCfdi estatus)
        {
            bd.ejecutar(consulta.insertarProgramacion(), "@idFacturaPortal", id, "@codigoFacturacion", codigo,
                "@idDatosFiscales", 1, "@idSucursal", idSucursal, "@serie", serie, "@folio", folio, "@total", 116.5m,
                "@comentarios", "", "@estatus", (int)estatus, "@usuarioCreacion", "ana", "@usuarioModificacion", "ana",
                "@formaPago", "01", "@regimenFiscal", "601", "@usoCfdi", "G03", "@tipoElemento", 1, "@contacto", "ana@correo");
        }

        private DataTable buscar(EstatusCfdi estatus)
        {
            // Passing null as the code leaves the status as the only filter.
            return bd.ejecutar(consulta.buscarProgramacion(null, estatus), "@estatus", (int)estatus);
        }

        private void comentar(EstatusCfdi estatus, Int64 id, string codigo)
        {
            bd.ejecutar(consulta.actualizarComentarios(estatus), "@comentarios", "intento", "@estatus", (int)estatus,
                "@idFacturaPortal", id, "@codigoFacturacion", codigo);
        }

        [Fact]
        public void programacionPendienteProcesarYComentarios()
        {
            // Invoices 2 and 4 share the pending status with invoice 1, yet only invoice 1 is
            // expected in the pending list; invoice 2 has only a serie and invoice 4 only a folio.
            programar(1, "F1", 3, null, null, EstatusCfdi.PENDIENTE);
            programar(2, "F2", 2, "A", null, EstatusCfdi.PENDIENTE);
            programar(4, "F4", 2, null, 7, EstatusCfdi.PENDIENTE);
            programar(3, "F3", 1, "C", 1, EstatusCfdi.PROCESAR);

            DataRow porCodigo = bd.ejecutar(consulta.buscarProgramacion("F1"), "@codigoFacturacion", "F1").Rows[0];
            Assert.Equal("", porCodigo["serie"]);
            Assert.Equal(0L, Convert.ToInt64(porCodigo["folio"]));
            // A newly programmed invoice starts with zero tries.
            Assert.Equal(0, porCodigo["intentos"]);
            DataTable pendientes = buscar(EstatusCfdi.PENDIENTE);
            Assert.Equal(1, pendientes.Rows.Count);
            Assert.Equal(1L, pendientes.Rows[0]["idFacturaPortal"]);

            // Moves invoice 1 to PROCESAR with serie B and folio 9; the list then expects invoice
            // 3 first and invoice 1 second, carrying its new serie and folio.
            bd.ejecutar(consulta.actualizarProgramacion(), "@serie", "B", "@folio", 9, "@estatus", (int)EstatusCfdi.PROCESAR,
                "@comentarios", "", "@idFacturaPortal", 1, "@codigoFacturacion", "F1");
            DataTable procesar = buscar(EstatusCfdi.PROCESAR);
            Assert.Equal(2, procesar.Rows.Count);
            Assert.Equal(3L, procesar.Rows[0]["idFacturaPortal"]);
            Assert.Equal("B", procesar.Rows[1]["serie"]);
            Assert.Equal(9L, Convert.ToInt64(procesar.Rows[1]["folio"]));

            // Each comment adds one try, so five comments in PROCESAR bring invoice 3 to five
            // tries.
            for (int i = 0; i < 5; i++)
                comentar(EstatusCfdi.PROCESAR, 3, "F3");
            comentar(EstatusCfdi.TIMBRADO, 1, "F1");
            // Invoice 1 has moved to TIMBRADO, and invoice 3 still has PROCESAR status but no
            // longer appears in the PROCESAR list after five tries, so the list is expected to be
            // empty.
            Assert.Empty(buscar(EstatusCfdi.PROCESAR).Rows);
            DataRow tercera = bd.ejecutar(consulta.buscarProgramacion("F3"), "@codigoFacturacion", "F3").Rows[0];
            Assert.Equal(5, tercera["intentos"]);
            Assert.Equal((int)EstatusCfdi.PROCESAR, tercera["estatus"]);
            DataRow timbrada = buscar(EstatusCfdi.TIMBRADO).Rows[0];
            Assert.Equal(1L, timbrada["idFacturaPortal"]);
            // A single comment counts as one try whatever the new status is.
            Assert.Equal(1, timbrada["intentos"]);
        }

        [Fact]
        public void selectFolioContpaqiReservaElSiguiente()
        {
            // The counter row holds 41 for this branch, serie, company and concept.
            bd.ejecutar("insert into contpaqifolio(idSucursal, serie, idEmpresaContpaq, codigoConcepto, folio) values (1, 'A', 5, '4', 41)");
            object[] parametros = { "@idSucursal", 1, "@serie", "A", "@idEmpresaContpaq", 5, "@codigoConcepto", "4" };

            // Each call returns the next number and keeps it, so two calls give 42 and then 43;
            // replacing the serie with one that has no counter row returns no rows.
            Assert.Equal(42, bd.ejecutar(consulta.selectFolioContpaqi(), parametros).Rows[0]["folio"]);
            Assert.Equal(43, bd.ejecutar(consulta.selectFolioContpaqi(), parametros).Rows[0]["folio"]);
            parametros[3] = "Z";
            Assert.Empty(bd.ejecutar(consulta.selectFolioContpaqi(), parametros).Rows);
        }

        [Fact]
        public void procesarInformacionElementoReemplazaLosProductos()
        {
            programar(1, "F1", 3, null, null, EstatusCfdi.PENDIENTE);
            // The products go into the text-building call itself rather than the parameter list,
            // so a code containing a quote and a backslash checks that such characters reach the
            // table unchanged.
            List<ProductoContpaqi> productos = new List<ProductoContpaqi>
            {
                new ProductoContpaqi { idProducto = 7, codigoProducto = "A'B\\C", codigoUnidadBase = "H87", controlExistencia = 1,
                    tipoProducto = 1, fechaAltaProducto = new DateTime(2026, 2, 3), codigoAlmacen = "1", unidades = 2.5m, precio = 10.25m },
                new ProductoContpaqi { idProducto = 8, codigoProducto = "P8", codigoUnidadBase = "KGM", controlExistencia = 0,
                    tipoProducto = 2, fechaAltaProducto = new DateTime(2026, 2, 4), codigoAlmacen = "2", unidades = 1m, precio = 3m }
            };
            // Running the same text twice still leaves two products, not four, so each run
            // replaces the invoice's products.
            for (int i = 0; i < 2; i++)
                bd.ejecutar(consulta.procesarInformacionElemento(productos), "@estatus", (int)EstatusCfdi.PROCESAR,
                    "@estatusElemento", 4, "@consecutivoElemento", 120, "@fechaElemento", new DateTime(2026, 2, 5, 9, 30, 0),
                    "@idElemento", 900, "@idFacturaPortal", 1, "@usuarioCreacion", "ana");

            DataTable guardados = bd.ejecutar(consulta.productosProgramacion(), "@idFacturaPortal", 1);
            // The stored row order isn't asserted, so the rows are sorted by product id before
            // being checked.
            guardados.DefaultView.Sort = "idProducto";
            guardados = guardados.DefaultView.ToTable();
            Assert.Equal(2, guardados.Rows.Count);
            Assert.Equal("A'B\\C", guardados.Rows[0]["codigoProducto"]);
            Assert.Equal("H87", guardados.Rows[0]["codigoUnidadBase"]);
            Assert.Equal(new DateTime(2026, 2, 3), guardados.Rows[0]["fechaAltaProducto"]);
            Assert.Equal(2.5m, guardados.Rows[0]["unidades"]);
            Assert.Equal(10.25m, guardados.Rows[0]["precio"]);
            Assert.Equal("P8", guardados.Rows[1]["codigoProducto"]);

            // The same text also updates the invoice header with the status and the element's
            // status, consecutive, date and id.
            DataRow encabezado = bd.ejecutar(consulta.buscarProgramacion("F1"), "@codigoFacturacion", "F1").Rows[0];
            Assert.Equal((int)EstatusCfdi.PROCESAR, encabezado["estatus"]);
            Assert.Equal(4, Convert.ToInt32(encabezado["estatusElemento"]));
            Assert.Equal(120, Convert.ToInt32(encabezado["consecutivoElemento"]));
            Assert.Equal(new DateTime(2026, 2, 5, 9, 30, 0), Convert.ToDateTime(encabezado["fechaElemento"]));
            Assert.Equal(900L, encabezado["idElemento"]);
        }
    }
}
