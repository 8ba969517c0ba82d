/*
 * Collects Data Factory resources (integration runtimes, linked services, datasets, dataflows,
 * pipelines, triggers and generic resources) along with registered deployment parameters, and
 * writes them out as Azure Resource Manager template JSON and a matching parameter file. There are
 * two output shapes. One is a single template holding every resource. The other is a set of linked
 * templates, split by dependency level and by size, plus a master template that deploys them in
 * order. Both paths first add a factory dependency to each child resource, then send every
 * resource through a type switch into per-type writers. Parameter declarations, parameter-file
 * values and master mappings are all built from the same lists and flags, so register parameters
 * and generic resources before emitting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR.ArmTemplate;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.Extensions;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.IR
{
    /// <summary>
    /// Holds references to resource lists owned by the caller and turns them into ARM JSON by hand
    /// with StringBuilder. Emit methods mutate those resources' dependency lists, so the same
    /// instances are changed for any later use.
    /// </summary>
    internal class ArmTemplateManager
    {
        /// <summary>
        /// Size limit checked against twice the builder length. A chunk closes once it holds more
        /// than 750,000 characters, and the check runs after each resource is appended, so a chunk
        /// can go past the limit by one resource.
        /// </summary>
        const int MaxArmTemplateFileSize = 1500000;
        /// <summary>
        /// Used in the fallback factory name and passed to the function-bridge and key vault
        /// parameter emitters.
        /// </summary>
        private string _uniqueString;
        private AstAdfDataFactoryNode _dataFactoryNode; // the physical DataFactory in Biml

        /// <summary>
        /// These lists are stored by reference rather than copied, so changes made by the caller
        /// after construction also show up in the output.
        /// </summary>
        private List<IntegrationRuntime> _integrationRuntimes;
        private List<LinkedService> _linkedServices;
        private List<Dataset> _datasets;
        private List<Dataflow> _dataflows;
        private List<Pipeline> _pipelines;
        private List<Trigger> _triggers;
        private List<GenericArmResource> _genericArmResources;
        /// <summary>
        /// Kept from the constructor but not read by any method shown here.
        /// </summary>
        private HashSet<string> _keyVaultSecretNames;
        /// <summary>
        /// Registration order is the order in which parameters appear in the template declarations,
        /// the parameter file and the master template mappings.
        /// </summary>
        private List<ArmTemplateParameter> _parameters;

        public ArmTemplateManager(string uniqueString, AstAdfDataFactoryNode dataFactoryNode, List<IntegrationRuntime> integrationRuntimes, List<LinkedService> linkedServices, List<Dataset> datasets, List<Dataflow> dataflows, List<Pipeline> pipelines, List<Trigger> triggers, List<GenericArmResource> genericArmResources, HashSet<string> keyVaultSecretNames)
        {
            _uniqueString = uniqueString;
            _dataFactoryNode = dataFactoryNode;
            _parameters = new List<ArmTemplateParameter>();

            _integrationRuntimes = integrationRuntimes;
            _linkedServices = linkedServices;
            _datasets = datasets;
            _dataflows = dataflows;
            _pipelines = pipelines;
            _triggers = triggers;
            _genericArmResources = genericArmResources;
            _keyVaultSecretNames = keyVaultSecretNames;
        }

        /// <summary>
        /// Adds the resource to the caller's generic resource list. It is emitted only if this
        /// happens before an emit method builds its resource set.
        /// </summary>
        public void RegisterGenericResource(GenericArmResource resource)
        {
            _genericArmResources.Add(resource);
        }

        /// <summary>
        /// Returns the RawName of the RootArmTemplateResourceBase found by FirstThisOrParent. If
        /// none is found, it falls back to the Name of the nearest INamedItem, and if there is none
        /// of those either, the result is null.
        /// </summary>
        private string GetRawName(IFrameworkItem frameworkItem)
        {
            // Root item, if this is a Root ARM Template resource (after linker-time, this is normally the case)
            RootArmTemplateResourceBase armTemplateResourceParent = frameworkItem.FirstThisOrParent<RootArmTemplateResourceBase>();
            if (armTemplateResourceParent != null)
            {
                return armTemplateResourceParent.RawName;
            }

            // ... otherwise worst effort using the name
            return frameworkItem.FirstThisOrParent<INamedItem>()?.Name;
        }

        /// <summary>
        /// The display name and the raw name can differ: the display name comes from the named
        /// item, while the raw name comes from the root ARM resource when there is one. Both are
        /// stored on the parameter.
        /// </summary>
        public void RegisterParameter(IFrameworkItem parentItem, string parameterName, string defaultValue)
        {
            INamedItem namedParent = parentItem.FirstThisOrParent<INamedItem>();
            string rawParentName = GetRawName(parentItem);

            // ignore some BimlFlex specific parameters
            if (rawParentName == "BimlFlexAzureFunctionBridge" && parameterName == "functionKey")
            {
                // This one parent/name pair is never registered, so it appears neither as a
                // template parameter nor in the parameter file.
                return;
            }

            _parameters.Add(new ArmTemplateParameter(namedParent?.Name, rawParentName, parameterName, defaultValue));
        }

        /// <summary>
        /// Used when no framework item is available; the raw name serves as both the display name
        /// and the raw name.
        /// </summary>
        public void RegisterParameter(string parentRawName, string parameterName, string defaultValue)
        {
            _parameters.Add(new ArmTemplateParameter(parentRawName, parentRawName, parameterName, defaultValue));
        }

        // Not being used for now as this does not support versioning and upgrades to ADF
        public string EmitDeploymentInstructions()
        {
            return null;
        }

        /// <summary>
        /// Builds the deployment parameter file. Its values must line up one-to-one with the
        /// declarations that EmitParameters writes, so the same sequence of loops and flag checks
        /// is repeated here in the same order. Pass emitLinkedTemplateParameters as true only for
        /// the multipart output, whose master template declares the two container parameters.
        /// </summary>
        public string EmitArmParameterFileContents(Context context, bool emitLinkedTemplateParameters)
        {
            StringBuilder jsonOutput = new StringBuilder();

            string dataFactoryName = _dataFactoryNode.GetTag("AzureDataFactoryName");
            // Factory name precedence is the AzureDataFactoryName tag, then "ADF-" plus the unique
            // string when the context flag is set, then the Biml node name. For example, with no
            // tag, the flag set and a unique string of abc123, the value is "ADF-abc123".
            if (string.IsNullOrEmpty(dataFactoryName))
            {
                if (context.EnableBimlFlex)
                {
                    dataFactoryName = "ADF-" + _uniqueString + "";
                }
                else
                {
                    dataFactoryName = _dataFactoryNode.Name;
                }
            }

            string keyVaultName = _dataFactoryNode.GetTag("AzureKeyVault");

            jsonOutput.Append("{");
            jsonOutput.Append("\"$schema\": \"https://schema.management.azure.com/schemas/2015-01-01/deploymentParameters.json#\",");
            jsonOutput.Append("\"contentVersion\": \"1.0.0.0\",");

            jsonOutput.Append("\"parameters\": {");
            jsonOutput.Append("\"factoryName\": {");
            jsonOutput.Append("\"value\": \"" + dataFactoryName + "\"");
            jsonOutput.Append("}");

            // An empty array by default means no resource's exclusion condition matches, so every
            // resource deploys.
            jsonOutput.Append(",\"excludeFromDeployment\": {");
            jsonOutput.Append("\"value\": []");
            jsonOutput.Append("}");

            // specific parameters
            foreach (ArmTemplateParameter parameter in _parameters)
            {
                jsonOutput.Append(",\"" + parameter.FullName + "\": {");
                // Only the default value is JSON-escaped; the parameter name is written as given.
                jsonOutput.Append("\"value\": \"" + parameter.DefaultValue.JsonEscape() + "\"");
                jsonOutput.Append("}");
            }

            // Each Azure Key Vault linked service gets an object parameter named RawName plus
            // "_settings", holding its name and the URL taken from the RawUrlValue object tag. The
            // URL is an empty string when the tag is missing, and null is written if the tag value
            // is not a string.
            foreach (LinkedService linkedService in _linkedServices.Where(ls => ls.Properties.Type == "AzureKeyVault"))
            {
                string url = string.Empty;

                if (linkedService.ObjectTag.TryGetValue("RawUrlValue", out object urlValue))
                {
                    url = urlValue as string;
                }

                jsonOutput.Append(",\"" + linkedService.RawName + "_settings\": {");
                jsonOutput.Append("\"value\": {");
                jsonOutput.Append("\"name\": \"" + linkedService.RawName + "\",");
                jsonOutput.Append("\"url\": \"" + url + "\"");
                jsonOutput.Append("}");
                jsonOutput.Append("}");
            }

            // BimlFlex Azure Function bridge parameters
            if (context.DataFactoryManager.EmitBimlFlexAzureFunctionBridge)
            {
                string appName = _dataFactoryNode.GetTag("AzureFunctionBridgeName");
                string key = _dataFactoryNode.GetTag("AzureFunctionBridgeKey");

                // The bridge emitter appends its own comma-prefixed entries straight into the same
                // builder.
                BimlFlexAzureFunctionBridgeEmitter.EmitArmParameters(jsonOutput, appName, key, _uniqueString);
            }

            if (context.DataFactoryManager.EmitBimlFlexAutogeneratedKeyVault)
            {
                BimlFlexAutogeneratedKeyVaultEmitter.EmitArmParameters(jsonOutput, keyVaultName, _uniqueString);
            }

            if (emitLinkedTemplateParameters)
            {
                string accountName = _dataFactoryNode.GetTag("AzureDeploymentAccountName");
                string container = _dataFactoryNode.GetTag("AzureDeploymentContainer");
                string sas = _dataFactoryNode.GetTag("AzureDeploymentSasToken");

                string uri = string.Empty;

                if (!string.IsNullOrWhiteSpace(accountName) && !string.IsNullOrWhiteSpace(container))
                {
                    uri = "https://" + accountName + ".blob.core.windows.net/" + container;
                }

                jsonOutput.Append(",\"linkedTemplateContainerUri\": {");
                jsonOutput.Append("\"value\": \"" + uri + "\"");
                jsonOutput.Append("}");

                jsonOutput.Append(",\"linkedTemplateContainerSasToken\": {");
                jsonOutput.Append("\"value\": \"" + sas + "\"");
                jsonOutput.Append("}");
            }

            // The first brace closes "parameters" and the second closes the root object.
            jsonOutput.Append("}");

            jsonOutput.Append("}");

            return jsonOutput.ToString();
        }

        /// <summary>
        /// Adds the factory resourceId to the dependency list of each runtime, linked service,
        /// dataset, dataflow, pipeline and trigger. Generic resources are left out, which keeps the
        /// factory resource itself from depending on itself. The Contains check lets both emit
        /// paths call this without adding the entry twice.
        /// </summary>
        private void PatchDataFactoryDependencyIntoResources()
        {
            // Add factory ID to all item dependencies - this is the top level item and must always be created first
            foreach (RootArmTemplateResourceBase rootArmTemplateResourceBase in (_integrationRuntimes.OfType<RootArmTemplateResourceBase>().Union(_linkedServices).Union(_datasets).Union(_dataflows).Union(_pipelines).Union(_triggers)))
            {
                if (!rootArmTemplateResourceBase.ArmTemplateDependencies.Contains("[resourceId('Microsoft.DataFactory/factories', parameters('factoryName'))]"))
                {
                    rootArmTemplateResourceBase.ArmTemplateDependencies.Add("[resourceId('Microsoft.DataFactory/factories', parameters('factoryName'))]");
                }
            }
        }

        /// <summary>
        /// Produces one template holding every resource, including a fresh factory resource.
        /// Returns null unless exactly one file comes back.
        /// </summary>
        public string EmitSingleArmTemplateFileContents(Context context)
        {
            PatchDataFactoryDependencyIntoResources();

            // Enumerable.Union removes duplicate references. The factory resource is created new
            // on each call, so it is never merged with an existing one.
            IEnumerable<RootArmTemplateResourceBase> resources = _integrationRuntimes.OfType<RootArmTemplateResourceBase>().Union(_linkedServices).Union(_datasets).Union(_dataflows).Union(_pipelines).Union(_triggers).Union(_genericArmResources).Union(new GenericArmResource[] { EmitDataFactoryResource(context) });
            Queue<RootArmTemplateResourceBase> resourceQueue = new Queue<RootArmTemplateResourceBase>(resources);
            // A file index of -1 switches on single-file mode. In that mode the size limit is
            // ignored, so the whole queue goes into one file, and each resource gets its own
            // dependsOn list.
            List<ArmTemplateFile> files = EmitArmTemplateFileContents(context, resourceQueue, null, -1);

            if (files != null && files.Count == 1)
            {
                return files[0].Content;
            }

            return null;
        }

        /// <summary>
        /// Produces linked templates grouped by dependency level, followed by
        /// ArmTemplate_master.json, which deploys them. Files get consecutive indexes across all
        /// groups, and each file depends on every file of the group before it. Because of this, a
        /// group deploys only after the whole previous group. Resources inside a file carry no
        /// dependsOn, so ordering comes only from these file-level dependencies.
        /// </summary>
        public List<ArmTemplateFile> EmitMultipartArmTemplateFileContents(Context context)
        {
            PatchDataFactoryDependencyIntoResources();

            List<ArmTemplateFile> computedArmTemplateFiles = new List<ArmTemplateFile>();
            // If the grouping stops early, the last group is empty. An empty queue produces no
            // files, and any unplaced resources are left out of the output.
            List<Queue<RootArmTemplateResourceBase>> resourceGroupings = ComputeDependencies(context);
            int fileIndex = 0;
            List<ArmTemplateFile> previousArmTemplateFiles = null;

            foreach (Queue<RootArmTemplateResourceBase> resourceQueue in resourceGroupings)
            {
                List<ArmTemplateFile> armTemplateFiles = EmitArmTemplateFileContents(context, resourceQueue, previousArmTemplateFiles, fileIndex);
                // Advancing by the number of files emitted keeps labels unique and in list order.
                // EmitLinkedTemplateResources relies on a file's position matching its label
                // number.
                fileIndex += armTemplateFiles.Count;
                computedArmTemplateFiles.AddRange(armTemplateFiles);
                previousArmTemplateFiles = armTemplateFiles;
            }

            StringBuilder builder = new StringBuilder();
            builder.Append("{");
            builder.Append("\"$schema\": \"http://schema.management.azure.com/schemas/2015-01-01/deploymentTemplate.json#\",");
            builder.Append("\"contentVersion\": \"1.0.0.0\",");

            EmitParameters(context, builder, true);

            EmitVariables(context, builder);

            EmitLinkedTemplateResources(context, builder, computedArmTemplateFiles);
            builder.Append("}");
            // The master file is appended last and is not included in the list its own resources
            // were built from.
            computedArmTemplateFiles.Add(new ArmTemplateFile() { Label = "ArmTemplate_master", Filename = "ArmTemplate_master.json", Content = builder.ToString() });

            return computedArmTemplateFiles;
        }

        /// <summary>
        /// Drains the queue into one or more files. Each file repeats the full parameters and
        /// variables header and holds as many resources as fit under the size limit. In single-file
        /// mode it always produces exactly one file, but only if the queue was non-empty on entry.
        /// </summary>
        public List<ArmTemplateFile> EmitArmTemplateFileContents(Context context, Queue<RootArmTemplateResourceBase> resources, List<ArmTemplateFile> previousArmTemplateFiles, int fileIndex)
        {
            bool emitSingleFile = fileIndex < 0;
            List<ArmTemplateFile> armTemplateFiles = new List<ArmTemplateFile>();

            // EmitResources dequeues as it writes, so each pass consumes at least one resource and
            // the loop always ends.
            while (resources.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("{");
                builder.Append("\"$schema\": \"http://schema.management.azure.com/schemas/2015-01-01/deploymentTemplate.json#\",");
                builder.Append("\"contentVersion\": \"1.0.0.0\",");

                // Linked files never declare the two container parameters; only the master
                // template needs them.
                EmitParameters(context, builder, false);

                EmitVariables(context, builder);

                // Facilitate chunked output for large frameworks
                EmitResources(context, builder, resources, emitSingleFile, fileIndex);
                builder.Append("}");

                // In single-file mode the label and file name use the index -1.
                ArmTemplateFile armTemplateFile = new ArmTemplateFile() { Label = $"ArmTemplate_{fileIndex}", Filename = $"ArmTemplate_{fileIndex}.json", Content = builder.ToString() };
                // All files split from the same group share the same dependency list from the
                // previous group, and they do not depend on each other.
                if (previousArmTemplateFiles != null)
                {
                    armTemplateFile.DependsOn.AddRange(previousArmTemplateFiles);
                }
                armTemplateFiles.Add(armTemplateFile);
                fileIndex++;
            }

            return armTemplateFiles;
        }

        /// <summary>
        /// Declares every template parameter and ends with "}," because "variables" follows.
        /// Registered parameters are declared as secureString, so their values are not shown in
        /// deployment history.
        /// </summary>
        private void EmitParameters(Context context, StringBuilder builder, bool emitLinkedTemplateParameters)
        {
            builder.Append("\"parameters\": {");

            builder.Append("\"factoryName\": {");
            builder.Append("\"type\": \"string\",");
            builder.Append("\"metadata\": \"Data Factory name\"");
            builder.Append("}");

            builder.Append(",\"excludeFromDeployment\": {");
            builder.Append("\"type\": \"array\",");
            builder.Append("\"metadata\": \"Specifies the list of resources in the ARM template that should not be deployed. The format should be {resource-type}/{resource-name}, e.g. 'Microsoft.DataFactory/factories/MyDataFactory'\"");
            builder.Append("}");

            // specific parameters
            foreach (ArmTemplateParameter parameter in _parameters)
            {
                builder.Append(",\"" + parameter.FullName + "\": {");
                builder.Append("\"type\": \"secureString\",");
                builder.Append("\"metadata\": \"" + parameter.Description + "\"");
                builder.Append("}");
            }

            // Must match the RawName plus "_settings" names that the parameter file and the master
            // mappings use.
            foreach (LinkedService linkedService in _linkedServices.Where(ls => ls.Properties.Type == "AzureKeyVault"))
            {
                builder.Append(",\"" + linkedService.RawName + "_settings\": {");
                builder.Append("\"type\": \"object\",");
                builder.Append("\"metadata\": \"Deployment settings for '" + linkedService.RawName + "' Azure KeyVault linked service\"");
                builder.Append("}");
            }

            // BimlFlex Azure Function bridge parameters
            if (context.DataFactoryManager.EmitBimlFlexAzureFunctionBridge)
            {
                BimlFlexAzureFunctionBridgeEmitter.EmitArmTemplateParameters(builder);
            }

            if (context.DataFactoryManager.EmitBimlFlexAutogeneratedKeyVault)
            {
                BimlFlexAutogeneratedKeyVaultEmitter.EmitArmTemplateParameters(builder);
            }

            if (emitLinkedTemplateParameters)  
            {
                builder.Append(",\"linkedTemplateContainerUri\": {");
                builder.Append("\"type\": \"string\",");
                builder.Append("\"metadata\": \"URI to storage account containing linked ARM templates\"");
                builder.Append("}");

                builder.Append(",\"linkedTemplateContainerSasToken\": {");
                builder.Append("\"type\": \"string\",");
                builder.Append("\"metadata\": \"Sas token to storage account containing linked ARM templates\"");
                builder.Append("}");
            }

            builder.Append("},");
        }

        private void EmitVariables(Context context, StringBuilder builder)
        {
            builder.Append("\"variables\": {");
            // factoryId is always the first variable, so the emitters append their variables with
            // a leading comma.
            builder.Append("\"factoryId\": \"[concat('Microsoft.DataFactory/factories/', parameters('factoryName'))]\"");

            // BimlFlex Azure Function bridge parameters
            if (context.DataFactoryManager.EmitBimlFlexAzureFunctionBridge)
            {
                BimlFlexAzureFunctionBridgeEmitter.EmitArmTemplateVariables(builder);
            }

            if (context.DataFactoryManager.EmitBimlFlexAutogeneratedKeyVault)
            {
                BimlFlexAutogeneratedKeyVaultEmitter.EmitArmTemplateVariables(builder);
            }

            builder.Append("},");
        }

        /// <summary>
        /// Writes one Microsoft.Resources/deployments resource for each linked file. The counter i
        /// must match the number in the file label for dependsOn to resolve. With files
        /// ArmTemplate_0 and ArmTemplate_1, deployment "F_ArmTemplate_1" depends on resourceId(...,
        /// "F_ArmTemplate_0"), where F is the Biml factory node name.
        /// </summary>
        private void EmitLinkedTemplateResources(Context context, StringBuilder builder, List<ArmTemplateFile> linkedArmTemplateFiles)
        {
            builder.Append("\"resources\": [");
            bool hasOutput = false;
            int i = 0;
            foreach (ArmTemplateFile linkedArmTemplateFile in linkedArmTemplateFiles)
            {
                if (hasOutput)
                {
                    builder.Append(",");
                }

                builder.Append("{");
                builder.Append($"\"name\": \"{_dataFactoryNode.Name}_ArmTemplate_{i}\",");
                builder.Append("\"type\": \"Microsoft.Resources/deployments\",");
                builder.Append("\"apiVersion\": \"2018-02-01\",");
                builder.Append("\"properties\": {");
                builder.Append("\"mode\": \"incremental\",");

                builder.Append("\"templateLink\": {");
                // The file name is concatenated between the container URI and the SAS token with
                // nothing in between. Any query separator must therefore already be part of the
                // token.
                builder.Append("\"uri\": \"[concat(parameters('linkedTemplateContainerUri'), '/" + linkedArmTemplateFile.Filename + "', parameters('linkedTemplateContainerSasToken'))]\",");
                builder.Append("\"contentVersion\": \"1.0.0.0\"");
                builder.Append("},");

                // Every parameter the master receives is passed through unchanged to each linked
                // template, using the same names declared in EmitParameters.
                builder.Append("\"parameters\": {");
                builder.Append("\"factoryName\": {");
                builder.Append("\"value\": \"[parameters('factoryName')]\"");
                builder.Append("}");

                builder.Append(",\"excludeFromDeployment\": {");
                builder.Append("\"value\": \"[parameters('excludeFromDeployment')]\"");
                builder.Append("}");

                // specific parameters
                foreach (ArmTemplateParameter parameter in _parameters)
                {
                    builder.Append(",\"" + parameter.FullName + "\": {");
                    builder.Append("\"value\": \"[parameters('" + parameter.FullName + "')]\"");
                    builder.Append("}");
                }

                foreach (LinkedService linkedService in _linkedServices.Where(ls => ls.Properties.Type == "AzureKeyVault"))
                {
                    builder.Append(",\"" + linkedService.RawName + "_settings\": {");
                    builder.Append("\"value\": \"[parameters('" + linkedService.RawName + "_settings')]\"");
                    builder.Append("}");
                }

                // BimlFlex Azure Function bridge parameters
                if (context.DataFactoryManager.EmitBimlFlexAzureFunctionBridge)
                {
                    BimlFlexAzureFunctionBridgeEmitter.EmitArmLinkedTemplateParameterMappings(builder);
                }

                if (context.DataFactoryManager.EmitBimlFlexAutogeneratedKeyVault)
                {
                    BimlFlexAutogeneratedKeyVaultEmitter.EmitArmLinkedTemplateParameterMappings(builder);
                }

                builder.Append("}");

                builder.Append("},");

                builder.Append("\"dependsOn\": [");
                // An empty DependsOn list, as for the first group, writes an empty array.
                builder.Append(string.Join(",", linkedArmTemplateFile.DependsOn.Select(d => $"\"[resourceId('Microsoft.Resources/deployments', '{_dataFactoryNode.Name}_{d.Label}')]\"")));
                builder.Append("]");

                builder.Append("}");

                i++;

                hasOutput = true;
            }

            builder.Append("]");            
        }

        /// <summary>
        /// Builds the factory itself as a generic resource with a system-assigned managed identity,
        /// placed in the deployment's resource group location. Its Name is an ARM expression, which
        /// EmitGenericArmResource relies on when it strips the brackets.
        /// </summary>
        private GenericArmResource EmitDataFactoryResource(Context context)
        {
            GenericArmResource dataFactoryResource = new GenericArmResource(null) { Name = "[parameters('factoryName')]", Type = "Microsoft.DataFactory/factories", Location = "[resourceGroup().location]" };
            dataFactoryResource.Identity = new NestedTypeProperty(dataFactoryResource.Properties) { Name = "identity" };
            dataFactoryResource.Identity.Properties.AddSimple(context, "type", "SystemAssigned", null, true, typeof(string));

            return dataFactoryResource;
        }

        /// <summary>
        /// The index argument is not read in this method.
        /// </summary>
        private void EmitResources(Context context, StringBuilder builder, Queue<RootArmTemplateResourceBase> resources, bool emitSingleFile, int index)
        {
            builder.Append("\"resources\": [");
            bool hasEmitted = false;

            EmitDataFactories(context, builder, resources, emitSingleFile, ref hasEmitted);
            builder.Append("]");
        }

        /// <summary>
        /// Takes resources from the queue until it is empty. Outside single-file mode it also stops
        /// once the size limit has been passed. The check runs after each append, so every chunk
        /// holds at least one resource.
        /// </summary>
        private void EmitDataFactories(Context context, StringBuilder builder, Queue<RootArmTemplateResourceBase> resources, bool emitSingleFile, ref bool hasEmitted)
        {
            bool isMaxSizeSurpassed = false;

            while ((emitSingleFile || !isMaxSizeSurpassed) && resources.Count > 0)
            {
                RootArmTemplateResourceBase resource = resources.Dequeue();
                EmitDataFactoryResource(context, builder, resource, emitSingleFile, ref hasEmitted);

                isMaxSizeSurpassed = (MaxArmTemplateFileSize < (2 * builder.Length));
            }
            // hasEmitted is a local of EmitResources that is not read after this, so setting it
            // here has no effect on output.
            hasEmitted = true;
        }

        /// <summary>
        /// Splits resources into dependency levels in a Kahn-style sort. Each round takes every
        /// unplaced resource whose dependency strings all match an ArmTemplateId or
        /// ArmTemplateResourceId already placed, compared case-insensitively. For example, a
        /// factory with no dependencies goes in round one, linked services depending on it go in
        /// round two, and datasets in round three. A round that finds nothing, because of a cycle
        /// or a dependency on an id no resource provides, ends the loop and leaves the rest
        /// unplaced.
        /// </summary>
        private List<Queue<RootArmTemplateResourceBase>> ComputeDependencies(Context context)
        {
            List<Queue<RootArmTemplateResourceBase>> resourceQueues = new List<Queue<RootArmTemplateResourceBase>>();
            // Uses the same resource set as the single-file path, including a new factory resource
            // instance.
            IEnumerable<RootArmTemplateResourceBase> resources = _integrationRuntimes.OfType<RootArmTemplateResourceBase>().Union(_linkedServices).Union(_datasets).Union(_dataflows).Union(_pipelines).Union(_triggers).Union(_genericArmResources).Union(new GenericArmResource[] { EmitDataFactoryResource(context) });

            HashSet<String> visitedNodeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var unvisitedTasks = resources.ToList();
            bool isAllResourcesAssignedToGroup = true;

            while (unvisitedTasks.Count > 0 && isAllResourcesAssignedToGroup)
            {
                // Resources with no dependencies, such as generic resources without entries,
                // qualify in the first round.
                List<RootArmTemplateResourceBase> currentResourceGroup = unvisitedTasks.Where(rn => rn.ArmTemplateDependencies.All(atd => visitedNodeNames.Contains(atd))).ToList();
                isAllResourcesAssignedToGroup = currentResourceGroup.Any();

                foreach (RootArmTemplateResourceBase resource in currentResourceGroup)
                {
                    // Blank ids are skipped, so a resource without ids can never satisfy another
                    // resource's dependency.
                    if (!string.IsNullOrWhiteSpace(resource.ArmTemplateId))
                    {
                        visitedNodeNames.Add(resource.ArmTemplateId);
                    }

                    if (!string.IsNullOrWhiteSpace(resource.ArmTemplateResourceId))
                    {
                        visitedNodeNames.Add(resource.ArmTemplateResourceId);
                    }

                    unvisitedTasks.Remove(resource);
                }

                // Added even when empty, which happens on the final failed round.
                resourceQueues.Add(new Queue<RootArmTemplateResourceBase>(currentResourceGroup));
            }

            // Dependencies couldn't be determined for all resources, report an error
            if (unvisitedTasks.Count > 0 && context != null && context.RunnableContext != null)
            {
                context.RunnableContext.ValidationReporter.Report(Ixvatro.Flow.FlowFramework.Severity.Error, "Dependency computation for ARM Template linkedTemplates groupings failed to assign all resources to a group. Please contact support@ixvatro.com.");
            }

            return resourceQueues;
        }

        /// <summary>
        /// Dispatches on the runtime type with the first matching as-cast. A resource of any other
        /// type is silently not written and does not change hasEmitted.
        /// </summary>
        private void EmitDataFactoryResource(Context context, StringBuilder builder, RootArmTemplateResourceBase resource, bool emitDependsOn, ref bool hasEmitted)
        {
            IntegrationRuntime integrationRuntime = resource as IntegrationRuntime;
            LinkedService linkedService = resource as LinkedService;
            Dataset dataset = resource as Dataset;
            Dataflow dataflow = resource as Dataflow;
            Pipeline pipeline = resource as Pipeline;
            Trigger trigger = resource as Trigger;
            GenericArmResource genericArmTemplate = resource as GenericArmResource;

            if (integrationRuntime != null)
            {
                EmitIntegrationRuntime(builder, integrationRuntime, emitDependsOn, ref hasEmitted);
            }
            else if (linkedService != null)
            {
                EmitLinkedService(builder, linkedService, emitDependsOn, ref hasEmitted);
            }
            else if (dataset != null)
            {
                EmitDataset(builder, dataset, emitDependsOn, ref hasEmitted);
            }
            else if (dataflow != null)
            {
                EmitDataflow(builder, dataflow, emitDependsOn, ref hasEmitted);
            }
            else if (pipeline != null)
            {
                EmitPipeline(context, builder, pipeline, emitDependsOn, ref hasEmitted);
            }
            else if (trigger != null)
            {
                EmitTrigger(builder, trigger, emitDependsOn, ref hasEmitted);
            }
            else if (genericArmTemplate != null)
            {
                EmitGenericArmResource(builder, genericArmTemplate, emitDependsOn, ref hasEmitted);
            }
        }


        private void EmitIntegrationRuntime(StringBuilder builder, IntegrationRuntime integrationRuntime, bool emitDependsOn, ref bool hasEmitted)
        {
            // The wrapper values are raw JSON text, which is why string values carry their own
            // escaped quotes. The condition skips deployment when excludeFromDeployment contains
            // "type/RawName" for this resource.
            var integrationRuntimeArmWrapper = new Dictionary<string, string>()
            {
                { "type", "\"" + IntegrationRuntime.ArmTemplateResourceType + "\"" },
                { "apiVersion", "\"2018-06-01\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), '" + IntegrationRuntime.ArmTemplateResourceType + "/" + integrationRuntime.RawName + "'))]\"" },
            };

            // dependsOn is only added in single-file mode. It is always present there because
            // PatchDataFactoryDependencyIntoResources has already added the factory dependency.
            if (emitDependsOn)
            {
                integrationRuntimeArmWrapper["dependsOn"] = EmitArmTemplateDependencies(integrationRuntime);
            }

            bool hasProperties = false;

            // A leading comma is written for every resource except the first in the array.
            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            integrationRuntime.GetJson(builder, integrationRuntimeArmWrapper, ref hasProperties);
            builder.Append("}");

            hasEmitted = true;
        }

        private void EmitLinkedService(StringBuilder builder, LinkedService linkedService, bool emitDependsOn, ref bool hasEmitted)
        {
            var linkedServiceArmWrapper = new Dictionary<string, string>()
            {
                { "type", "\"" + LinkedService.ArmTemplateResourceType + "\"" },
                { "apiVersion", "\"2018-06-01\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), '" + LinkedService.ArmTemplateResourceType + "/" + linkedService.RawName + "'))]\"" },
            };

            if (emitDependsOn)
            {
                linkedServiceArmWrapper["dependsOn"] = EmitArmTemplateDependencies(linkedService);
            }

            bool hasProperties = false;

            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            linkedService.GetJson(builder, linkedServiceArmWrapper, ref hasProperties);
            builder.Append("}");

            hasEmitted = true;
        }

        private void EmitDataset(StringBuilder builder, Dataset dataset, bool emitDependsOn, ref bool hasEmitted)
        {
            var datasetArmWrapper = new Dictionary<string, string>()
            {
                { "type", "\"" + Dataset.ArmTemplateResourceType + "\"" },
                { "apiVersion", "\"2018-06-01\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), '" + Dataset.ArmTemplateResourceType + "/" + dataset.RawName + "'))]\"" },
            };

            if (emitDependsOn)
            {
                datasetArmWrapper["dependsOn"] = EmitArmTemplateDependencies(dataset);
            }

            bool hasProperties = false;


            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            dataset.GetJson(builder, datasetArmWrapper, ref hasProperties);
            builder.Append("}");

            // This replace runs over the whole builder, not just this dataset. It turns every
            // empty "schema" object written so far into an empty array.
            builder.Replace("\"schema\":{},", "\"schema\":[],");

            hasEmitted = true;
        }

        private void EmitDataflow(StringBuilder builder, Dataflow dataflow, bool emitDependsOn, ref bool hasEmitted)
        {
            var dataflowArmWrapper = new Dictionary<string, string>()
            {
                { "type", "\"" + Dataflow.ArmTemplateResourceType + "\"" },
                { "apiVersion", "\"2018-06-01\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), '" + Dataflow.ArmTemplateResourceType + "/" + dataflow.RawName + "'))]\"" },
            };

            if (emitDependsOn)
            {
                dataflowArmWrapper["dependsOn"] = EmitArmTemplateDependencies(dataflow);
            }

            bool hasProperties = false;

            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            dataflow.GetJson(builder, dataflowArmWrapper, ref hasProperties);
            builder.Append("}");

            hasEmitted = true;
        }

        private void EmitPipeline(Context context, StringBuilder builder, Pipeline pipeline, bool emitDependsOn, ref bool hasEmitted)
        {
            var pipelineArmWrapper = new Dictionary<string, string>()
            {
                { "type", "\"" + Pipeline.ArmTemplateResourceType + "\"" },
                { "apiVersion", "\"2018-06-01\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), '" + Pipeline.ArmTemplateResourceType + "/" + pipeline.RawName + "'))]\"" },
            };

            // These dependencies are appended to the pipeline's own list each time it is emitted.
            // In multipart mode this happens after the dependency grouping has already been
            // computed.
            if (context.DataFactoryManager.EmitBimlFlexAzureFunctionBridge)
            {
                pipeline.ArmTemplateDependencies.Add("[resourceId('Microsoft.Web/sites', parameters('BimlFlexAzureFunctionBridgeSettings').AppName)]");
            }

            if (context.DataFactoryManager.EmitBimlFlexAutogeneratedKeyVault)
            {
                pipeline.ArmTemplateDependencies.Add("[resourceId('Microsoft.KeyVault/vaults', parameters('BimlFlexAutogeneratedKeyVaultSettings').keyVaultName)]");
            }

            if (emitDependsOn)
            {
                pipelineArmWrapper["dependsOn"] = EmitArmTemplateDependencies(pipeline);
            }

            bool hasProperties = false;

            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            pipeline.GetJson(builder, pipelineArmWrapper, ref hasProperties);
            builder.Append("}");

            hasEmitted = true;
        }

        private void EmitTrigger(StringBuilder builder, Trigger trigger, bool emitDependsOn, ref bool hasEmitted)
        {
            var triggerArmWrapper = new Dictionary<string, string>()
            {
                { "type", "\"" + Trigger.ArmTemplateResourceType + "\"" },
                { "apiVersion", "\"2018-06-01\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), '" + Trigger.ArmTemplateResourceType + "/" + trigger.RawName + "'))]\"" },
            };

            if (emitDependsOn)
            {
                triggerArmWrapper["dependsOn"] = EmitArmTemplateDependencies(trigger);
            }

            bool hasProperties = false;

            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            trigger.GetJson(builder, triggerArmWrapper, ref hasProperties);
            builder.Append("}");

            hasEmitted = true;
        }

        private void EmitGenericArmResource(StringBuilder builder, GenericArmResource genericArmResource, bool emitDependsOn, ref bool hasEmitted)
        {
            // If the Biml genericArmResource element did not have an apiVersion attribute, use the default value
            string apiVersion = null;
            // The apiVersion object tag wins when it holds a non-blank string; otherwise the
            // default is used.
            if (genericArmResource.ObjectTag.TryGetValue("apiVersion", out object apiVersionObject))
            {
                apiVersion = apiVersionObject as string;
            }

            if (string.IsNullOrWhiteSpace(apiVersion))
            {
                apiVersion = "2018-06-01";
            }

            // No "type" key is added here, unlike the typed writers. The condition strips the
            // first and last character of Name, which must be at least two characters long. For
            // the factory, "[parameters('factoryName')]" becomes
            // concat('Microsoft.DataFactory/factories/', parameters('factoryName')).
            var triggerGenericArmWrapper = new Dictionary<string, string>()
            {
                { "apiVersion", "\"" + apiVersion + "\"" },
                { "condition", "\"[not(contains(parameters('excludeFromDeployment'), concat('" + genericArmResource.Type + "/', " + genericArmResource.Name.Substring(1, genericArmResource.Name.Length - 2) + ")))]\"" },
            };

            if (emitDependsOn)
            {
                // A resource with no dependencies gets no dependsOn key at all, rather than an
                // empty or null one.
                string armTemplateDependencies = EmitArmTemplateDependencies(genericArmResource);

                if (!string.IsNullOrWhiteSpace(armTemplateDependencies))
                {
                    triggerGenericArmWrapper["dependsOn"] = armTemplateDependencies;
                }
            }

            bool hasProperties = false;

            builder.AppendFormat("{0}{{", hasEmitted ? "," : string.Empty);
            genericArmResource.GetJson(builder, triggerGenericArmWrapper, ref hasProperties);
            builder.Append("}");

            hasEmitted = true;
        }

        /// <summary>
        /// Formats the dependency strings as a JSON array, for example entries a and b become
        /// ["a","b"]. The strings are not escaped, and the method returns null when the list is
        /// empty.
        /// </summary>
        private string EmitArmTemplateDependencies(RootArmTemplateResourceBase rootArmTemplateResourceBase)
        {
            if (rootArmTemplateResourceBase.ArmTemplateDependencies.Count > 0)
            {
                return "[\"" + string.Join("\",\"", rootArmTemplateResourceBase.ArmTemplateDependencies) + "\"]";
            }

            return null;
        }
    }
}
