/*
 * Checks the holiday save and lookup texts. A helper binds all eight save parameters and sets both
 * the creation user and the modification user from one value. One test inserts a row, updates it
 * and reads it back by id. The other seeds four rows and queries them by year, by id, and by date
 * while leaving out one id.
 */
using System;
using System.Data;
using Common.Querys;
using Xunit;

namespace Common.Tests
{
    [Collection("BaseDatos")]
    public class ConsultaDiaFestivoTests
    {
        private readonly BaseDatos bd;
        private readonly ConsultaDiaFestivo consulta = new ConsultaDiaFestivo();

        public ConsultaDiaFestivoTests(BaseDatos bd)
        {
            this.bd = bd;
        }

        /// <summary>
        /// The creation user and the modification user both get usuario, so the update test can
        /// tell which of the two an update keeps.
        /// </summary>
        private void guardar(Boolean actualizar, Int64 id, DateTime fecha, string descripcion, int estatus, string usuario)
        {
            bd.ejecutar(consulta.guardar(actualizar), "@idDiaFestivo", id, "@fecha", fecha, "@descripcion", descripcion,
                "@estatus", estatus, "@usuarioCreacion", usuario, "@fechaCreacion", DateTime.Now,
                "@fechaModificacion", DateTime.Now, "@usuarioModificacion", usuario);
        }

        [Fact]
        public void guardarInsertaYActualizaConservandoLaCreacion()
        {
            guardar(false, 1, new DateTime(2025, 12, 25), "Navidad", 1, "ana");
            // The update call passes a new user as the creator too, yet the assertions expect the
            // original creator to stay while date, description, status and modifier change.
            guardar(true, 1, new DateTime(2025, 12, 24), "Nochebuena", 0, "luis");

            DataRow fila = bd.ejecutar(consulta.diasFestivos(1), "@idDiaFestivo", 1).Rows[0];
            Assert.Equal(new DateTime(2025, 12, 24), fila["fecha"]);
            Assert.Equal("Nochebuena", fila["descripcion"]);
            Assert.Equal(0, fila["estatus"]);
            Assert.Equal("ana", fila["usuarioCreacion"]);
            Assert.Equal("luis", fila["usuarioModificacion"]);
        }

        [Fact]
        public void diasFestivosPorAnioIdYFecha()
        {
            guardar(false, 11, new DateTime(2026, 1, 1), "Anio Nuevo", 1, "ana");
            guardar(false, 12, new DateTime(2026, 5, 1), "Dia del Trabajo", 1, "ana");
            guardar(false, 13, new DateTime(2026, 5, 1), "Otro registro", 1, "ana");
            guardar(false, 14, new DateTime(2027, 1, 1), "Anio Nuevo", 1, "ana");

            // Ids 11 to 13 fall in the requested year and id 14 in the next, so three rows come
            // back; row 1 from the other test is dated in a different year and doesn't affect the
            // count, whichever test runs first.
            DataTable porAnio = bd.ejecutar(consulta.diasFestivos(), "@anio", "2026");
            Assert.Equal(3, porAnio.Rows.Count);

            DataTable porId = bd.ejecutar(consulta.diasFestivos(14), "@idDiaFestivo", 14);
            Assert.Equal(1, porId.Rows.Count);
            Assert.Equal(new DateTime(2027, 1, 1), porId.Rows[0]["fecha"]);

            // Ids 12 and 13 share the date; passing 12 as the id to leave out expects only 13
            // back.
            DataTable porFecha = bd.ejecutar(consulta.diasFestivos(12, true), "@fecha", "2026-05-01", "@idDiaFestivo", 12);
            Assert.Equal(1, porFecha.Rows.Count);
            Assert.Equal(13L, porFecha.Rows[0]["idDiaFestivo"]);
        }
    }
}
