// Stand-in for the Profit server's token check, shared by its SOAP services.
namespace Jalrator.ProfitServer
{
    internal static class Services
    {
        /// <summary>The user of the token; an unknown token is the "login not found" fault.</summary>
        public static string User(DataStore store, string token)
        {
            return store.UserOfToken(token) ?? throw new ProfitException("Login not found: unknown token.", ProfitFault.LoginNotFound);
        }
    }
}
