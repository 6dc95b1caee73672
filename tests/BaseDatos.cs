using System;
using System.Data;
using System.IO;
using MySqlConnector;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Recreates the database common_pruebas from src/schema.sql and runs the library's texts on it.
    /// </summary>
    public class BaseDatos : IDisposable
    {
        private readonly MySqlConnection conexion;

        public BaseDatos()
        {
            string cadena = Environment.GetEnvironmentVariable("COMMON_DB") ?? "Server=127.0.0.1;Port=3307;User ID=root";
            conexion = new MySqlConnection(cadena);
            conexion.Open();
            ejecutar("drop database if exists common_pruebas; create database common_pruebas; use common_pruebas; " +
                File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
        }

        /// <summary>
        /// Runs sql with the pairs of name and value that follow it; returns its first result set.
        /// </summary>
        public DataTable ejecutar(object sql, params object[] parametros)
        {
            using (MySqlCommand comando = new MySqlCommand(sql.ToString(), conexion))
            {
                for (int i = 0; i < parametros.Length; i += 2)
                    comando.Parameters.AddWithValue((string)parametros[i], parametros[i + 1]);

                DataTable tabla = new DataTable();
                using (MySqlDataReader lector = comando.ExecuteReader())
                    tabla.Load(lector);
                return tabla;
            }
        }

        public void Dispose()
        {
            conexion.Dispose();
        }
    }

    [CollectionDefinition("BaseDatos")]
    public class ColeccionBaseDatos : ICollectionFixture<BaseDatos>
    {
    }
}
