/*
 * Maps a column heading string to a ColumnType, matching case-insensitively by lowercasing the
 * input first.
 */
using System;

namespace PELVARA.Bob.DTO.Customer
{
    public static class ColumnTypeHelpers
    {
        public static ColumnType FromString(string src)
        {
            // A null src throws NullReferenceException here; for example "Saldo" becomes "saldo"
            // and yields RemainingAmount.
            switch (src.ToLower())
            {
                case "created":
                    return ColumnType.Created;
                case "timeofissue":
                    return ColumnType.TimeOfIssue;
                case "tidpunkt":
                    return ColumnType.Time;
                case "typ":
                    return ColumnType.Type;
                case "belopp":
                    return ColumnType.Amount;
                // Two headings, belopp and summa, both map to Amount, so the mapping cannot be
                // reversed uniquely.
                case "summa":
                    return ColumnType.Amount;
                case "antal":
                    return ColumnType.Count;
                case "saldo":
                    return ColumnType.RemainingAmount;
                case "giltighet":
                    return ColumnType.Validity;
                case "sumfare100":
                    return ColumnType.SumFare100;
            }
            // Any heading with no case, for example "Datum", falls back to Time, the same result
            // as tidpunkt, so unknown input is never rejected.
            return ColumnType.Time;
        }
    }
}
