/*
 * Checks the survey queries. The constructor empties the four survey tables, and helpers insert
 * questions, answers and survey elements. One test covers the question list for one element with
 * its answers, the element header and the answered-survey check. A theory builds the date-range
 * report for each survey kind, where the number of answer columns follows the number of questions.
 */
using System;
using System.Data;
using Common.Querys;
using Common.ValueObjects;
using Xunit;

namespace Common.Tests
{
    [Collection("BaseDatos")]
    public class ConsultaEncuestaTests
    {
        private readonly BaseDatos bd;
        private readonly ConsultaEncuesta consulta = new ConsultaEncuesta();

        public ConsultaEncuestaTests(BaseDatos bd)
        {
            this.bd = bd;
            // xUnit builds a new instance for each test case, and the theory runs three times
            // against the same database, so without this delete the fixed ids of an earlier run
            // would collide.
            bd.ejecutar("delete from encuesta; delete from respuestaencuesta; delete from encuestaelemento; delete from encuestarespondida");
        }

        private void pregunta(Int64 idEncuesta, int consecutivo, int tipo)
        {
            bd.ejecutar("insert into encuesta(idEncuesta, consecutivo, pregunta, tipo, tipoRespuesta) values (@id, @consecutivo, @pregunta, @tipo, 1)",
                "@id", idEncuesta, "@consecutivo", consecutivo, "@pregunta", "Pregunta " + consecutivo, "@tipo", tipo);
        }

        private void respuesta(Int64 idEncuesta, Int64 idElemento, string valor, int tipo)
        {
            bd.ejecutar("insert into respuestaencuesta(idPreguntaEncuesta, idElemento, respuesta, usuario, fecha, tipo) values (@id, @idElemento, @respuesta, 'ana', now(), @tipo)",
                "@id", idEncuesta, "@idElemento", idElemento, "@respuesta", valor, "@tipo", tipo);
        }

        private void elemento(Int64 idElemento, string cliente, DateTime fecha, int tipo)
        {
            // The row id and idElemento take the same value, and observaciones always gets the
            // text that the report test reads back under Sugerencias.
            bd.ejecutar("insert into encuestaelemento(idEncuestaElemento, idElemento, observaciones, nombreCliente, tipoEncuesta, fechaCreacion) values (@id, @id, 'sin comentarios', @cliente, @tipo, @fecha)",
                "@id", idElemento, "@cliente", cliente, "@tipo", tipo, "@fecha", fecha);
        }

        [Fact]
        public void listaPreguntasElementoYValidacion()
        {
            // Question 2 has the lower consecutive within kind 0 and question 3 is of kind 1, so
            // the list expects questions 2 then 1 and leaves out 3.
            pregunta(1, 2, 0);
            pregunta(2, 1, 0);
            pregunta(3, 1, 1);
            respuesta(1, 50, "5", 0);
            // The answer given for element 51 must not show for element 50: question 2 comes back
            // with idElemento 0, an empty usuario and a null answer, like an unanswered question.
            respuesta(2, 51, "3", 0);
            elemento(50, "Cliente A", new DateTime(2026, 3, 1), 0);
            // Status 2 is the value that validarEncuesta is expected to return for this code and
            // kind.
            bd.ejecutar("insert into encuestarespondida(codigoElemento, tipoEncuesta, estatus) values ('V-50', 0, 2)");

            DataTable preguntas = bd.ejecutar(consulta.listaPreguntas(), "@idElemento", 50, "@tipo", 0);
            Assert.Equal(2, preguntas.Rows.Count);
            Assert.Equal(2L, preguntas.Rows[0]["idEncuesta"]);
            Assert.Equal(0L, preguntas.Rows[0]["idElemento"]);
            Assert.Equal("", preguntas.Rows[0]["usuario"]);
            Assert.Equal(DBNull.Value, preguntas.Rows[0]["respuesta"]);
            Assert.Equal(1L, preguntas.Rows[1]["idEncuesta"]);
            Assert.Equal(50L, preguntas.Rows[1]["idElemento"]);
            Assert.Equal("5", preguntas.Rows[1]["respuesta"]);
            Assert.Equal("ana", preguntas.Rows[1]["usuario"]);

            DataTable encabezado = bd.ejecutar(consulta.elementoEncuesta(), "@idElemento", 50, "@tipo", 0);
            Assert.Equal("Cliente A", encabezado.Rows[0]["nombreCliente"]);
            // The same element with kind 1 yields no header, so the kind is part of the match.
            Assert.Empty(bd.ejecutar(consulta.elementoEncuesta(), "@idElemento", 50, "@tipo", 1).Rows);

            Assert.Equal(2, bd.ejecutar(consulta.validarEncuesta(), "@codigoElemento", "V-50", "@tipoEncuesta", 0).Rows[0]["estatus"]);
            Assert.Empty(bd.ejecutar(consulta.validarEncuesta(), "@codigoElemento", "V-99", "@tipoEncuesta", 0).Rows);
        }

