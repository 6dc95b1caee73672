/*
 * Collects the database table names as constants, so query texts refer to each table through one
 * shared name.
 */
namespace Common.Objetos
{
    public static class Tablas
    {
        public const string DEVOLUCION = "devolucion";
        public const string SUCURSAL = "sucursal";
        /// <summary>
        /// Each value is the lowercase table name as the schema spells it, and the test inserts
        /// write these same names literally, so renaming a value here breaks those inserts.
        /// </summary>
        public const string DIA_FESTIVO = "diafestivo";
        public const string ENCUESTA = "encuesta";
        public const string RESPUESTA_ENCUESTA = "respuestaencuesta";
        public const string ENCUESTA_ELEMENTO = "encuestaelemento";
        public const string ENCUESTA_RESPONDIDA = "encuestarespondida";
        public const string PORTAL_FACTURAS = "portalfacturas";
        public const string CONTPAQI_FOLIO = "contpaqifolio";
        public const string PRODUCTO_CONTPAQI = "productocontpaqi";
        public const string PAGO = "pago";
        public const string FORMA_PAGO = "formapago";
        public const string RETIRO_DIARIO = "retirodiario";
        public const string RENTA = "renta";
        public const string PRODUCTO_RENTA = "productorenta";
        public const string PRODUCTO = "producto";
        public const string ESTRUCTURA_CARPETAS = "estructuracarpetas";
        public const string ESTRUCTURA_SUCURSAL = "estructurasucursal";
    }
}
