namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>
    /// Indicates the authentication type to use for Snowflake.
    /// </summary>
    public enum AdfSnowflakeLinkedServiceAuthenticationType
    {
        /// <summary>
        /// Basic
        /// </summary>
        Basic,
        /// <summary>
        /// KeyPair
        /// </summary>
        KeyPair
    }
}
