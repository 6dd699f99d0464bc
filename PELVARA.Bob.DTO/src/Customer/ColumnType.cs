/*
 * Column kinds numbered consecutively from 0 for Time through 12 for SumFare100, with no gaps.
 */
namespace PELVARA.Bob.DTO.Customer
{
    public enum ColumnType
    {
        Time = 0,
        TimeOfIssue = 1,
        Type = 2,
        Amount = 3,
        RemainingAmount = 4,
        Credit = 5,
        Reference = 6,
        Status = 7,
        Error = 8,
        Count = 9,
        Validity = 10,
        Created = 11,
        SumFare100 = 12
    }
}
