/*
 * Writes holidays to a MySQL database and lists them back. It inserts two holidays, updates the
 * second one's description, then prints every holiday of one year as date and description. The
 * local function guardar and the listing both build their commands from ConsultaDiaFestivo's text
 * and share the one open connection, so the connection must be open before either runs.
 */
using System;
using Common.Querys;
using MySqlConnector;

string cadena = Environment.GetEnvironmentVariable("COMMON_DB") ?? "Server=127.0.0.1;Port=3307;User ID=root;Database=common";
ConsultaDiaFestivo consulta = new ConsultaDiaFestivo();

using MySqlConnection conexion = new MySqlConnection(cadena);
conexion.Open();

// Binds the same eight parameters whether actualizar picks the insert text or the update text,
// with status fixed at 1 and both timestamps taken now.
void guardar(Boolean actualizar, Int64 idDiaFestivo, DateTime fecha, string descripcion)
{
    using MySqlCommand comando = new MySqlCommand(consulta.guardar(actualizar).ToString(), conexion);
    comando.Parameters.AddWithValue("@idDiaFestivo", idDiaFestivo);
    comando.Parameters.AddWithValue("@fecha", fecha);
    comando.Parameters.AddWithValue("@descripcion", descripcion);
    comando.Parameters.AddWithValue("@estatus", 1);
    comando.Parameters.AddWithValue("@usuarioCreacion", "ejemplo");
    comando.Parameters.AddWithValue("@fechaCreacion", DateTime.Now);
    comando.Parameters.AddWithValue("@fechaModificacion", DateTime.Now);
    comando.Parameters.AddWithValue("@usuarioModificacion", "ejemplo");
    comando.ExecuteNonQuery();
}

guardar(false, 1, new DateTime(2026, 5, 1), "Dia del Trabajo");
guardar(false, 2, new DateTime(2026, 9, 16), "Independencia");
// Uses the same id as the previous call with actualizar true, so the second row's description is
// replaced instead of a third row being added.
guardar(true, 2, new DateTime(2026, 9, 16), "Dia de la Independencia de Mexico");

using MySqlCommand lista = new MySqlCommand(consulta.diasFestivos().ToString(), conexion);
lista.Parameters.AddWithValue("@anio", "2026");
using MySqlDataReader lector = lista.ExecuteReader();
while (lector.Read())
    Console.WriteLine(String.Format("{0:yyyy-MM-dd} {1}", lector.GetDateTime("fecha"), lector.GetString("descripcion")));
