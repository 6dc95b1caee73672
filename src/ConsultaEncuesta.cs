/*
 * Builds the SQL for survey questions, answers and reports over the ENCUESTA, RESPUESTA_ENCUESTA,
 * ENCUESTA_ELEMENTO and ENCUESTA_RESPONDIDA tables. listaPreguntas gives every question of a type
 * along with any answer already stored for one element. elementoEncuesta reads the survey header
 * of that element. reporteEncuesta turns the answers into one row per survey and one column per
 * question. validarEncuesta reads the status recorded for an element code and survey type.
 */
using System;
using System.Text;
using Common.Objetos;
using Common.Entities;
using Common.ValueObjects;

namespace Common.Querys
{
    public class ConsultaEncuesta
    {
        public StringBuilder listaPreguntas(){
            StringBuilder sql = new StringBuilder();
            // The ifnull defaults give unanswered questions idElemento 0, usuario '' and the
            // current time as fecha, while respuesta and contestado stay null. Readers can tell
            // answered from unanswered questions by contestado.
            sql.Append("select\tdistinct B.idPreguntaEncuesta, A.idEncuesta, A.consecutivo, A.pregunta, ifnull(B.idElemento,0) as idElemento, ");
            sql.Append("B.respuesta, ifnull(B.usuario,'') as usuario, ");
            sql.Append("ifnull(B.fecha,now()) as fecha, A.tipo,B.respuesta as contestado, A.tipoRespuesta ");
            sql.Append(String.Format("from {0} A ", Tablas.ENCUESTA));
            // The element filter sits in the join condition and not in WHERE, so every question of
            // @tipo is still listed even when this element has no answer. If it were moved to
            // WHERE, unanswered questions would drop out.
            sql.Append(String.Format("left\tjoin {0} B on (A.idEncuesta=B.idPreguntaEncuesta and idElemento=@idElemento and A.tipo=B.tipo) ", Tablas.RESPUESTA_ENCUESTA));
            sql.Append("where A.tipo=@tipo ");
            // Ordering by consecutivo returns the questions in their numbered sequence.
            sql.Append("order by A.consecutivo ; ");

            return sql;
        }

        public StringBuilder elementoEncuesta(){
            StringBuilder sql = new StringBuilder();
            // Matches on both element and survey type, so one element can hold a separate header
            // for each survey type.
            sql.Append("select\tdistinct idEncuestaElemento,idElemento,observaciones,nombreCliente,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion ");
            sql.Append(String.Format("from {0} ",Tablas.ENCUESTA_ELEMENTO));
            sql.Append("where idElemento=@idElemento ");
            sql.Append("and tipoEncuesta=@tipo ");

            return sql;
        }

