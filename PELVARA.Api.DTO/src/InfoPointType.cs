/*
 * Info point kinds counted from 0: Store is 1, car parking 2 and bicycle parking 3.
 */
namespace PELVARA.Api.DTO
{
    public enum InfoPointType
    {
        TicketMachine = 0,
        Store,
        CommuterCarParking,
        CommuterBicycleParking
    }
}
