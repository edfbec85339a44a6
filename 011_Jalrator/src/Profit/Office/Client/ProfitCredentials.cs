namespace Jalrator.Profit.Office.Client
{
    /// <summary>
    /// The credentials an environment logs on with, shared by the service clients; ProxyExtensions
    /// copies them into each service proxy's own credential type.
    /// </summary>
    public class ProfitCredentials
    {
        public string EnvironmentName { get; set; }
        public string Password { get; set; }
        public string SecurityToken { get; set; }
        public string UserName { get; set; }
    }
}
