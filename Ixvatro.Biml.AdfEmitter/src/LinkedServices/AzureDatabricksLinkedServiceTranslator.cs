/*
 * Translates an Azure Databricks node into an ADF linked service. It adds the workspace domain and
 * then authentication, chosen by matching the Authentication string against enum names. Cluster
 * settings follow, then optional nested blocks for Spark configuration, Spark environment
 * variables and custom tags, and a list of init scripts. Each optional block is created only when
 * its collection on the node has items. Blocks are appended in that fixed order after the simple
 * properties.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureDatabricksLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAzureDatabricksLinkedServiceNode linkedServiceNode)
        {
            // The log scope stays open until return, so the nested-block construction below falls
            // within it.
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfAzureDatabricksLinkedServiceNode", linkedServiceNode.ScopedName);

            var linkedServiceObject = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            #region GeneralProperties
            // The node's WorkspaceUri is emitted under the JSON name "domain".
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "domain", linkedServiceNode.WorkspaceUri, AstAdfAzureDatabricksLinkedServiceNode.WorkspaceUriDefaultValue, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.WorkspaceUri));

            // With ManagedSystemAssignedIdentity, a fixed "authentication" value of "MSI" is added
            // and no token. With AccessToken, the token is added without an "authentication"
            // property. Any other value adds neither.
            if (linkedServiceNode.Authentication == AdfAzureDatabricksAuthenticationType.ManagedSystemAssignedIdentity.ToString())
            {
                linkedServiceObject.Properties.TypeProperties.AddSimple(context, "authentication", "MSI");
            }
            else if (linkedServiceNode.Authentication == AdfAzureDatabricksAuthenticationType.AccessToken.ToString())
            {
                // The plain token and its Key Vault reference are both offered under
                // "accessToken".
                linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "accessToken", linkedServiceNode.AccessToken);
                linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "accessToken", linkedServiceNode.AccessTokenKVS);
            }

            // Instance pool, existing cluster and new-cluster settings are all passed regardless
            // of each other. Any choice between these cluster modes is left to the node values and
            // to AddSimple's handling of defaults.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "instancePoolId", linkedServiceNode.InstancePoolId, AstAdfAzureDatabricksLinkedServiceNode.InstancePoolIdDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.InstancePoolId));

            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "existingClusterId", linkedServiceNode.ExistingClusterId, AstAdfAzureDatabricksLinkedServiceNode.ExistingClusterIdDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.ExistingClusterId));

            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "newClusterVersion", linkedServiceNode.ClusterVersion, AstAdfAzureDatabricksLinkedServiceNode.ClusterVersionDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.ClusterVersion));

            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "newClusterNumOfWorker", linkedServiceNode.WorkerCount, AstAdfAzureDatabricksLinkedServiceNode.WorkerCountDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.WorkerCount));

            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "clusterOption", linkedServiceNode.WorkerScaleOption, AstAdfAzureDatabricksLinkedServiceNode.WorkerScaleOptionDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.WorkerScaleOption));

            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "newClusterNodeType", linkedServiceNode.NodeType, AstAdfAzureDatabricksLinkedServiceNode.NodeTypeDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.NodeType));

            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "workspaceResourceId", linkedServiceNode.WorkspaceResourceId, AstAdfAzureDatabricksLinkedServiceNode.WorkspaceResourceIdDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.WorkspaceResourceId));

            // A null or empty collection adds no "newClusterSparkConf" object at all, rather than
            // an empty one.
            if (linkedServiceNode.SparkConfigurations != null && linkedServiceNode.SparkConfigurations.Count > 0)
            {
                // The nested property is created with the linked service object as its owner and
                // filled before it is attached.
                var sparkConfigNestedTypeProperty = new NestedTypeProperty(linkedServiceObject) { Name = "newClusterSparkConf" };
                foreach (var parameter in linkedServiceNode.SparkConfigurations)
                {
                    // Each parameter's Name becomes a key inside the nested object and its Value
                    // the value. Every parameter kind here is checked against the same
                    // AstAdfDatabricksBaseParameterNode default.
                    sparkConfigNestedTypeProperty.Properties.AddSimple(context, parameter.Name, parameter.Value, AstAdfDatabricksBaseParameterNode.ValueDefaultValue, propertyOf: parameter.GetType(), propertyName: nameof(parameter.Value));
                }
                // The block is attached after the simple cluster properties, so it follows them in
                // the output order.
                linkedServiceObject.Properties.TypeProperties.Properties.Add(sparkConfigNestedTypeProperty);
            }

            if (linkedServiceNode.SparkEnvVars != null && linkedServiceNode.SparkEnvVars.Count > 0)
            {
                var sparkEnvVarsNestedTypeProperty = new NestedTypeProperty(linkedServiceObject) { Name = "newClusterSparkEnvVars" };
                foreach (var parameter in linkedServiceNode.SparkEnvVars)
                {
                    sparkEnvVarsNestedTypeProperty.Properties.AddSimple(context, parameter.Name, parameter.Value, AstAdfDatabricksBaseParameterNode.ValueDefaultValue, propertyOf: parameter.GetType(), propertyName: nameof(parameter.Value));
                }
                linkedServiceObject.Properties.TypeProperties.Properties.Add(sparkEnvVarsNestedTypeProperty);
            }

            if (linkedServiceNode.CustomTags != null && linkedServiceNode.CustomTags.Count > 0)
            {
                var customTagsNestedTypeProperty = new NestedTypeProperty(linkedServiceObject) { Name = "newClusterCustomTags" };
                foreach (var parameter in linkedServiceNode.CustomTags)
                {
                    customTagsNestedTypeProperty.Properties.AddSimple(context, parameter.Name, parameter.Value, AstAdfDatabricksBaseParameterNode.ValueDefaultValue, propertyOf: parameter.GetType(), propertyName: nameof(parameter.Value));
                }
                linkedServiceObject.Properties.TypeProperties.Properties.Add(customTagsNestedTypeProperty);
            }

            // Init scripts become a list of bare values, not name/value pairs. An empty or null
            // collection adds no list.
            if (linkedServiceNode.InitScripts != null && linkedServiceNode.InitScripts.Count > 0)
            {
                var initScriptTypeProperties = new TypePropertyList(linkedServiceObject) { Name = "newClusterInitScripts" };
                foreach (var initScript in linkedServiceNode.InitScripts)
                {
                    // Each entry's value is the init script's ToString() result, and entries keep
                    // the collection's order.
                    initScriptTypeProperties.Properties.Add(new TypeProperty(initScriptTypeProperties) { Value = initScript.ToString() });
                }

                // The init-script list is the last property appended.
                linkedServiceObject.Properties.TypeProperties.Properties.Add(initScriptTypeProperties);
            }
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