        /// <summary>
        /// The three blocks are independent ifs on the type, each producing a complete query. A
        /// value that matches none of them returns an empty builder. Each block pivots the answers:
        /// grouping by survey, MAX(case consecutivo when n) lifts the answer to question n into its
        /// own column, and COALESCE turns a missing answer into 0. For example, an ENTREGA survey
        /// with answers to questions 1, 2, 4 and 5 shows 0 in the third column.
        /// </summary>
        public StringBuilder reporteEncuesta(TipoEncuesta tipoEncuesta){
            StringBuilder sql = new StringBuilder();

            if(tipoEncuesta == TipoEncuesta.ENTREGA){
                sql.Append("select\tA.nombreCliente as 'Cliente', DATE_FORMAT(A.fechaCreacion,'%d/%m/%Y') as 'Fecha de aplicacion', ");
                // Maps the stored type codes 0, 1 and 2 to their names; any other code gives null
                // in this column.
                sql.Append("(case A.tipoEncuesta when 0 then 'ENTREGA' when 1 then 'POST_VENTA' when 2 then 'MOSTRADOR' end) as 'Tipo de Encuesta (Presencial/Post Venta)', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 1 then respuesta end)),0) as 'Su pedido llego a tiempo', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 2 then respuesta end)),0) as 'Los productos son los correctos', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 3 then respuesta end)),0) as 'Las cantidades son las correctas', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 4 then respuesta end)),0) as 'Descarga con danos', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 5 then respuesta end)),0) as 'Calificacion general', ");
                sql.Append("A.observaciones as Sugerencias ");
                sql.Append(String.Format("from \t{0} A ", Tablas.ENCUESTA_ELEMENTO));
                // Joining A to B on both element and type keeps answers of other survey types out
                // of each row. The @tipoEncuesta condition limits A to the requested type.
                sql.Append(String.Format("inner\tjoin {0} B on (A.idElemento=B.idElemento and A.tipoEncuesta = @tipoEncuesta and A.tipoEncuesta=B.tipo) ", Tablas.RESPUESTA_ENCUESTA));
                sql.Append(String.Format("inner\tjoin {0} C on (B.idPreguntaEncuesta=C.idEncuesta and A.tipoEncuesta=C.tipo) ", Tablas.ENCUESTA));
                // The range compares 'YYYY-MM-DD' text with an inclusive BETWEEN, so both bounds
                // must be in that format and both end days are included in full.
                sql.Append("where DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                // The grouping includes the full creation timestamp, so two surveys of the same
                // client taken at different times give two separate rows.
                sql.Append("group \tby A.nombreCliente,A.fechaCreacion,A.tipoEncuesta ");
            }

            // The POST_VENTA layout pivots nine questions, using the same joins, date range and
            // grouping as the ENTREGA block.
            if(tipoEncuesta == TipoEncuesta.POST_VENTA){
                sql.Append("select\tA.nombreCliente as 'Cliente', DATE_FORMAT(A.fechaCreacion,'%d/%m/%Y') as 'Fecha de aplicacion', ");
                sql.Append("(case A.tipoEncuesta when 0 then 'ENTREGA' when 1 then 'POST_VENTA' when 2 then 'MOSTRADOR' end) as 'Tipo de Encuesta (Presencial/Post Venta)', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 1 then respuesta end)),0) as 'Encontro todo lo que buscaba', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 2 then respuesta end)),0) as 'Calidad en el servicio', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 3 then respuesta end)),0) as 'Rapidez en la atencion', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 4 then respuesta end)),0) as 'Amabilidad en la atencion', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 5 then respuesta end)),0) as Precios, ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 6 then respuesta end)),0) as 'Variedad de productos', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 7 then respuesta end)),0) as 'Su entrega fue a domicilio', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 8 then respuesta end)),0) as 'Como calificaria al chofer', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 9 then respuesta end)),0) as 'Calificacion general ', ");
                sql.Append("A.observaciones as Sugerencias ");
                sql.Append(String.Format("from \t{0} A ", Tablas.ENCUESTA_ELEMENTO));
                sql.Append(String.Format("inner\tjoin {0} B on (A.idElemento=B.idElemento and A.tipoEncuesta = @tipoEncuesta and A.tipoEncuesta=B.tipo) ", Tablas.RESPUESTA_ENCUESTA));
                sql.Append(String.Format("inner\tjoin {0} C on (B.idPreguntaEncuesta=C.idEncuesta and A.tipoEncuesta=C.tipo) ", Tablas.ENCUESTA));
                sql.Append("where DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                sql.Append("group \tby A.nombreCliente,A.fechaCreacion,A.tipoEncuesta ");
            }

            // The MOSTRADOR layout pivots eleven questions. Question numbers beyond those a type
            // actually has simply come out as 0.
            if (tipoEncuesta == TipoEncuesta.MOSTRADOR){
                sql.Append("select\tA.nombreCliente as 'Cliente', DATE_FORMAT(A.fechaCreacion,'%d/%m/%Y') as 'Fecha de aplicacion', ");
                sql.Append("(case A.tipoEncuesta when 0 then 'ENTREGA' when 1 then 'POST_VENTA' when 2 then 'MOSTRADOR' end) as 'Tipo de Encuesta (Presencial/Post Venta)', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 1 then respuesta end)),0) as 'Encontro todo lo que buscaba', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 2 then respuesta end)),0) as 'Imagen del negocio', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 3 then respuesta end)),0) as 'Rapidez en la atencion', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 4 then respuesta end)),0) as 'Amabilidad en la atencion', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 5 then respuesta end)),0) as 'Precios', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 6 then respuesta end)),0) as 'Variedad de productos', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 7 then respuesta end)),0) as 'Medios de Pago', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 8 then respuesta end)),0) as 'Condiciones de Entrega', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 9 then respuesta end)),0) as 'Por que medio se entero del Negocio', ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 10 then respuesta end)),0) as Calificacion, ");
                sql.Append("COALESCE(MAX((case  C.consecutivo when 11 then respuesta end)),0) as 'Volveria a comprar con Nosotros', ");
                sql.Append("A.observaciones as Sugerencias ");
                sql.Append(String.Format("from \t{0} A ", Tablas.ENCUESTA_ELEMENTO));
                sql.Append(String.Format("inner\tjoin {0} B on (A.idElemento=B.idElemento and A.tipoEncuesta = @tipoEncuesta and A.tipoEncuesta=B.tipo) ", Tablas.RESPUESTA_ENCUESTA));
                sql.Append(String.Format("inner\tjoin {0} C on (B.idPreguntaEncuesta=C.idEncuesta and A.tipoEncuesta=C.tipo) ", Tablas.ENCUESTA));
                sql.Append("where DATE_FORMAT(A.fechaCreacion,'%Y-%m-%d') between @fechaInicio and @fechaFin ");
                sql.Append("group \tby A.nombreCliente,A.fechaCreacion,A.tipoEncuesta ");
            }

            return sql;
        }

        /// <summary>
        /// Returns one estatus row for each record matching the element code and type, and no rows
        /// if the survey was never recorded.
        /// </summary>
        public StringBuilder validarEncuesta(){
            StringBuilder sql = new StringBuilder();
            
            sql.Append("select estatus ");
            sql.Append(String.Format("from {0} ", Tablas.ENCUESTA_RESPONDIDA));
            sql.Append("where codigoElemento=@codigoElemento ");
            sql.Append("and tipoEncuesta=@tipoEncuesta ");

            return sql;
        }
    }
}
