/*
 * Translates an Azure Blob Storage node into an ADF linked service on top of the shared Azure
 * storage base object. Before the base translator runs, a connection string may be rewritten on
 * the node itself. The authentication method, compared as a string against enum names, then
 * decides which endpoint and service principal properties are added. That rewrite changes the
 * node, not a copy.
 */
using System;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureBlobStorageLinkedServiceTranslator
    {
        /// <summary>
        /// The rewrite needs three things: the method is ConnectionString, Endpoint is non-empty,
        /// and the connection string has no "endpointsuffix" in any letter case. A second call on
        /// the same node finds the suffix it added earlier and leaves the string alone.
        /// </summary>
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAzureBlobStorageLinkedServiceNode linkedServiceNode)
        {
            // If authentication method is connection string and connection string doesn't contain endpointsuffix attribute explicitly then add the value from backend to connection string
            if ((linkedServiceNode.AuthenticationMethod == AdfAzureBlobStorageAuthenticationMethod.ConnectionString.ToString()) 
                && (!string.IsNullOrEmpty(linkedServiceNode.Endpoint))
                && (!linkedServiceNode.ConnectionString.ToLower().Contains("endpointsuffix")))
            {
                // If connection string ends with ';' then remove the extra ';'.
                if (linkedServiceNode.ConnectionString.EndsWith(";"))
                {
                    // Remove the last character
                    linkedServiceNode.ConnectionString = linkedServiceNode.ConnectionString.Remove(linkedServiceNode.ConnectionString.Length - 1, 1);
                }


                // Example: a ConnectionString of "AccountName=a;" with Endpoint "S" first loses
                // its trailing ';' and then becomes "AccountName=a;EndpointSuffix=S", without a
                // doubled separator.
                linkedServiceNode.ConnectionString = linkedServiceNode.ConnectionString  + ";EndpointSuffix=" + linkedServiceNode.Endpoint;
            }

            // The log scope starts only after the rewrite, so the connection-string change above
            // is not logged under this node.
            using var detailedLogger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfAzureBlobStorageLinkedServiceNode", linkedServiceNode.ScopedName);

            // The base translator runs after the rewrite, so it reads the adjusted
            // ConnectionString from the node.
            var linkedServiceObject = AzureStorageLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            #region GeneralProperties
            // Tenant, cloud type and account kind are added for every authentication method.
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfAzureBlobStorageLinkedServiceNode.TenantDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.Tenant));
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureBlobStorageLinkedServiceNode.AzureCloudTypeDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.AzureCloudType));
            linkedServiceObject.Properties.TypeProperties.AddSimple(context, "accountKind", linkedServiceNode.AccountKind, AstAdfAzureBlobStorageLinkedServiceNode.AccountKindDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.AccountKind));

            // Only SAS URI, managed identity and service principal authentication take the endpoint as
            // "serviceEndpoint"; connection-string auth carries it inside the string instead.
            if ((linkedServiceNode.AuthenticationMethod == AdfAzureBlobStorageAuthenticationMethod.SASUri.ToString()) || (linkedServiceNode.AuthenticationMethod == AdfAzureBlobStorageAuthenticationMethod.ManagedSystemAssignedIdentity.ToString()) || (linkedServiceNode.AuthenticationMethod == AdfAzureBlobStorageAuthenticationMethod.ServicePrincipal.ToString()))
            {
                linkedServiceObject.Properties.TypeProperties.AddSimple(context, "serviceEndpoint", linkedServiceNode.Endpoint, AstAdfAzureBlobStorageLinkedServiceNode.EndpointDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.Endpoint));
            }

            // Comparisons use the exact enum member name, so a value that differs only in letter
            // case matches no branch and adds none of these properties.
            if (linkedServiceNode.AuthenticationMethod == AdfAzureBlobStorageAuthenticationMethod.ServicePrincipal.ToString())
            {
                linkedServiceObject.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfAzureBlobStorageLinkedServiceNode.ServicePrincipalIdDefaultValue, false, propertyOf: linkedServiceNode.GetType(), propertyName: nameof(linkedServiceNode.ServicePrincipalId));
                // The service principal key is added only as a secure string here; no Key Vault
                // reference is added for it.
                linkedServiceObject.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey);
            }
            #endregion GeneralProperties

            return linkedServiceObject;
        }
    }
}
