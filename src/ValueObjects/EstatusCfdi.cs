/*
 * Invoice states, stored as their implicit numbers 0 to 3.
 */
namespace Common.ValueObjects
{
    public enum EstatusCfdi
    {
        PENDIENTE,
        PROCESAR,
        TIMBRADO,
        TODAS
    }
}
