/*
 * Maps a create-account form to a new BellaUser, parsing the phone number and copying email and
 * the auto-receipt choice; every other user field keeps its default.
 */
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Models;

namespace PELVARA.App.Portable.Extensions
{
    public static class CreateAccountModelExtensions
    {
        public static BellaUser ToBellaUser(this CreateAccountModel model)
        {
            return new BellaUser
            {
                PhoneNumber = model.PhoneNumber.ParsePhoneNumber(),
                Email = model.EmailAdress,
                AutoReceipt = model.AutoReceipt,
            };
        }
    }
}
