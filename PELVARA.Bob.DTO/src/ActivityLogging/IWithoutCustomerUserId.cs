namespace PELVARA.Bob.DTO.ActivityLogging
{
    /// <summary>
    /// Marks a request that carries no customer user id, so no user id is read from its body.
    /// </summary>
    public interface IWithoutCustomerUserId
    {
    }
}
