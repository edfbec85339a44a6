namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// Credentials of one environment, copied into each service proxy's own type by ProxyExtensions.
    /// </summary>
    public class ProfitCredentials
    {
        public string EnvironmentName { get; set; }

        public string Password { get; set; }

        public string SecurityToken { get; set; }

        public string UserName { get; set; }
    }
}
