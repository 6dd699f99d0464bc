/*
 * Migration outcomes; Success is 0 and therefore the default value.
 */
namespace PELVARA.Bob.DTO.Migration
{
    public enum UserMigrationStatus
    {
        Success = 0,
        UserMigrationNotAllowed = 1,
        Error = 2,
        NotFound = 3,
        NotAvailable = 4
    }
}
