using System;
using Jalrator.NotificationHub.Models;

namespace Jalrator.NotificationHub.Client
{
    /// <summary>
    /// The hub answered that the token is invalid.
    /// </summary>
    public class InvalidTokenException : Exception
    {
        public InvalidTokenException(ErrorInfo errorInfo) : base(errorInfo.Message)
        {
            ErrorInfo = errorInfo;
        }

        public ErrorInfo ErrorInfo { get; }
    }
}
