/*
 * Translates one SSIS package into a Biml package node. It records the package as current on the
 * context and links the node into the given project, if one is passed. It then copies
 * package-level properties, including creation metadata only when the import options ask for it,
 * and adds parameters for 2012-format packages. Next it translates connection managers,
 * executables and container contents in that order. Finally it turns the package configurations
 * into Biml configuration nodes; parent-variable configurations attach to an existing variable
 * when one is found, and otherwise become ordinary configuration nodes like the other kinds.
 */
using System;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Containers
{
    internal static class PackageTranslator
    {
        public static AstPackageNode ToBimlModel(IPackage package, IFrameworkItem parentItem, Context context, AstPackageProjectNode astPackageProjectNode)
        {
            // Set first and not reset here, so the context still points at this package after the
            // method returns.
            context.CurrentPackage = package;

            AstPackageNode astPackageNode = new AstPackageNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            if (astPackageProjectNode != null)
            {
                // The reference holds the package node object itself, so every property set
                // afterwards lands on the same node the project refers to.
                astPackageProjectNode.Packages.Add(new AstPackageReferenceNode(astPackageProjectNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Package = astPackageNode });
            }

            astPackageNode.ProtectionLevel = Utility.ConvertSsisPropertyToBiml<ProtectionLevel, SsisProtectionLevel>(package, "ProtectionLevel", AstPackageNode.ProtectionLevelDefaultValue);
            astPackageNode.MaxConcurrentExecutables = Utility.GetSsisPropertyValue(package, "MaxConcurrentExecutables", AstPackageNode.MaxConcurrentExecutablesDefaultValue);
            astPackageNode.PriorityClass = Utility.ConvertSsisPropertyToBiml<PackagePriorityClass, SsisPackagePriorityClass>(package, "PackagePriorityClass",
                AstPackageNode.PriorityClassDefaultValue);
            astPackageNode.CheckpointFileName = Utility.GetSsisPropertyValue(package, "CheckpointFileName", AstPackageNode.CheckpointFileNameDefaultValue);
            astPackageNode.SaveCheckpoints = Utility.GetSsisPropertyValue(package, "SaveCheckpoints", AstPackageNode.SaveCheckpointsDefaultValue);
            astPackageNode.CheckpointUsage = Utility.ConvertSsisPropertyToBiml<CheckpointUsage, SsisCheckpointUsage>(package, "CheckpointUsage", AstPackageNode.CheckpointUsageDefaultValue);
            astPackageNode.SuppressConfigurationWarnings = Utility.GetSsisPropertyValue(package, "SuppressConfigurationWarnings", AstPackageNode.SuppressConfigurationWarningsDefaultValue);

            if (context.SsisImportOptions.IncludePackageCreationMetadata)
            {
                astPackageNode.SsisPackageType = Utility.GetSsisPropertyValue(package, "PackageType", AstPackageNode.SsisPackageTypeDefaultValue);
                astPackageNode.SsisVersionComments = Utility.GetSsisPropertyValue(
                    package, "VersionComments", AstPackageNode.SsisVersionCommentsDefaultValue);
                astPackageNode.VersionMajor = Utility.GetSsisPropertyValue(
                    package, "VersionMajor", AstPackageNode.VersionMajorDefaultValue);
                astPackageNode.VersionMinor = Utility.GetSsisPropertyValue(
                    package, "VersionMinor", AstPackageNode.VersionMinorDefaultValue);
                astPackageNode.VersionBuild = Utility.GetSsisPropertyValue(
                    package, "VersionBuild", AstPackageNode.VersionBuildDefaultValue);
                astPackageNode.CreatorName = Utility.GetSsisPropertyValue(
                    package, "CreatorName", AstPackageNode.CreatorNameDefaultValue);
                astPackageNode.CreatorComputerName = Utility.GetSsisPropertyValue(
                    package, "CreatorComputerName", AstPackageNode.CreatorComputerNameDefaultValue);
                astPackageNode.CreationDate = Utility.GetSsisPropertyValue(
                    package, "CreationDate", AstPackageNode.CreationDateDefaultValue);
                // EnableConfig is inverted, and the default passed in is the negated Biml default,
                // so a package without EnableConfig ends up with
                // DisablePackageConfigurationsDefaultValue.
                astPackageNode.DisablePackageConfigurations = !Utility.GetSsisPropertyValue(package, "EnableConfig", !AstPackageNode.DisablePackageConfigurationsDefaultValue);
            }

            // Only Package2012 instances have their parameters translated; any other IPackage gets
            // none.
            if (package is Package2012 package2012)
            {
                foreach (PackageParameter packageParameter in package2012.PackageParameters)
                {
                    astPackageNode.Parameters.Add(ParameterTranslator.Translate(packageParameter, astPackageNode, context));
                }
            }

            foreach (ConnectionManager connectionManager in package.ConnectionManagers)
            {
                // The return value, if any, is not used here; the connection translators in this
                // document register their nodes through context.SsisImportResults instead.
                context.ConnectionManagerTranslator.Translate(connectionManager, astPackageNode, context);
            }

            ExecutableTranslator.Translate(package, astPackageNode, context);
            ContainerTranslator.ToBimlModel(package, astPackageNode, context);
            ProcessPackageConfigurations(context, astPackageNode, package);
            return astPackageNode;
        }

        /// <summary>
        /// Walks package.Configurations in order, and for each one either attaches it to a variable
        /// or adds one AstPackageConfigurationNode to the package.
        /// </summary>
        private static void ProcessPackageConfigurations(Context context, AstPackageNode astPackageNode, IPackage package)
        {
            foreach (Configuration configuration in package.Configurations)
            {
                string configurationString = Utility.GetSsisPropertyValue(configuration, "ConfigurationString", (string)null);
                string configurationVariable = Utility.GetSsisPropertyValue(configuration, "ConfigurationVariable", (string)null);
                // A configuration without a ConfigurationType is treated as ParentVariable.
                SsisConfigurationType configurationType = Utility.GetSsisPropertyValue(configuration, "ConfigurationType", SsisConfigurationType.ParentVariable);

                if (configurationType == SsisConfigurationType.ParentVariable)
                {
                    // The lookup result is cast with as, so the code falls through to a normal
                    // configuration node in three cases: a name that is not found, a string with
                    // no bracketed part, or a variable that is not an AstVariableNode.
                    AstVariableNode variableElement = GetConfigurationVariable(context, configurationVariable, astPackageNode) as AstVariableNode;
                    if (variableElement != null)
                    {
                        variableElement.InheritFromPackageParentConfigurationString = configurationString;
                        // A matched parent-variable configuration produces no configuration node
                        // of its own.
                        continue;
                    }
                }

                AstPackageConfigurationNode currentElement = new AstPackageConfigurationNode(astPackageNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                Utility.ApplyDescription(context, configuration, currentElement);

                // ParentVariable has no case of its own, so an unmatched parent-variable
                // configuration reaches the default branch and becomes an external file resource
                // whose path is the configuration string.
                switch (configurationType)
                {
                    case SsisConfigurationType.XmlFile:
                        currentElement.Target = new AstExternalFileResourceNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, ExternalFilePath = configurationString };
                        break;
                    case SsisConfigurationType.EnvironmentVariable:
                        currentElement.Target = new AstEnvironmentVariableResourceNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, EnvironmentVariable = configurationString };
                        // The environment-variable target gets one string value named EnvValue
                        // with an empty value, and its PropertyPath is taken from the
                        // ConfigurationVariable property.
                        AstConfigurationValueNode value = new AstConfigurationValueNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, PropertyPath = configurationVariable };
                        value.Name = "EnvValue";
                        value.DataType = TypeCode.String;
                        value.Value = string.Empty;
                        currentElement.ConfigurationValues.Add(value);
                        break;
                    case SsisConfigurationType.IndirectEnvironmentVariable:
                        currentElement.Target = new AstIndirectFileResourceNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, EnvironmentVariable = configurationString };
                        break;
                    case SsisConfigurationType.IndirectSqlServerTable:
                        currentElement.Target = new AstIndirectSqlServerResourceNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, EnvironmentVariable = configurationString };
                        break;
                    case SsisConfigurationType.SqlServerTable:
                        string connectionName = configurationString;
                        // Example: "A";"B";C splits into three parts; the first, unquoted to A, is
                        // passed to TranslateReference as the connection name, and the second,
                        // unquoted to B, becomes the Table of the target. Empty parts are dropped
                        // before counting, so any other count leaves Connection unset and uses the
                        // whole string as the Table.
                        string[] splits = configurationString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splits.Length == 3)
                        {
                            connectionName = splits[1];

                            //Sometimes, connection names are wrapped with double quotes. Remove them.
                            if (connectionName.StartsWith("\"", StringComparison.Ordinal) && connectionName.EndsWith("\"", StringComparison.Ordinal))
                            {
                                connectionName = connectionName.Substring(1, connectionName.Length - 2);
                            }

                            // Remove the surrounding double quotes here as well
                            string tableName = splits[0];
                            if (tableName.StartsWith("\"", StringComparison.Ordinal) && tableName.EndsWith("\"", StringComparison.Ordinal))
                            {
                                tableName = tableName.Substring(1, tableName.Length - 2);
                            }

                            // Connection is set only when the referenced node is an
                            // AstOleDbConnectionNode; any other result leaves it null.
                            currentElement.Connection = context.ConnectionManagerTranslator.TranslateReference(context, tableName, currentElement) as AstOleDbConnectionNode;
                        }

                        currentElement.Target = new AstUnmanagedTableResourceNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Table = connectionName };
                        break;
                    default:
                        currentElement.Target = new AstExternalFileResourceNode(currentElement) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, ExternalFilePath = configurationString };
                        break;
                }

                // Name is assigned after the switch, so every configuration node of any kind is
                // named after its SSIS configuration.
                currentElement.Name = configuration.Name;
                astPackageNode.PackageConfigurations.Add(currentElement);
            }
        }

        /// <summary>
        /// Returns the variable named by the first bracketed part of the ConfigurationVariable
        /// string, or null when there is no such part.
        /// </summary>
        private static AstVariableBaseNode GetConfigurationVariable(Context context, string configurationVariableName, AstPackageNode astPackageNode)
        {
            // Take the variable name between the first pair of brackets
            int pos = configurationVariableName.IndexOf("[", StringComparison.OrdinalIgnoreCase);
            // For "\Package.Variables[User::X].Properties[Value]" the first '[' is found and the
            // search for ']' starts there, so only "User::X" is looked up and later bracketed
            // parts are ignored.
            if (pos > -1)
            {
                int endPos = configurationVariableName.IndexOf("]", pos, StringComparison.OrdinalIgnoreCase);
                if (endPos > -1)
                {
                    // For "[abc]" with pos 0 and endPos 4, this takes 3 characters starting at 1,
                    // giving "abc".
                    string variableName = configurationVariableName.Substring(pos + 1, endPos - pos - 1);
                    return Utility.LookupVariable(context, astPackageNode, variableName);
                }
            }

            // Returning null makes the caller build an ordinary configuration node instead.
            return null;
        }
    }
}
