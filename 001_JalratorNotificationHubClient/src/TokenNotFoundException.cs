using System;
using Jalrator.NotificationHub.Models;

namespace Jalrator.NotificationHub.Client
{
    /// <summary>
    /// The hub answered that the token was not found.
    /// </summary>
    public class TokenNotFoundException : Exception
    {
        public TokenNotFoundException(ErrorInfo errorInfo) : base(errorInfo.Message)
        {
            ErrorInfo = errorInfo;
        }

        public ErrorInfo ErrorInfo { get; }
    }
}