        [Theory]
        [InlineData(TipoEncuesta.ENTREGA, 5)]
        [InlineData(TipoEncuesta.POST_VENTA, 9)]
        [InlineData(TipoEncuesta.MOSTRADOR, 11)]
        public void reporteEncuestaDentroDeLasFechas(TipoEncuesta tipoEncuesta, int preguntas)
        {
            // Questions get ids and consecutives from 1 up to preguntas, so each kind's report has
            // 5, 9 or 11 question columns.
            int tipo = (int)tipoEncuesta;
            for (int consecutivo = 1; consecutivo <= preguntas; consecutivo++)
                pregunta(consecutivo, consecutivo, tipo);
            // Elements 1 and 2 sit at the first instant and the last minute of the range, and
            // element 3 falls just after the end date; the expected two rows show that the end
            // date covers its whole day and nothing beyond it.
            elemento(1, "Inicio", new DateTime(2026, 4, 1, 0, 0, 0), tipo);
            elemento(2, "Fin", new DateTime(2026, 4, 30, 23, 59, 0), tipo);
            elemento(3, "Fuera", new DateTime(2026, 5, 1, 0, 0, 0), tipo);
            respuesta(1, 1, "4", tipo);
            respuesta(preguntas, 1, "5", tipo);
            respuesta(2, 2, "3", tipo);
            // Element 3 is given an answer too, so its absence comes from the date filter and not
            // from missing answers.
            respuesta(1, 3, "1", tipo);

            DataTable reporte = bd.ejecutar(consulta.reporteEncuesta(tipoEncuesta), "@tipoEncuesta", tipo,
                "@fechaInicio", "2026-04-01", "@fechaFin", "2026-04-30");
            // The report's own row order isn't asserted; sorting by Cliente puts Fin before
            // Inicio.
            reporte.DefaultView.Sort = "Cliente";
            DataTable ordenado = reporte.DefaultView.ToTable();

            Assert.Equal(2, ordenado.Rows.Count);
            DataRow fin = ordenado.Rows[0], inicio = ordenado.Rows[1];
            Assert.Equal("Fin", fin["Cliente"]);
            // Column 1 holds the date as day/month/year and column 2 the kind's enum name;
            // question columns start at index 3, so question n sits at column 2 + n.
            Assert.Equal("30/04/2026", fin[1]);
            Assert.Equal(tipoEncuesta.ToString(), fin[2]);
            // An unanswered question shows as the text 0 rather than null.
            Assert.Equal("0", fin[3]);
            Assert.Equal("3", fin[4]);
            Assert.Equal("4", inicio[3]);
            Assert.Equal("0", inicio[4]);
            Assert.Equal("5", inicio[2 + preguntas]);
            Assert.Equal("sin comentarios", inicio["Sugerencias"]);
        }
    }
}
