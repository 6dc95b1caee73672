/*
 * Survey kinds whose explicit numbers are stored in tipo and tipoEncuesta.
 */
namespace Common.ValueObjects
{
    public enum TipoEncuesta
    {
        ENTREGA = 0,
        POST_VENTA = 1,
        MOSTRADOR = 2
    }
}
