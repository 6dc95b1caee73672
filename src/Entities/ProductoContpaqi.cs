/*
 * Holds one product line with its unit, stock-control and type codes, warehouse, quantity and
 * price; the portal invoice tests pass a list of these to procesarInformacionElemento to store
 * under one invoice.
 */
using System;

namespace Common.Entities
{
    public class ProductoContpaqi
    {
        public Int64 idProducto { get; set; }
        public string codigoProducto { get; set; }
        public string codigoUnidadBase { get; set; }
        public int controlExistencia { get; set; }
        public int tipoProducto { get; set; }
        public DateTime fechaAltaProducto { get; set; }
        public string codigoAlmacen { get; set; }
        public decimal unidades { get; set; }
        public decimal precio { get; set; }
    }
}
