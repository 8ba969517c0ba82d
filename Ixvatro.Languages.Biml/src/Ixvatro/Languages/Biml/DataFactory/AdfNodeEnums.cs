// The Data Factory enums the translators name; node properties keep their values as text.
namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>
    /// Ordinals start at 0 in declaration order, so ConnectionString is the default value of this
    /// enum.
    /// </summary>
    public enum AdfAzureBlobStorageAuthenticationMethod
    {
        ConnectionString,
        ManagedSystemAssignedIdentity,
        SASUri,
        ServicePrincipal,
    }

    public enum AdfAzureDataLakeStoreGen2AuthenticationMethod
    {
        ServicePrincipal,
        SharedKey,
    }

    public enum AdfAzureDatabricksAuthenticationType
    {
        AccessToken,
        ManagedSystemAssignedIdentity,
    }

    public enum AdfCopyActivityMappingDataType
    {
        ByteArray,
        Char,
        String,
        Unspecified,
    }

    /// <summary>
    /// The MySQL names are spelled differently from the PostgreSQL ones below (Disabled against
    /// Disable, Required against Require), so the text of one mode does not name a member of the
    /// other.
    /// </summary>
    public enum AdfMySqlLinkedServiceSslMode
    {
        Disabled,
        Preferred,
        Required,
        VerifyCa,
        VerifyIdentity,
    }

    public enum AdfOAuth2AuthenticationType
    {
        /// <summary>
        /// The only member, so the default of this enum is UserAuthentication.
        /// </summary>
        UserAuthentication,
    }

    public enum AdfPostgreSqlLinkedServiceSslMode
    {
        Disable,
        Allow,
        Prefer,
        Require,
        VerifyCa,
        VerifyFull,
    }

    public enum AdfS3AuthenticationType
    {
        TemporarySecurityCredentials,
    }

    public enum AdfScriptParameterDirection
    {
        Input,
        InputOutput,
        Output,
    }

    public enum AdfWebActivityAuthenticationType
    {
        Basic,
        ClientCertificate,
    }
}
