/*
 * Request and response contracts for managing groups: creating one, deleting it, listing all
 * groups, reading a group's members, and adding or removing members by customer id. Groups are
 * addressed by the int GroupId that CreateGroupResponse returns. Each property pairs a DataMember
 * name with a System.Text.Json name, so DataContractSerializer and System.Text.Json write the same
 * camelCase key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PELVARA.Bob.DTO.User;

namespace PELVARA.Bob.DTO.TestGroup
{
    [DataContract]
    public class AddMembersRequest
    {
        [DataMember(Name = "groupId"), System.Text.Json.Serialization.JsonPropertyName("groupId")]
        public int GroupId { get; set; }

        /// <summary>
        /// A missing "customerIds" key leaves this list null. The contract sets no rule on empty
        /// lists or duplicate ids.
        /// </summary>
        [DataMember(Name = "customerIds"), System.Text.Json.Serialization.JsonPropertyName("customerIds")]
        public IList<int> CustomerIds { get; set; }
    }

    /// <summary>
    /// Has no members, so under either serializer it reads and writes as an empty object.
    /// </summary>
    [DataContract]
    public class AddMembersResponse
    {

    }

    [DataContract]
    public class CreateGroupRequest
    {
        [DataMember(Name = "name"), System.Text.Json.Serialization.JsonPropertyName("name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class CreateGroupResponse
    {
        [DataMember(Name = "groupId"), System.Text.Json.Serialization.JsonPropertyName("groupId")]
        public int GroupId { get; set; }
    }

    [DataContract]
    public class DeleteGroupRequest
    {
        [DataMember(Name = "groupId"), System.Text.Json.Serialization.JsonPropertyName("groupId")]
        public int GroupId { get; set; }
    }

    [DataContract]
    public class DeleteGroupResponse
    {
    }

    [DataContract]
    public class GetGroupRequest
    {
        [DataMember(Name = "groupId"), System.Text.Json.Serialization.JsonPropertyName("groupId")]
        public int GroupId { get; set; }
    }

    [DataContract]
    public class GetGroupResponse
    {
        /// <summary>
        /// The type is written as User.User because, inside this namespace, the bare name User
        /// resolves to the sibling User namespace before any using directive is consulted.
        /// </summary>
        [DataMember(Name = "members"), System.Text.Json.Serialization.JsonPropertyName("members")]
        public IList<User.User> Members { get; set; }
    }

    [DataContract]
    public class ListGroupsRequest
    {

    }

    [DataContract]
    public class ListGroupsResponse
    {
        /// <summary>
        /// System.Text.Json writes the int keys as JSON property names, so key 7 becomes the
        /// property "7".
        /// </summary>
        [DataMember(Name = "groups"), System.Text.Json.Serialization.JsonPropertyName("groups")]
        public IDictionary<int, string> Groups { get; set; }
    }

    [DataContract]
    public class RemoveMembersRequest
    {
        [DataMember(Name = "groupId"), System.Text.Json.Serialization.JsonPropertyName("groupId")]
        public int GroupId { get; set; }

        [DataMember(Name = "customerIds"), System.Text.Json.Serialization.JsonPropertyName("customerIds")]
        public IList<int> CustomerIds { get; set; }
    }

    [DataContract]
    public class RemoveMembersResponse
    {
    }

}
