namespace PELVARA.Bob.DTO.Customer
{
    public enum DeviceLock
    {
        /// <summary>
        /// The consumer is allowed to used his device
        /// </summary>
        Inactive = 0,
        /// <summary>
        /// The consumer is not allowed to use his device, since he has no valve LO wallet or no issued tickets
        /// </summary>
        Active = 1,
        /// <summary>
        /// User is manually locked by customer service
        /// </summary>
        ManuallyInactivated = 2
    }
}
