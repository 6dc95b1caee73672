/*
 * Carries the optional rental id and consecutive that narrow a rental search.
 */
using System;

namespace Common.Objetos
{
    public class RentaDTO
    {
        public Int64 idRenta { get; set; }
        public int consecutivo { get; set; }
    }
}
