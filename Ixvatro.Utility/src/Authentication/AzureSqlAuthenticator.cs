namespace Ixvatro.Utility.Authentication
{
    public static class AzureSqlAuthenticator
    {
        /// <summary>When true, Azure SQL sign-ins prompt every build instead of reusing cached access tokens.</summary>
        public static bool DisableAuthTokenCache { get; set; }
    }
}
