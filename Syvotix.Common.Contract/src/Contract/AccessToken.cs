/*
 * Serializable data contract carrying a token string, its token type and a user name, implementing
 * IAccessToken.
 */
using System.Runtime.Serialization;
namespace Syvotix.Common.Contract.Contract
{
    [DataContract]
    public class AccessToken : Interface.IAccessToken
    {
        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string TokenType { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }

}
