/*
 * Builds the SQL for saving and reading rows of the DIA_FESTIVO table. The SQL uses named
 * parameters and the caller binds them. guardar gives either an insert or an update keyed by
 * idDiaFestivo. diasFestivos picks one filter from its two arguments: by date, by id, or by year.
 */
using System;
using System.Text;
using Common.Entities;
using Common.Objetos;
using Common.ValueObjects;

namespace Common.Querys
{
    public class ConsultaDiaFestivo
    {
        public StringBuilder guardar(Boolean actualizar = false)
        {
            StringBuilder sql = new StringBuilder();

            // The update rewrites only the date, status, description and modification columns, so
            // usuarioCreacion and fechaCreacion keep their inserted values. The insert takes
            // idDiaFestivo from the caller rather than generating it.
            if (actualizar)
            {
                sql.Append(String.Format("update {0} set ", Tablas.DIA_FESTIVO));
                sql.Append("fecha=@fecha, ");
                sql.Append("estatus=@estatus, ");
                sql.Append("descripcion=@descripcion, ");
                sql.Append("fechaModificacion=@fechaModificacion, ");
                sql.Append("usuarioModificacion=@usuarioModificacion ");
                sql.Append("where idDiaFestivo=@idDiaFestivo ");
            }
            else
            {
                sql.Append(String.Format("insert into {0}(idDiaFestivo, fecha, descripcion, estatus, usuarioCreacion, fechaCreacion, fechaModificacion, usuarioModificacion)", Tablas.DIA_FESTIVO));
                sql.Append("values ");
                sql.Append("(@idDiaFestivo,@fecha,@descripcion,@estatus,@usuarioCreacion,@fechaCreacion,@fechaModificacion,@usuarioModificacion) ");
            }
            return sql;
        }

        public StringBuilder diasFestivos(Int64 idDiaFestivo = 0, Boolean buscarPorFecha = false)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("select idDiaFestivo, fecha, descripcion, estatus, usuarioCreacion, fechaCreacion, fechaModificacion, usuarioModificacion ");
            sql.Append(String.Format("from {0} ", Tablas.DIA_FESTIVO));
            // "1=1" lets every optional filter below begin with "and" whatever branch is taken.
            sql.Append("where 1=1 ");

            if (buscarPorFecha)
            {
                sql.Append("and DATE_FORMAT(fecha,'%Y-%m-%d') = @fecha ");
                // With a date search and a positive id, that row is excluded, so any result means
                // a different row already has the same day.
                if (idDiaFestivo > 0)
                    sql.Append("and idDiaFestivo <> @idDiaFestivo ");
            }
            else {
                // Without a date search, a positive id finds that single row; an id of 0 lists the
                // whole year by comparing the four-digit year text with @anio.
                if (idDiaFestivo > 0)
                    sql.Append("and idDiaFestivo = @idDiaFestivo ");
                else
                    sql.Append("and DATE_FORMAT(fecha,'%Y') = @anio ");
            }
                
            
            return sql;
        }
    }

    
}
