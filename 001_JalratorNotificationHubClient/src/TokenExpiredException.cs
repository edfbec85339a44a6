using System;

namespace Jalrator.NotificationHub.Client
{
    /// <summary>
    /// The token expires within the hour; a new one is needed.
    /// </summary>
    public class TokenExpiredException : Exception
    {
        public TokenExpiredException() : base("Token expired")
        {
        }
    }
}
