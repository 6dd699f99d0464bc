/*
 * Obsolete traveller categories; values match TravellerCategoryFlags bit positions.
 */
using System;

namespace PELVARA.Bob.DTO.ProductDefinitions
{
    [Obsolete]
    public enum TravellerCategory
    {
        Adult = 0,
        Youth = 1,
        Senior = 2,
        Student = 3
    }
}
