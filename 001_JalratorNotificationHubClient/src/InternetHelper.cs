using System.Linq;
using System.Net.NetworkInformation;

namespace Jalrator.NotificationHub.Client
{
    public static class InternetHelper
    {
        /// <summary>
        /// True when a network interface is up. A loopback interface that is not down counts too,
        /// so a hub on this machine is reached on a machine without other networks.
        /// </summary>
        public static bool IsOnline => NetworkInterface.GetIsNetworkAvailable()
            || NetworkInterface.GetAllNetworkInterfaces().Any(i => i.NetworkInterfaceType == NetworkInterfaceType.Loopback && i.OperationalStatus != OperationalStatus.Down);
    }
}
