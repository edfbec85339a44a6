/*
 * Exception carrying only a message, raised under an auth-token validation name.
 */
using System;

namespace Jalrator.NotificationHub.Security
{
    public class AuthTokenValidationException : Exception
    {
        public AuthTokenValidationException(string message) : base(message)
        {
        }
    }
}
