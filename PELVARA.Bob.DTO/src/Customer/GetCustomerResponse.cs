using System.Runtime.Serialization;
using PELVARA.Bob.DTO.TravelFund;
using PELVARA.Bob.DTO.User;

namespace PELVARA.Bob.DTO.Customer
{
    /// <summary>
    /// The User type is qualified because the namespace PELVARA.Bob.DTO.User shares its name.
    /// </summary>
    [DataContract]
    public class GetCustomerResponse
    {
        [DataMember(Name="customer")]
        public User.User Customer { get; set; }

        [DataMember(Name="fundBalance")]
        public FundUserBalance FundBalance { get; set; }
    }
}
