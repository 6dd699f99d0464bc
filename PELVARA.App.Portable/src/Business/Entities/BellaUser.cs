using SQLite;
using PELVARA.Bob.DTO.User;

namespace PELVARA.App.Portable.Business.Entities;

/// <summary>
/// One SQLite-net row for the signed-in user. UserId holds the back end's integer id as text.
/// </summary>
public class BellaUser
{
    /// <summary>
    ///     Id of the row in the SQLite database
    /// </summary>
    [PrimaryKey]
    public int Id { get; set; }

    /// <summary>
    ///     Id of the user in the backend database
    /// </summary>
    public string UserId { get; set; }


    /// <summary>
    ///     Email of the user
    /// </summary>
    public string Email { get; set; }

    /// <summary>
    ///     Phone number of the user
    /// </summary>
    public string PhoneNumber { get; set; }

    /// <summary>
    ///     Secret used for authentication
    /// </summary>
    public string Secret { get; set; }

    /// <summary>
    /// True if the user wants automatically generated email receipts from the operator. The default option is false (no).
    /// </summary>
    public bool AutoReceipt { get; set; }

    /// <summary>
    ///     If the user has a credit card registered
    /// </summary>
    public bool HasCreditCard { get; set; }

    /// <summary>
    ///     When sent to Bob when validating credit card.
    ///     Can be used to retrieve ticket ticket that's being waited for.
    /// </summary>
    public string CorrIDForCard { get; set; }

    /// <summary>
    ///     The database stores the row id of the logged in user. Since BOB DTO is used in the app the Tag, which is an int,
    ///     is converted into a string. This function is only used to convert the two.
    /// </summary>
    [Ignore]
    public int UserIdInt
    {
        // int.Parse throws when UserId is null or not a plain integer. The conversion to User
        // reads this property, so it throws in the same cases.
        get => int.Parse(UserId);
        // Setting this property overwrites UserId with the decimal text of the number.
        set => UserId = value.ToString();
    }

    /// <summary>
    ///     Map a bella user to the BOB user to transition the already built app into the new architecture
    /// </summary>
    /// <param name="v"></param>
    public static explicit operator User(BellaUser v) =>
        new()
        {
            Id = v.UserIdInt,
            Email = v.Email,
            PhoneNumber = v.PhoneNumber,
            Secret = v.Secret,
            AutoReceipt = v.AutoReceipt
        };

    /// <summary>
    ///     The verified user the backend returned after the SMS code was accepted
    /// </summary>
    /// <param name="v"></param>
    public static explicit operator BellaUser(PELVARA.Api.DTO.User.BellaUserVerifyResponseV2 v) =>
        new()
        {
            UserIdInt = v.UserId,
            Email = v.Email,
            PhoneNumber = v.PhoneNumber,
            Secret = v.Secret,
            AutoReceipt = v.AutoReceipt,
            HasCreditCard = v.HasCreditCard
        };
}
