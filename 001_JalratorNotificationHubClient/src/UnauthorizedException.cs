using System;
using Jalrator.NotificationHub.Models;

namespace Jalrator.NotificationHub.Client
{
    /// <summary>
    /// The hub answered that the user is not authorized.
    /// </summary>
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(ErrorInfo errorInfo) : base(errorInfo.Message)
        {
            ErrorInfo = errorInfo;
        }

        public ErrorInfo ErrorInfo { get; }
    }
}
