/*
 * Lists token kinds; Unknown is 0, so unset values default to it.
 */
namespace Jalrator.NotificationHub.Security
{
    public enum AuthTokenType
    {
        Unknown = 0,
        CommunicationCenterUser = 1
    }
}
