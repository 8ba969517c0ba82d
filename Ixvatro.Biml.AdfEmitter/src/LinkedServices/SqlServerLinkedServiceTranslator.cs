/*
 * Builds a SQL Server linked service from the SQL Server base translator. It adds a user name only
 * when the connection string has no user key. It adds a plain password only when no ARM template
 * is being emitted. Logging brackets the work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SqlServerLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSqlServerLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfSqlServerLinkedServiceNode), linkedServiceNode.ScopedName });

                var result = SqlServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // If the connection string already has any of these user key names, for example a
                // "uid" key, no separate userName entry is written.
                if (!linkedServiceNode.ConnectionStringHasKeys(new[] { "userid", "user id", "username", "user name", "user", "uid" }))
                    result.Properties.TypeProperties.AddSimple(context, "userName", linkedServiceNode.Username, AstAdfSqlServerLinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Username));

                // When context.EmitArmTemplate is set, no plain password entry is written here.
                if (!context.EmitArmTemplate)
                {
                    result.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
                }

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}
