/*
 * Adds no fields and returns only the inherited activity items and changed items.
 */
using PELVARA.Bob.DTO.ActivityLogging;

namespace PELVARA.Bob.DTO.AdminUsers
{
    public class UpdateAdminUserResponse : BaseActivityResponse
    {
    }
}
