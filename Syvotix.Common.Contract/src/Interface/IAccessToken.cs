/*
 * Contract for an access token: token string, token type and user name.
 */
namespace Syvotix.Common.Contract.Interface
{
    public interface IAccessToken
    {
        string Token { get; set; }

        string TokenType { get; set; }

        string UserName { get; set; }
    }
}
