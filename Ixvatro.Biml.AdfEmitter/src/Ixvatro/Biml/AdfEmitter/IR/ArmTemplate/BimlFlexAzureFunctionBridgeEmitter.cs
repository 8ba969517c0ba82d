/*
 * Builds the ARM content for an Azure Function bridge: JSON fragments for a settings parameter,
 * written into a StringBuilder, and five resource objects (Application Insights, a consumption
 * plan, a storage account, the function app and a host function key). Every resource name comes
 * from GetResourceName, so the prefix and suffix pairs used in EmitArmParameters and in the
 * resource builders must stay the same. When context.EmitArmTemplate is set, names and most values
 * are ARM expressions that read the object parameter declared by EmitArmTemplateParameters and
 * filled by EmitArmParameters. Otherwise literal names are used and several properties are left
 * out. GetGenericArmResources fixes the order of the resources, and the app and key also declare
 * their dependencies.
 */
namespace Ixvatro.Biml.AdfEmitter.IR.ArmTemplate
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using Translators;

    /// <summary>
    /// Emitter class for ARM template content for BimlFlex Azure Function Bridge resources
    /// </summary>
    internal class BimlFlexAzureFunctionBridgeEmitter
    {
        /// <summary>
        /// Picks a name. With no usable user name, the prefix is joined to the unique string, so
        /// ("SAFB-AI-", "-AI", null, "abc") gives "SAFB-AI-abc". A non-blank user name replaces the
        /// whole default and gets the suffix instead, so "Bridge1" gives "Bridge1-AI". Null, empty
        /// and whitespace-only names all fall back to the default, and a user name is not trimmed.
        /// </summary>
        private static string GetResourceName(string prefix, string suffix, string userSuppliedBaseName, string uniqueString)
        {
            var value = prefix + uniqueString;
            if (!string.IsNullOrWhiteSpace(userSuppliedBaseName))
            {
                value = userSuppliedBaseName + suffix;
            }

            return value;
        }

        /// <summary>
        /// Writes the value object for the settings parameter. The fragment begins with a comma, so
        /// the caller must already have written at least one member of the enclosing parameters
        /// object.
        /// </summary>
        public static void EmitArmParameters(StringBuilder builder, string azureBridgeFunctionName, string azureBridgeFunctionKey, string uniqueString)
        {
            var appInsightsName = GetResourceName("SAFB-AI-", "-AI", azureBridgeFunctionName, uniqueString);
            var functionAppName = GetResourceName("SAFB-", "", azureBridgeFunctionName, uniqueString);
            // The key falls back to the prefix plus a fresh random secret when no key is supplied;
            // the unique string also names the public resources, so a key made from it could be
            // derived by anyone.
            var functionKey = GetResourceName("FunctionKey-", "", azureBridgeFunctionKey, Convert.ToHexString(RandomNumberGenerator.GetBytes(32)));
            var webFarmName = GetResourceName("SAFB-WF-", "-WF", azureBridgeFunctionName, uniqueString);
            // Storage names are lowercased and stripped of hyphens and underscores. For example,
            // user name "My_Bridge-1" becomes "My_Bridge-1sa" and then "mybridge1sa". The default
            // "safbsa" plus the unique string goes through the same cleanup.
            var storageAccountName = GetResourceName("safbsa", "sa", azureBridgeFunctionName, uniqueString)
                                .ToLowerInvariant().Replace("-", "").Replace("_", "");

            builder.Append(",\"BimlFlexAzureFunctionBridgeSettings\":{");
            builder.Append("\"value\":{");
            builder.Append("\"DeployAppInsights\":true");
            builder.Append(",\"AppInsightsName\":\"" + appInsightsName + "\"");
            builder.Append(",\"AppName\":\"" + functionAppName + "\"");
            // Without a supplied key, this value is "FunctionKey-" followed by the 64 hex
            // characters made from the 32 random bytes.
            builder.Append(",\"FunctionKey\":\"" + functionKey + "\"");
            builder.Append(",\"WebFarmName\":\"" + webFarmName + "\"");
            builder.Append(",\"StorageAccountName\":\"" + storageAccountName + "\"");
            // The storage type is fixed here and is read back by the storage account sku in
            // template mode.
            builder.Append(",\"StorageAccountType\":\"" + "Standard_LRS" + "\"");
            // Closes the value object, then the parameter object.
            builder.Append("}");
            builder.Append("}");
        }

        /// <summary>
        /// Declares the settings parameter as a single object, so all names and the key travel as
        /// one value. Like the other fragments, it begins with a comma.
        /// </summary>
        public static void EmitArmTemplateParameters(StringBuilder builder)
        {
            builder.Append(",\"BimlFlexAzureFunctionBridgeSettings\":{");

            builder.Append("\"type\":\"object\"");

            builder.Append("}");
        }

        /// <summary>
        /// Forwards the parent template's settings parameter unchanged to a linked template under
        /// the same name.
        /// </summary>
        public static void EmitArmLinkedTemplateParameterMappings(StringBuilder builder)
        {
            builder.Append(",\"BimlFlexAzureFunctionBridgeSettings\":{");
            builder.Append("\"value\":\"[parameters('BimlFlexAzureFunctionBridgeSettings')]\"");
            builder.Append("}");
        }

        /// <summary>
        /// Appends nothing, and none of the resources built here reference template variables.
        /// </summary>
        public static void EmitArmTemplateVariables(StringBuilder builder)
        {
        }

        /// <summary>
        /// Builds all five resources anew on each call, in the order insights, plan, storage, app,
        /// key. The app and key resources also state their dependencies explicitly.
        /// </summary>
        public static IEnumerable<GenericArmResource> GetGenericArmResources(Context context, string azureBridgeFunctionName, string azureBridgeFunctionKey, string uniqueString)
        {
            var genericResources = new List<GenericArmResource>
            {
                GetAzureFunctionBridge_AppInsightsObj(context, azureBridgeFunctionName, uniqueString),
                GetAzureFunctionBridge_WebFarmObj(context, azureBridgeFunctionName, uniqueString),
                GetAzureFunctionBridge_StorageAccountObj(context, azureBridgeFunctionName, uniqueString),
                GetAzureFunctionBridge_AppObj(context, azureBridgeFunctionName, uniqueString),
                GetAzureFunctionBridge_KeyObj(context, azureBridgeFunctionName, azureBridgeFunctionKey, uniqueString)
            };

            return genericResources;
        }

        private static GenericArmResource GetAzureFunctionBridge_AppInsightsObj(Context context, string azureBridgeFunctionName, string uniqueString)
        {
            var genericResource = new GenericArmResource(null);

            // Must stay equal to the API version in the reference() call that reads
            // InstrumentationKey for the function app's settings.
            genericResource.ObjectTag["apiVersion"] = "2015-05-01";

            var appInsightsName = GetResourceName("SAFB-AI-", "-AI", azureBridgeFunctionName, uniqueString);
            // In template mode Name is a parameter expression, so the deployed name comes from the
            // parameter values. RawName always keeps the literal derived name, such as
            // "SAFB-AI-abc".
            if (context.EmitArmTemplate)
            {
                genericResource.Name = "[parameters('BimlFlexAzureFunctionBridgeSettings').AppInsightsName]";
            }
            else
            {
                genericResource.Name = appInsightsName;
            }

            genericResource.RawName = appInsightsName;

            genericResource.Type = "Microsoft.Insights/components";

            genericResource.Kind = "web";
            genericResource.Location = "[resourceGroup().location]";

            genericResource.Tags = new NestedTypeProperty(genericResource) { Name = "tags" };
            if (context.EmitArmTemplate)
            {
                // The tag's key is itself an expression that ARM evaluates to the function app
                // site's resource id, and its value is "Resource". It uses the same AppName
                // parameter as the site resource.
                genericResource.Tags.Properties.AddSimple(context, "[concat('hidden-link:', resourceGroup().id, '/providers/Microsoft.Web/sites/', parameters('BimlFlexAzureFunctionBridgeSettings').AppName)]", "Resource");
            }

            genericResource.Properties = new NestedTypeProperty(genericResource) { Name = "properties" };

            genericResource.Properties.Properties.AddSimple(context, "Application_Type", "web");
            if (context.EmitArmTemplate)
            {
                // ApplicationId is set only in template mode. Outside it, properties hold just
                // Application_Type.
                genericResource.Properties.Properties.AddSimple(context, "ApplicationId", "[parameters('BimlFlexAzureFunctionBridgeSettings').AppInsightsName]");
            }

            return genericResource;
        }

        private static GenericArmResource GetAzureFunctionBridge_WebFarmObj(Context context, string azureBridgeFunctionName, string uniqueString)
        {
            var genericResource = new GenericArmResource(null);

            genericResource.ObjectTag["apiVersion"] = "2016-09-01";

            var webFarmName = GetResourceName("SAFB-WF-", "-WF", azureBridgeFunctionName, uniqueString);
            if (context.EmitArmTemplate)
            {
                // Same naming rule as the WebFarmName value in EmitArmParameters. The default is
                // "SAFB-WF-" plus the unique string, or the user name plus "-WF".
                genericResource.Name = "[parameters('BimlFlexAzureFunctionBridgeSettings').WebFarmName]";
            }
            else
            {
                genericResource.Name = webFarmName;
            }
            genericResource.RawName = webFarmName;

            genericResource.Comments = "consumption plan for functions";
            // The Y1 / Dynamic sku set below makes this a consumption plan. With reserved set to
            // false, it is a Windows plan.
            genericResource.Type = "Microsoft.Web/serverfarms";
            genericResource.Kind = "functionapp";
            genericResource.Location = "[resourceGroup().location]";
            genericResource.Scale = null;

            genericResource.Properties = new NestedTypeProperty(genericResource) { Name = "properties" };
            if (context.EmitArmTemplate)
            {
                // The plan's name property is repeated inside properties only in template mode.
                genericResource.Properties.Properties.AddSimple(context, "name", "[parameters('BimlFlexAzureFunctionBridgeSettings').WebFarmName]");
            }
            genericResource.Properties.Properties.AddSimple(context, "perSiteScaling", false);
            genericResource.Properties.Properties.AddSimple(context, "reserved", false);
            genericResource.Properties.Properties.AddSimple(context, "targetWorkerCount", 0);
            genericResource.Properties.Properties.AddSimple(context, "targetWorkerSizeId", 0);

            genericResource.Sku = new NestedTypeProperty(genericResource) { Name = "sku" };
            genericResource.Sku.Properties.AddSimple(context, "name", "Y1");
            genericResource.Sku.Properties.AddSimple(context, "tier", "Dynamic");
            genericResource.Sku.Properties.AddSimple(context, "size", "Y1");
            genericResource.Sku.Properties.AddSimple(context, "family", "Y");
            genericResource.Sku.Properties.AddSimple(context, "capacity", 0, -1);

            return genericResource;
        }
        private static GenericArmResource GetAzureFunctionBridge_StorageAccountObj(Context context, string azureBridgeFunctionName, string uniqueString)
        {
            var genericResource = new GenericArmResource(null);

            genericResource.ObjectTag["apiVersion"] = "2019-04-01";

            // The name is cleaned the same way as StorageAccountName in EmitArmParameters, so both
            // give the same string for the same inputs.
            var storageAccountName = GetResourceName("safbsa", "sa", azureBridgeFunctionName, uniqueString)
                                .ToLowerInvariant().Replace("-", "").Replace("_", "");
            if (context.EmitArmTemplate)
            {
                genericResource.Name = "[parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName]";
            }
            else
            {
                genericResource.Name = storageAccountName;
            }
            genericResource.RawName = storageAccountName;

            genericResource.Type = "Microsoft.Storage/storageAccounts";
            genericResource.Location = "[resourceGroup().location]";
            genericResource.Kind = "StorageV2";
            genericResource.Sku = new NestedTypeProperty(genericResource) { Name = "sku" };
            // Outside template mode the sku object is still created but receives no properties.
            if (context.EmitArmTemplate)
            {
                genericResource.Sku.Properties.AddSimple(context, "name", "[parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountType]");
            }

            return genericResource;
        }
        private static GenericArmResource GetAzureFunctionBridge_AppObj(Context context, string azureBridgeFunctionName, string uniqueString)
        {
            var genericResource = new GenericArmResource(null);

            genericResource.ObjectTag["apiVersion"] = "2016-08-01";

            // With a user name the app name is that name unchanged, because the suffix is empty.
            var functionAppName = GetResourceName("SAFB-", "", azureBridgeFunctionName, uniqueString);
            if (context.EmitArmTemplate)
            {
                genericResource.Name = "[parameters('BimlFlexAzureFunctionBridgeSettings').AppName]";
            }
            else
            {
                genericResource.Name = functionAppName;
            }
            genericResource.RawName = functionAppName;

            genericResource.Type = "Microsoft.Web/sites";
            genericResource.Location = "[resourceGroup().location]";
            genericResource.Kind = "functionapp";
            genericResource.Identity = new NestedTypeProperty(genericResource) { Name = "identity" };
            // Requests a system-assigned managed identity for the function app.
            genericResource.Identity.Properties.AddSimple(context, "type", "SystemAssigned");

            genericResource.Properties = new NestedTypeProperty(genericResource) { Name = "properties" };
            if (context.EmitArmTemplate)
            {
                // Only in template mode is the app linked to its plan through serverFarmId.
                genericResource.Properties.Properties.AddSimple(context, "serverFarmId", "[resourceId('Microsoft.Web/serverfarms', parameters('BimlFlexAzureFunctionBridgeSettings').WebFarmName)]");
            }

            // siteConfig sits under properties and holds the appSettings list. Each setting below
            // is a new NestedTypeProperty that is given the list as parent and is then added to it
            // with Add. The same variable is reused for the next setting.
            var siteConfig = new NestedTypeProperty(genericResource.Properties) { Name = "siteConfig" };
            TypePropertyList appSettings = new TypePropertyList(siteConfig) { Name = "appSettings" };
            var appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "AzureWebJobsStorage");
            if (context.EmitArmTemplate)
            {
                // At deployment this builds a connection string from the storage account name and
                // its first access key. The same expression is also used for the dashboard setting
                // and the content file connection setting.
                appSetting.Properties.AddSimple(context, "value", "[concat('DefaultEndpointsProtocol=https;AccountName=', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName, ';AccountKey=', listKeys(resourceId('Microsoft.Storage/storageAccounts', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName), providers('Microsoft.Storage', 'storageAccounts').apiVersions[0]).keys[0].value)]");
            }
            appSettings.Properties.Add(appSetting);
            appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "AzureWebJobsDashboard");
            if (context.EmitArmTemplate)
            {
                appSetting.Properties.AddSimple(context, "value", "[concat('DefaultEndpointsProtocol=https;AccountName=', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName, ';AccountKey=', listKeys(resourceId('Microsoft.Storage/storageAccounts', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName), providers('Microsoft.Storage', 'storageAccounts').apiVersions[0]).keys[0].value)]");
            }
            appSettings.Properties.Add(appSetting);
            appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "WEBSITE_CONTENTAZUREFILECONNECTIONSTRING");
            if (context.EmitArmTemplate)
            {
                appSetting.Properties.AddSimple(context, "value", "[concat('DefaultEndpointsProtocol=https;AccountName=', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName, ';AccountKey=', listKeys(resourceId('Microsoft.Storage/storageAccounts', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName), providers('Microsoft.Storage', 'storageAccounts').apiVersions[0]).keys[0].value)]");
            }
            appSettings.Properties.Add(appSetting);
            appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "WEBSITE_CONTENTSHARE");
            if (context.EmitArmTemplate)
            {
                // The content share is the app name lowercased, so "SAFB-abc" gives "safb-abc".
                appSetting.Properties.AddSimple(context, "value", "[toLower(parameters('BimlFlexAzureFunctionBridgeSettings').AppName)]");
            }
            appSettings.Properties.Add(appSetting);
            appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "FUNCTIONS_EXTENSION_VERSION");
            // The runtime version and the package setting below are constants, so they carry a
            // value in both modes. The other five settings have only a name outside template mode.
            appSetting.Properties.AddSimple(context, "value", "~3");
            appSettings.Properties.Add(appSetting);
            appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "APPINSIGHTS_INSTRUMENTATIONKEY");
            if (context.EmitArmTemplate)
            {
                appSetting.Properties.AddSimple(context, "value", "[reference(resourceId('Microsoft.Insights/components', parameters('BimlFlexAzureFunctionBridgeSettings').AppInsightsName), '2015-05-01').InstrumentationKey]");
            }
            appSettings.Properties.Add(appSetting);
            appSetting = new NestedTypeProperty(appSettings);
            appSetting.Properties.AddSimple(context, "name", "WEBSITE_RUN_FROM_PACKAGE");
            appSetting.Properties.AddSimple(context, "value", "https://download.example/downloads/bimlflexazurefunctionbridge.v1.zip");
            appSettings.Properties.Add(appSetting);
            // The list is attached to siteConfig, and siteConfig to properties, only after all
            // seven settings are filled.
            siteConfig.Properties.Add(appSettings);
            genericResource.Properties.Properties.Add(siteConfig);

            // These dependencies are added in both modes and always use the parameter expressions.
            // They make the app deploy after insights, plan and storage.
            genericResource.AddArmTemplateDependency("[resourceId('Microsoft.Insights/components', parameters('BimlFlexAzureFunctionBridgeSettings').AppInsightsName)]");
            genericResource.AddArmTemplateDependency("[resourceId('Microsoft.Web/serverfarms', parameters('BimlFlexAzureFunctionBridgeSettings').WebFarmName)]");
            genericResource.AddArmTemplateDependency("[resourceId('Microsoft.Storage/storageAccounts', parameters('BimlFlexAzureFunctionBridgeSettings').StorageAccountName)]");

            return genericResource;
        }
        private static GenericArmResource GetAzureFunctionBridge_KeyObj(Context context, string azureBridgeFunctionName, string azureBridgeFunctionKey, string uniqueString)
        {
            var genericResource = new GenericArmResource(null);

            genericResource.ObjectTag["apiVersion"] = "2018-11-01";

            // The child name is the app name plus "/default/bimlflexadf", for example
            // "SAFB-abc/default/bimlflexadf", naming a host key under that site.
            var functionAppName = GetResourceName("SAFB-", "", azureBridgeFunctionName, uniqueString) + "/default/" + "bimlflexadf";
            if (context.EmitArmTemplate)
            {
                genericResource.Name = "[concat(parameters('BimlFlexAzureFunctionBridgeSettings').AppName, '/default/bimlflexadf')]";
            }
            else
            {
                genericResource.Name = functionAppName;
            }
            genericResource.RawName = functionAppName;

            // No location is set for this child resource.
            genericResource.Type = "Microsoft.Web/sites/host/functionKeys";
            genericResource.Properties = new NestedTypeProperty(genericResource) { Name = "properties" };
            // The key's own name repeats the last segment of the resource name.
            genericResource.Properties.Properties.AddSimple(context, "name", "bimlflexadf");
            if (context.EmitArmTemplate)
            {
                // In template mode the key comes from the FunctionKey written by
                // EmitArmParameters.
                genericResource.Properties.Properties.AddSimple(context, "value", "[parameters('BimlFlexAzureFunctionBridgeSettings').FunctionKey]");
            }
            else
            {
                // Outside template mode the key value is derived here in the same way as in
                // EmitArmParameters: a supplied key as given, otherwise a fresh random secret.
                var functionKey = GetResourceName("FunctionKey-", "", azureBridgeFunctionKey, Convert.ToHexString(RandomNumberGenerator.GetBytes(32)));
                genericResource.Properties.Properties.AddSimple(context, "value", functionKey);
            }

            // The key depends on the function app, so the site is created first.
            genericResource.AddArmTemplateDependency("[resourceId('Microsoft.Web/sites', parameters('BimlFlexAzureFunctionBridgeSettings').AppName)]");

            return genericResource;
        }
    }

}
