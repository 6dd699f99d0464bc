/*
 * Zone identifiers with explicit numeric values, so a cast or numeric serialization carries the
 * value, not the declaration order, which is not sorted.
 */
namespace PELVARA.Api.DTO.Journey
{
    public enum ZoneId
    {
        /// <summary>
        /// Zero is the default of an unset field, so an unassigned zone reads as UnknownId.
        /// </summary>
        UnknownId = 0,
        UL1 = 7101,
        UL2 = 7102,
        KnivstaTatort = 7191,
        UL3 = 7103,
        EnkopingTatort = 7192,
        BalstaTatort = 7193,
        OsthammarTatort = 7194,
        TierpTatort = 7195,
        SkutskarTatort = 7196,
        Strangnas = 1304,
        GavleOld = 4061,
        Gavle = 4601,
        FuruvikOld = 4062,
        Furuvik = 4630,
        Vasteras = 6010,
        Sala = 6370,
        UL5 = 7105,
        Arlanda = 7185,
        SLA = 1051,
        SLB = 1052,
        SLC = 1053,
        XTD = 4400,
        XTD1 = 4401
    }
}
