/*
 * Translates an execute-SSIS-package activity node into the activity model. The execution-activity
 * base supplies the common fields. This method then adds runtime, logging level and environment
 * path, and a nested packageLocation with its own typeProperties. Next come optional nested blocks
 * for package and project parameters, project and package connection managers, property overrides,
 * the execution credential and the log location, followed by a connectVia reference that is always
 * present. Each nested block is created and filled, and only then appended to its parent's
 * Properties; values flagged IsSecure go through AddSecureString instead of AddSimple.
 */
using System;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;
using TypeProperty = Ixvatro.Biml.AdfEmitter.Model.TypeProperty;
using TypePropertyBase = Ixvatro.Biml.AdfEmitter.Model.TypePropertyBase;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static internal class ExecuteSsisPackageActivityTranslator
    {
        /// <summary>
        /// PackageLocation and ConnectVia.IntegrationRuntime are read without null checks, so every
        /// node must carry both; every other nested block is optional.
        /// </summary>
        internal static Model.Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfExecuteSsisPackageActivityNode activityNode)
        {
            var item = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);

            item.TypeProperties.Properties.AddSimple(context, "runtime", activityNode.Runtime, AstAdfExecuteSsisPackageActivityNode.RuntimeDefaultValue, false, activityNode?.GetType(), nameof(activityNode.Runtime));
            item.TypeProperties.Properties.AddSimple(context, "loggingLevel", activityNode.LoggingLevel, AstAdfExecuteSsisPackageActivityNode.LoggingLevelDefaultValue, false, activityNode?.GetType(), nameof(activityNode.LoggingLevel));
            item.TypeProperties.Properties.AddSimple(context, "environmentPath", activityNode.EnvironmentPath, AstAdfExecuteSsisPackageActivityNode.EnvironmentPathDefaultValue, false, activityNode?.GetType(), nameof(activityNode.EnvironmentPath));

            // A packageLocation block is always produced, so Path and Type are read
            // unconditionally; a null location throws at the first member access.
            var packageLocation = activityNode.PackageLocation;
            var newPackageLocation = new Model.NestedTypeProperty(item) { Name = "packageLocation" };
            newPackageLocation.Properties.AddSimple(context, "packagePath", packageLocation.Path, AstAdfSsisPackageLocationNode.PathDefaultValue, true, packageLocation?.GetType(), nameof(packageLocation.Path));
            newPackageLocation.Properties.AddSimple(context, "type", packageLocation.Type, AstAdfSsisPackageLocationNode.TypeDefaultValue, true, packageLocation?.GetType(), nameof(packageLocation.Type));

            // This inner typeProperties object nests under packageLocation, giving the shape
            // packageLocation.typeProperties.packagePassword rather than a sibling of packagePath.
            var typeProperties = new Model.NestedTypeProperty(newPackageLocation) { Name = "typeProperties" };
            // The package password goes through AddSecureString, the same helper this method uses
            // for every password and every IsSecure value.
            typeProperties.Properties.AddSecureString(context, "packagePassword", packageLocation.PackagePassword, false);
            typeProperties.Properties.AddSimple(context, "configurationPath", packageLocation.ConfigurationPath, AstAdfSsisPackageLocationNode.ConfigurationPathDefaultValue, false, packageLocation?.GetType(), nameof(packageLocation.ConfigurationPath));

            // The access credential is optional. When present, its domain, userName and password
            // are nested as packageLocation.typeProperties.accessCredential.
            if (packageLocation.AccessCredential != null)
            {
                var accessCredential = packageLocation.AccessCredential;
                var newAccessCredential = new Model.NestedTypeProperty(typeProperties) { Name = "accessCredential" };
                newAccessCredential.Properties.AddSimple(context, "domain", accessCredential.Domain, AstAdfSsisCredentialBaseNode.DomainDefaultValue, false, accessCredential?.GetType(), nameof(accessCredential.Domain));
                newAccessCredential.Properties.AddSimple(context, "userName", accessCredential.Username, AstAdfSsisCredentialBaseNode.UsernameDefaultValue, false, accessCredential?.GetType(), nameof(accessCredential.Username));
                newAccessCredential.Properties.AddSecureString(context, "password", accessCredential.Password, false);

                typeProperties.Properties.Add(newAccessCredential);
            }

            // typeProperties is attached to packageLocation only after the credential has been
            // added to it, and packageLocation joins the activity last, so the tree is complete
            // when attached.
            newPackageLocation.Properties.Add(typeProperties);
            item.TypeProperties.Properties.Add(newPackageLocation);

            // Null and empty collections are treated alike: no packageParameters block is emitted,
            // rather than an empty one. The same check guards each collection below.
            if (activityNode.PackageParameters != null && activityNode.PackageParameters.Count > 0)
            {
                var packageParameters = new Model.NestedTypeProperty(item) { Name = "packageParameters" };

                foreach (var packageParamName in activityNode.PackageParameters)
                {
                    // Each parameter becomes an object named after the parameter and holding a
                    // single value property. For example, Name "BatchSize" with Value "500" gives
                    // packageParameters.BatchSize.value = "500".
                    var packageParam = new Model.NestedTypeProperty(packageParameters) { Name = packageParamName.Name };
                    // IsSecure selects the helper: true sends the value through AddSecureString,
                    // and anything else sends it through AddSimple with the parameter default.
                    if (packageParamName.IsSecure.ToBoolean())
                    {
                        packageParam.Properties.AddSecureString(context, "value", packageParamName.Value, true);
                    }
                    else
                    {
                        packageParam.Properties.AddSimple(context, "value", packageParamName.Value, AstAdfSsisParameterNode.ValueDefaultValue, true, packageParamName?.GetType(), nameof(packageParamName.Value));
                    }

                    packageParameters.Properties.Add(packageParam);
                }

                item.TypeProperties.Properties.Add(packageParameters);
            }

            if (activityNode.ProjectParameters != null && activityNode.ProjectParameters.Count > 0)
            {
                // Project parameters use the same per-parameter shape and the same secure/plain
                // split as the package parameters above, placed under projectParameters.
                var projectParameters = new Model.NestedTypeProperty(item) { Name = "projectParameters" };

                foreach (var packageParamName in activityNode.ProjectParameters)
                {
                    var packageParam = new Model.NestedTypeProperty(projectParameters) { Name = packageParamName.Name };
                    if (packageParamName.IsSecure.ToBoolean())
                    {
                        packageParam.Properties.AddSecureString(context, "value", packageParamName.Value, true);
                    }
                    else
                    {
                        packageParam.Properties.AddSimple(context, "value", packageParamName.Value, AstAdfSsisParameterNode.ValueDefaultValue, true, packageParamName?.GetType(), nameof(packageParamName.Value));
                    }

                    projectParameters.Properties.Add(packageParam);
                }

                item.TypeProperties.Properties.Add(projectParameters);
            }

            if (activityNode.ProjectConnectionManagers != null && activityNode.ProjectConnectionManagers.Count > 0)
            {
                var pckConnection = new Model.NestedTypeProperty(item) { Name = "projectConnectionManagers" };

                // Connection managers nest one level deeper than parameters: manager name, then
                // parameter name, then value. A manager "Src" with a secure parameter "Password"
                // becomes projectConnectionManagers.Src.Password.value, written through
                // AddSecureString.
                foreach (var connection in activityNode.ProjectConnectionManagers)
                {
                    var pckConn = new Model.NestedTypeProperty(pckConnection) { Name = connection.Name };
                    // ConnectionParameters is iterated without a null check, so each manager must
                    // carry a parameter collection. If that collection is empty, the manager's
                    // entry is still added, just with no parameters.
                    foreach (var pckConnParam in connection.ConnectionParameters)
                    {
                        var connParam = new Model.NestedTypeProperty(pckConn) { Name = pckConnParam.Name };
                        if (pckConnParam.IsSecure.ToBoolean())
                        {
                            connParam.Properties.AddSecureString(context, "value", pckConnParam.Value, true);
                        }
                        else
                        {
                            connParam.Properties.AddSimple(context, "value", pckConnParam.Value, AstAdfSsisParameterNode.ValueDefaultValue, true, pckConnParam?.GetType(), nameof(pckConnParam.Value));
                        }

                        pckConn.Properties.Add(connParam);
                    }

                    pckConnection.Properties.Add(pckConn);
                }

                item.TypeProperties.Properties.Add(pckConnection);
            }

            if (activityNode.PackageConnectionManagers != null && activityNode.PackageConnectionManagers.Count > 0)
            {
                // Package connection managers follow the same three-level layout as project
                // connection managers, under packageConnectionManagers.
                var packageConnection = new Model.NestedTypeProperty(item) { Name = "packageConnectionManagers" };

                foreach (var connection in activityNode.PackageConnectionManagers)
                {
                    var pckConn = new Model.NestedTypeProperty(packageConnection) { Name = connection.Name };

                    foreach (var pckConnParam in connection.ConnectionParameters)
                    {
                        var connParam = new Model.NestedTypeProperty(pckConn) { Name = pckConnParam.Name };
                        if (pckConnParam.IsSecure.ToBoolean())
                        {
                            connParam.Properties.AddSecureString(context, "value", pckConnParam.Value, true);
                        }
                        else
                        {
                            connParam.Properties.AddSimple(context, "value", pckConnParam.Value, AstAdfSsisParameterNode.ValueDefaultValue, true, pckConnParam?.GetType(), nameof(pckConnParam.Value));
                        }

                        pckConn.Properties.Add(connParam);
                    }

                    packageConnection.Properties.Add(pckConn);
                }

                item.TypeProperties.Properties.Add(packageConnection);
            }

            if (activityNode.PropertyOverrides != null && activityNode.PropertyOverrides.Count > 0)
            {
                // Property overrides are keyed by each override's Name, and each holds a value and
                // an isSensitive entry.
                var propertyOverrides = new Model.NestedTypeProperty(item) { Name = "propertyOverrides" };

                foreach (var propertyOverride in activityNode.PropertyOverrides)
                {
                    var propOvveride = new Model.NestedTypeProperty(propertyOverrides) { Name = propertyOverride.Name };
                    // The value always goes through AddSimple, whatever IsSensitive holds.
                    // IsSensitive is emitted only as its own isSensitive entry beside the value.
                    propOvveride.Properties.AddSimple(context, "value", propertyOverride.Value, AstAdfSsisPropertyOverrideNode.ValueDefaultValue, true, propertyOverride?.GetType(), nameof(propertyOverride.Value));
                    propOvveride.Properties.AddSimple(context, "isSensitive", propertyOverride.IsSensitive, AstAdfSsisPropertyOverrideNode.IsSensitiveDefaultValue, false, propertyOverride?.GetType(), nameof(propertyOverride.IsSensitive));

                    propertyOverrides.Properties.Add(propOvveride);
                }

                item.TypeProperties.Properties.Add(propertyOverrides);
            }

            // When present, the execution credential sits directly under the activity's type
            // properties, with domain, userName and a password added through AddSecureString.
            if (activityNode.ExecutionCredential != null)
            {
                var credential = new Model.NestedTypeProperty(item) { Name = "executionCredential" };
                credential.Properties.AddSimple(context, "domain", activityNode.ExecutionCredential.Domain, AstAdfSsisCredentialBaseNode.DomainDefaultValue, true, activityNode?.ExecutionCredential?.GetType(), nameof(activityNode.ExecutionCredential.Domain));
                credential.Properties.AddSimple(context, "userName", activityNode.ExecutionCredential.Username, AstAdfSsisCredentialBaseNode.UsernameDefaultValue, true, activityNode?.ExecutionCredential?.GetType(), nameof(activityNode.ExecutionCredential.Username));
                credential.Properties.AddSecureString(context, "password", activityNode.ExecutionCredential.Password, true);

                item.TypeProperties.Properties.Add(credential);
            }

            if (activityNode.LogLocation != null)
            {
                // logLoaction is the source node and logLocation is the block being built; the two
                // names differ by one letter.
                var logLoaction = activityNode.LogLocation;
                var logLocation = new Model.NestedTypeProperty(item.TypeProperties) { Name = "logLocation" };
                logLocation.Properties.AddSimple(context, "logPath", logLoaction.Path, AstAdfSsisLogLocationNode.PathDefaultValue, true, logLoaction?.GetType(), nameof(logLoaction.Path));
                // The log location type is always the literal "File"; the node supplies only the
                // path.
                logLocation.Properties.AddSimple(context, "type", "File", null, true, typeof(string));

                // logRefreshInterval and any log access credential sit one level down, in
                // logLocation.typeProperties, mirroring the layout of packageLocation.
                var typeProperty = new Model.NestedTypeProperty(logLocation) { Name = "typeProperties" };
                typeProperty.Properties.AddSimple(context, "logRefreshInterval", logLoaction.LogRefreshInterval, AstAdfSsisLogLocationNode.LogRefreshIntervalDefaultValue, false, logLoaction?.GetType(), nameof(logLoaction.LogRefreshInterval));

                if (logLoaction.AccessCredential != null)
                {
                    var accessCredential = logLoaction.AccessCredential;
                    var newAccessCredential = new Model.NestedTypeProperty(typeProperty) { Name = "accessCredential" };
                    newAccessCredential.Properties.AddSimple(context, "domain", accessCredential.Domain, AstAdfSsisCredentialBaseNode.DomainDefaultValue, false, accessCredential?.GetType(), nameof(accessCredential.Domain));
                    newAccessCredential.Properties.AddSimple(context, "userName", accessCredential.Username, AstAdfSsisCredentialBaseNode.UsernameDefaultValue, false, accessCredential?.GetType(), nameof(accessCredential.Username));
                    newAccessCredential.Properties.AddSecureString(context, "password", accessCredential.Password, false);

                    typeProperty.Properties.Add(newAccessCredential);
                }

                // Both levels are attached bottom-up, after the optional credential has been
                // added.
                logLocation.Properties.Add(typeProperty);
                item.TypeProperties.Properties.Add(logLocation);
            }
            
            // connectVia is emitted unconditionally, after all optional blocks.
            var connectVia = new Model.NestedTypeProperty(item.TypeProperties) { Name = "connectVia" };
            // The runtime name is resolved from the integration runtime object and written as
            // referenceName, paired with the fixed type IntegrationRuntimeReference.
            var irName = activityNode.ConnectVia.IntegrationRuntime.GetIntegrationRuntimeName();

            connectVia.Properties.AddSimple(context, "referenceName", irName, null, true, typeof(string));
            connectVia.Properties.AddSimple(context, "type", "IntegrationRuntimeReference", null, true, typeof(string));
            item.TypeProperties.Properties.Add(connectVia);

            return item;
        }
    }
}
