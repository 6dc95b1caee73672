/*
 * Builds the SQL for two folder trees: the template in ESTRUCTURA_CARPETAS and the per-branch tree
 * in ESTRUCTURA_SUCURSAL. Nodes link to their parent through padre, so the children of one node
 * are read by @padre in consecutivo order. Single nodes are read by codigo, new nodes are inserted
 * with every column supplied by the caller, and names are searched with LIKE inside one
 * codigoPrincipal.
 */
using System;
using System.Text;
using Common.Objetos;
using Common.ValueObjects;

namespace Common.Querys
{
    public class ConsultasSello
    {
        public StringBuilder obtenerEstructura(){
            StringBuilder sql = new StringBuilder();
            
            sql.Append("select idEstructuraCarpetas, codigo, nombreCarpeta, nivel, porcentaje, padre,  ");
            sql.Append("usuarioCreacion, fechaCreacion, usuarioModificacion, fechaModificacion, consecutivo, permiteAgregar ");
            sql.Append(String.Format("from {0} ", Tablas.ESTRUCTURA_CARPETAS));
            sql.Append("where padre=@padre ");
            sql.Append("order by consecutivo ");

            return sql;
        }

        /// <summary>
        /// The name filter is added only when the argument is not blank after trimming. A null
        /// argument throws NullReferenceException on Trim. A call with no arguments binds to the
        /// parameterless overload below and not to this one, because C# prefers the candidate
        /// without omitted optional parameters.
        /// </summary>
        public StringBuilder obtenerEstructuraSucursal(string sucursal = ""){
            StringBuilder sql = new StringBuilder();
            
            sql.Append("select idEstructuraSucursal,codigo,nombreArchivoCarpeta,nivel,porcentaje,padre,rutaFisica,  ");
            sql.Append("usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion,consecutivo,tipoArchivo, permiteAgregar, codigoPrincipal ");
            sql.Append(String.Format("from {0} ", Tablas.ESTRUCTURA_SUCURSAL));
            sql.Append("where 1 = 1 ");
            if(sucursal.Trim().Length>0)
                sql.Append("and nombreArchivoCarpeta=@sucursal ");

            sql.Append("and padre=@padre ");
            sql.Append("order by consecutivo ");

            return sql;
        }

        public StringBuilder guardarEstructuraSucursal(){
            StringBuilder sql = new StringBuilder();
            
            // Every column, including the creation and modification timestamps, comes from a
            // parameter, so the caller must supply them all.
            sql.Append(String.Format("insert into {0}(idEstructuraSucursal,codigo,nombreArchivoCarpeta,nivel,porcentaje,padre,rutaFisica,usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion,consecutivo,tipoArchivo,permiteAgregar,codigoPrincipal)values ", Tablas.ESTRUCTURA_SUCURSAL));
            sql.Append("(@idEstructuraSucursal,@codigo,@nombreArchivoCarpeta,@nivel,@porcentaje,@padre,@rutaFisica,@usuarioCreacion,@fechaCreacion,@usuarioModificacion,@fechaModificacion,@consecutivo,@tipoArchivo,@permiteAgregar,@codigoPrincipal) ");
            
            return sql;
        }

        public StringBuilder obtenerEstructuraSucursal(){
            StringBuilder sql = new StringBuilder();
            
            sql.Append("select idEstructuraSucursal,codigo,nombreArchivoCarpeta,nivel,porcentaje,padre,rutaFisica,  ");
            sql.Append("usuarioCreacion,fechaCreacion,usuarioModificacion,fechaModificacion,consecutivo,tipoArchivo, permiteAgregar, codigoPrincipal ");
            sql.Append(String.Format("from {0} ", Tablas.ESTRUCTURA_SUCURSAL));
            sql.Append("where 1 = 1 ");
            sql.Append("and codigo=@codigo ");

            return sql;
        }

        public StringBuilder filtroEstructuraSucursal(){
            StringBuilder sql = new StringBuilder();
            
            sql.Append("select codigo, nombreArchivoCarpeta, padre, tipoArchivo  ");
            sql.Append(String.Format("from {0} ", Tablas.ESTRUCTURA_SUCURSAL));
            sql.Append("where 1 = 1 ");
            // @filtro is used as given, so the caller adds any % or _ wildcards. For example,
            // '%abc%' matches names that contain abc. Results are limited to the one tree sharing
            // @codigoPrincipal.
            sql.Append("and nombreArchivoCarpeta like @filtro ");
            sql.Append("and codigoPrincipal = @codigoPrincipal ");

            return sql;
        }

    }
}
