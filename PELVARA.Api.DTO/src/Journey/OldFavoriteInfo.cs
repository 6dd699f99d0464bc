/*
 * Holds a time and a disturbance flag as public fields, not properties.
 */
using System;

namespace PELVARA.Api.DTO.Journey;

[Obsolete("This has been deprecated.")]
public class OldFavoriteInfo
{
    public DateTime Time;
    public bool     HasDisturbance;
}
