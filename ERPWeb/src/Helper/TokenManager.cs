/*
 * Issues a signed JWT for a user name. The token carries a name claim and the issuer and audience
 * from TokenData, is signed with HMAC-SHA256 from the shared secret, and expires one day after it
 * is issued.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;

namespace ERPWeb.Helper
{
    public static class TokenData
    {
        public static string issuer = "ApiAuthorization";
        public static string audience = "ApiUsersAuthorized";
        /// <summary>
        /// The signing key is the ASCII bytes of this string. Whatever validates these tokens must
        /// use the same secret, issuer and audience.
        /// </summary>
        public static string secret = "REPLACE_WITH_JWT_SIGNING_SECRET_OF_AT_LEAST_32_CHARS";
    }

    public class TokenManager
    {
        public static string GenerateToken(string username)
        {

            var key = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(TokenData.secret));

            var tokenDescriptor = new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new Claim[]
                {
                    new Claim(ClaimTypes.Name, username),
                }),
                Issuer = TokenData.issuer,
                Audience = TokenData.audience,
                Expires = DateTime.UtcNow.AddDays(1),
                SigningCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256Signature)
            };

            var tokenHandler = new JwtSecurityTokenHandler();

            var token = tokenHandler.CreateJwtSecurityToken(tokenDescriptor);
            return tokenHandler.WriteToken(token);
        }
    }
}
