/*
 * Builds the deployment model for a cluster that the data-integration service creates on demand,
 * starting from the common linked service that LinkedServiceBaseTranslator returns and adding type
 * properties to it. The steps run in a fixed sequence: scalar cluster settings, the storage
 * reference, optional extra references, credentials, an optional service principal, an optional
 * HCatalog reference, up to eight per-service configuration objects, node sizes, and script
 * actions. Each linked service that is referenced is also passed to AddArmTemplateDependency on
 * the same object. A log event is opened at the start and closed in a finally block, so it closes
 * whether the method returns or throws.
 */
using System;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.Extensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Emits the type properties for a cluster that the data-integration service creates on demand,
    /// including optional overrides and setup scripts.
    /// </summary>
    internal class HDInsightOnDemandLinkedServiceTranslator
    {
        /// <summary>
        /// Returns the same LinkedService instance that the base translator created, after adding
        /// properties to it. Nothing is copied, so every AddSimple, Add and
        /// AddArmTemplateDependency call below changes the object the caller receives. Any
        /// exception goes to the caller after the finally block closes the log.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfHdInsightOnDemandLinkedServiceNode linkedServiceNode)
        {
            // Declared outside the try so that the finally block can reach it.
            LogEvent log = null;
            try
            {
                // The log event is assigned inside the try, so a throw here leaves it null when
                // the finally block runs.
                log = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", nameof(AstAdfHdInsightOnDemandLinkedServiceNode), linkedServiceNode.ScopedName);
                // The base translator fills in the fields that all linked services share.
                // Everything after this line is added to this object's Properties.TypeProperties,
                // or to nested objects that are then added there.
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // Every scalar call follows one pattern: the emitted key, the node's value, the
                // node type's matching DefaultValue constant, a boolean flag, and the node's
                // runtime type together with the property name. Using nameof for the property name
                // keeps that string in step if the AST property is renamed.
                linkedService.Properties.TypeProperties.AddSimple(context, "clusterSize", linkedServiceNode.ClusterSize, AstAdfHdInsightOnDemandLinkedServiceNode.ClusterSizeDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ClusterSize));

                // This property is named "linkedServiceName" here, while the existing-cluster
                // translator uses "LinkedServiceName".
                var linkedServiceEndpointProperty = new NestedTypeProperty(linkedService.Properties)
                {
                    Name = "linkedServiceName"
                };

                // LinkedService is dereferenced with no null check, so an on-demand cluster must
                // reference a storage linked service.
                linkedServiceEndpointProperty.Properties.AddSimple(context, "referenceName", linkedServiceNode.LinkedService.Name, null, true, typeof(string));
                // A reference object holds exactly two keys: referenceName, taken from the target
                // node's Name, and the literal type "LinkedServiceReference". The
                // additional-service and HCatalog references below are built in the same two-key
                // shape.
                linkedServiceEndpointProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));

                // As in the existing-cluster translator, the referenced storage linked service is
                // recorded as an ARM template dependency.
                linkedService.Properties.TypeProperties.Properties.Add(linkedServiceEndpointProperty);

                // ArmTemplateId is read from the same node whose Name filled referenceName, so the
                // emitted reference and the recorded dependency always point at one linked
                // service. If LinkedService were null, the referenceName line would already have
                // thrown before this point.
                linkedService.AddArmTemplateDependency(linkedServiceNode.LinkedService.ArmTemplateId);

                // clusterResourceGroup and timeToLive both pass true as the flag, as clusterSize
                // did above.
                linkedService.Properties.TypeProperties.AddSimple(context, "clusterResourceGroup", linkedServiceNode.ClusterResourceGroup, AstAdfHdInsightOnDemandLinkedServiceNode.ClusterResourceGroupDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ClusterResourceGroup));
                linkedService.Properties.TypeProperties.AddSimple(context, "timeToLive", linkedServiceNode.TimeToLive, AstAdfHdInsightOnDemandLinkedServiceNode.TimeToLiveDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.TimeToLive));
                // clusterType passes false as the flag, unlike the settings on either side of it.
                linkedService.Properties.TypeProperties.AddSimple(context, "clusterType", linkedServiceNode.ClusterType, AstAdfHdInsightOnDemandLinkedServiceNode.ClusterTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ClusterType));
                // version and hostSubscriptionId return to passing true.
                linkedService.Properties.TypeProperties.AddSimple(context, "version", linkedServiceNode.Version, AstAdfHdInsightOnDemandLinkedServiceNode.VersionDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.Version));
                linkedService.Properties.TypeProperties.AddSimple(context, "hostSubscriptionId", linkedServiceNode.HostSubscriptionId, AstAdfHdInsightOnDemandLinkedServiceNode.HostSubscriptionIdDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.HostSubscriptionId));
                // clusterNamePrefix passes false, as clusterType does.
                linkedService.Properties.TypeProperties.AddSimple(context, "clusterNamePrefix", linkedServiceNode.ClusterNamePrefix, AstAdfHdInsightOnDemandLinkedServiceNode.ClusterNamePrefixDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ClusterNamePrefix));

                // sparkVersion passes false, and its key matches the node property name apart from
                // the case of the first letter.
                linkedService.Properties.TypeProperties.AddSimple(context, "sparkVersion", linkedServiceNode.SparkVersion, AstAdfHdInsightOnDemandLinkedServiceNode.SparkVersionDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.SparkVersion));

                // tenant passes true as the flag.
                linkedService.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfHdInsightOnDemandLinkedServiceNode.TenantDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.Tenant));
                // The emitted key is subnetName, while the node property is Subnet, so the nameof
                // argument gives "Subnet" rather than the key.
                linkedService.Properties.TypeProperties.AddSimple(context, "subnetName", linkedServiceNode.Subnet, AstAdfHdInsightOnDemandLinkedServiceNode.SubnetDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.Subnet));

                // virtualNetworkId passes false as the flag and sits between the scalar group and
                // the reference list that follows.
                linkedService.Properties.TypeProperties.AddSimple(context, "virtualNetworkId", linkedServiceNode.VirtualNetworkId, AstAdfHdInsightOnDemandLinkedServiceNode.VirtualNetworkIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.VirtualNetworkId));

                // additionalLinkedServices
                if (linkedServiceNode.AdditionalLinkedServices != null && linkedServiceNode.AdditionalLinkedServices.Count > 0)
                {
                    // Each entry is written as a linked service reference and, like the storage
                    // reference above, recorded as an ARM template dependency.
                    var additionalLinkedServicesProperty = new TypePropertyList(linkedService)
                    {
                        Name = "additionalLinkedServices"
                    };

                    // Each entry's LinkedService is dereferenced with no null check, so an entry
                    // without a target throws a NullReferenceException here. An empty list skips
                    // the whole block, so no additionalLinkedServices key is written.
                    foreach (AstAdfLinkedServiceReferenceNode additionalLinkedService in linkedServiceNode.AdditionalLinkedServices)
                    {
                        // An array element has no Name; its parent is the list, not
                        // TypeProperties.
                        var additionalLinkedServiceProperty = new NestedTypeProperty(additionalLinkedServicesProperty);
                        // Uses the same two-key reference shape as the storage reference.
                        additionalLinkedServiceProperty.Properties.AddSimple(context, "referenceName", additionalLinkedService.LinkedService.Name, null, true, typeof(string));
                        additionalLinkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                        additionalLinkedServicesProperty.Properties.Add(additionalLinkedServiceProperty);

                        // The dependency call runs once per entry. An entry that names the same
                        // linked service as the storage reference, or the same one as another
                        // entry, calls AddArmTemplateDependency again with that id.
                        linkedService.AddArmTemplateDependency(additionalLinkedService.LinkedService.ArmTemplateId);
                    }

                    // The list is attached only after the loop finishes. If any entry throws, the
                    // exception leaves the method and nothing from this block is added.
                    linkedService.Properties.TypeProperties.Properties.Add(additionalLinkedServicesProperty);
                }

                // osType and clusterUserName both pass false as the flag.
                linkedService.Properties.TypeProperties.AddSimple(context, "osType", linkedServiceNode.OsType, AstAdfHdInsightOnDemandLinkedServiceNode.OsTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.OsType));
                linkedService.Properties.TypeProperties.AddSimple(context, "clusterUserName", linkedServiceNode.ClusterUserName, AstAdfHdInsightOnDemandLinkedServiceNode.ClusterUserNameDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ClusterUserName));
                // Passwords go through AddSecureString rather than AddSimple, with no default
                // constant, node type or property name. The false argument matches the flag that
                // clusterUserName passes.
                linkedService.Properties.TypeProperties.AddSecureString(context, "clusterPassword", linkedServiceNode.ClusterPassword, false);

                // The SSH user name and password mirror the cluster credential pair directly
                // above, and also pass false.
                linkedService.Properties.TypeProperties.AddSimple(context, "clusterSshUserName", linkedServiceNode.ClusterSshUserName, AstAdfHdInsightOnDemandLinkedServiceNode.ClusterSshUserNameDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ClusterSshUserName));
                // The SSH password is also written through the secure-string helper.
                linkedService.Properties.TypeProperties.AddSecureString(context, "clusterSshPassword", linkedServiceNode.ClusterSshPassword, false);


                // The principal id and key are emitted together, and only when the id is
                // non-empty; a key supplied without an id is dropped.
                if (!(String.IsNullOrEmpty(linkedServiceNode.ServicePrincipalId)))
                {
                    // This call runs only when the id is non-empty, and it passes true as the
                    // flag.
                    linkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfHdInsightOnDemandLinkedServiceNode.ServicePrincipalIdDefaultValue, true, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ServicePrincipalId));
                    // The key passes true, unlike the two cluster passwords above. If an id is set
                    // with no key, this call still runs and receives the null or empty key; what
                    // is then written depends on AddSecureString.
                    linkedService.Properties.TypeProperties.AddSecureString(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey, true);
                }

                // The HCatalog reference is optional; when present, it is also recorded as a
                // deployment dependency, so that linked service must deploy first.
                if (linkedServiceNode.HCatalogLinkedService != null)
                {
                    // The emitted key is hcatalogLinkedServiceName, all lower-case apart from the
                    // final word, while the node property is HCatalogLinkedService.
                    var hCatalogLinkedServiceProperty = new NestedTypeProperty(linkedService.Properties)
                    {
                        Name = "hcatalogLinkedServiceName"
                    };

                    // This reference uses the same two-key shape as the storage reference, with
                    // the name taken from the HCatalog node.
                    hCatalogLinkedServiceProperty.Properties.AddSimple(context, "referenceName", linkedServiceNode.HCatalogLinkedService.Name, null, true, typeof(string));
                    hCatalogLinkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));

                    linkedService.Properties.TypeProperties.Properties.Add(hCatalogLinkedServiceProperty);

                    // Unlike the storage reference, this dependency is recorded only inside the
                    // null check, so a cluster without HCatalog adds no dependency here.
                    linkedService.AddArmTemplateDependency(linkedServiceNode.HCatalogLinkedService.ArmTemplateId);
                }

                // coreConfigurations
                if (linkedServiceNode.CoreConfigurations != null && linkedServiceNode.CoreConfigurations.Count > 0)
                {
                    // These configuration objects take the linked service itself as their parent,
                    // while the HCatalog reference above uses linkedService.Properties.
                    var coreConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "coreConfiguration"
                    };

                    // Entries are written in list order, and two entries with the same Name
                    // produce two keys with that name in one object.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.CoreConfigurations)
                    {
                        // Each entry becomes one key named x.Name with value x.Value. For example,
                        // entries (a, 1) then (b, 2) give an object with key a and then key b. The
                        // default constant and the nameof argument come from the advanced-property
                        // node type, not the linked service. A null entry throws at x.Name before
                        // x?.GetType is evaluated.
                        coreConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    // The object is attached only when at least one entry exists, so a null list
                    // and an empty list both leave out the key.
                    linkedService.Properties.TypeProperties.Properties.Add(coreConfigurationProperty);
                }

                // hBaseConfigurations
                if (linkedServiceNode.HBaseConfigurations != null && linkedServiceNode.HBaseConfigurations.Count > 0)
                {
                    // The source list is the plural HBaseConfigurations, while the emitted key is
                    // the singular hBaseConfiguration. All eight configuration blocks use this
                    // plural-to-singular naming.
                    var hBaseConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "hBaseConfiguration"
                    };

                    // Entries are handled exactly as in the core block: every key and value comes
                    // from the entry, and every value uses the advanced-property default.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.HBaseConfigurations)
                    {
                        hBaseConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(hBaseConfigurationProperty);
                }

                // hdfsConfigurations
                if (linkedServiceNode.HdfsConfigurations != null && linkedServiceNode.HdfsConfigurations.Count > 0)
                {
                    // HDFS settings go under hdfsConfiguration, with the linked service itself as
                    // parent, as in the other configuration blocks.
                    var hdfsConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "hdfsConfiguration"
                    };

                    // A duplicate Name in HdfsConfigurations gives two keys with that name in the
                    // one object, as it does in the core block.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.HdfsConfigurations)
                    {
                        hdfsConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(hdfsConfigurationProperty);
                }

                // hiveConfigurations
                if (linkedServiceNode.HiveConfigurations != null && linkedServiceNode.HiveConfigurations.Count > 0)
                {
                    // Hive settings go under hiveConfiguration and are skipped when the list is
                    // null or empty.
                    var hiveConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "hiveConfiguration"
                    };

                    // Every value passes true as the flag, as in every configuration block.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.HiveConfigurations)
                    {
                        hiveConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(hiveConfigurationProperty);
                }

                // mapReduceConfigurations
                if (linkedServiceNode.MapReduceConfigurations != null && linkedServiceNode.MapReduceConfigurations.Count > 0)
                {
                    // MapReduce settings go under mapReduceConfiguration.
                    var mapReduceConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "mapReduceConfiguration"
                    };

                    // Entries keep list order, so the last of several entries sharing a Name is
                    // the last key written.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.MapReduceConfigurations)
                    {
                        mapReduceConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(mapReduceConfigurationProperty);
                }

                // oozieConfigurations
                if (linkedServiceNode.OozieConfigurations != null && linkedServiceNode.OozieConfigurations.Count > 0)
                {
                    // Oozie settings go under oozieConfiguration.
                    var oozieConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "oozieConfiguration"
                    };

                    // A null entry throws here, as in the other configuration loops.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.OozieConfigurations)
                    {
                        oozieConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(oozieConfigurationProperty);
                }

                // stormConfigurations
                if (linkedServiceNode.StormConfigurations != null && linkedServiceNode.StormConfigurations.Count > 0)
                {
                    // Storm settings go under stormConfiguration.
                    var stormConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "stormConfiguration"
                    };

                    // The loop body is the same as in the core block; changing one configuration
                    // block means changing all eight to keep their output consistent.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.StormConfigurations)
                    {
                        stormConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(stormConfigurationProperty);
                }

                // yarnConfigurations
                if (linkedServiceNode.YarnConfigurations != null && linkedServiceNode.YarnConfigurations.Count > 0)
                {
                    // YARN settings go under yarnConfiguration, the last of the configuration
                    // objects.
                    var yarnConfigurationProperty = new NestedTypeProperty(linkedService)
                    {
                        Name = "yarnConfiguration"
                    };

                    // Entries are added through the same helper and defaults as in the other
                    // blocks.
                    foreach (AstAdfHDInsightAdvancedPropertyNode x in linkedServiceNode.YarnConfigurations)
                    {
                        yarnConfigurationProperty.Properties.AddSimple(context, x.Name, x.Value, AstAdfHDInsightAdvancedPropertyNode.ValueDefaultValue, true, x?.GetType(), nameof(AstAdfHDInsightAdvancedPropertyNode.Value));
                    }
                    linkedService.Properties.TypeProperties.Properties.Add(yarnConfigurationProperty);
                }

                // All three node sizes pass false as the flag and come after every configuration
                // object.
                linkedService.Properties.TypeProperties.AddSimple(context, "headNodeSize", linkedServiceNode.HeadNodeSize, AstAdfHdInsightOnDemandLinkedServiceNode.HeadNodeSizeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.HeadNodeSize));
                linkedService.Properties.TypeProperties.AddSimple(context, "dataNodeSize", linkedServiceNode.DataNodeSize, AstAdfHdInsightOnDemandLinkedServiceNode.DataNodeSizeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.DataNodeSize));
                linkedService.Properties.TypeProperties.AddSimple(context, "zookeeperNodeSize", linkedServiceNode.ZookeeperNodeSize, AstAdfHdInsightOnDemandLinkedServiceNode.ZookeeperNodeSizeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHdInsightOnDemandLinkedServiceNode.ZookeeperNodeSize));
                
                // The scriptActions array appears only when at least one script action exists; an
                // empty list leaves the property out entirely.
                if (linkedServiceNode.ScriptActions != null && linkedServiceNode.ScriptActions.Count > 0)
                {
                    // The list's parent is TypeProperties, the same object it is finally added to.
                    var scriptActionsProperty = new TypePropertyList(linkedService.Properties.TypeProperties)
                    {
                        Name = "scriptActions"
                    };

                    // scriptAction is dereferenced at its Name before scriptAction?.GetType runs,
                    // so a null element throws.
                    foreach (var scriptAction in linkedServiceNode.ScriptActions)
                    {
                        // Each script action becomes one array element; elements keep the order of
                        // ScriptActions.
                        var scriptActionProperty = new NestedTypeProperty(scriptActionsProperty);

                        // Name is declared on AstNamedNode, so both its default constant and its
                        // nameof argument come from that base type rather than
                        // AstAdfHdInsightScriptActionNode.
                        scriptActionProperty.Properties.AddSimple(context, "name", scriptAction.Name, AstNamedNode.NameDefaultValue, true, scriptAction?.GetType(), nameof(AstNamedNode.Name));
                        // uri passes true, like name and roles, and takes its default constant
                        // from the script action node type.
                        scriptActionProperty.Properties.AddSimple(context, "uri", scriptAction.Uri, AstAdfHdInsightScriptActionNode.UriDefaultValue, true, scriptAction?.GetType(), nameof(AstAdfHdInsightScriptActionNode.Uri));
                        // roles is passed through as the node holds it; this method does not
                        // convert it.
                        scriptActionProperty.Properties.AddSimple(context, "roles", scriptAction.Roles, AstAdfHdInsightScriptActionNode.RolesDefaultValue, true, scriptAction?.GetType(), nameof(AstAdfHdInsightScriptActionNode.Roles));
                        // Parameters is the only optional field of a script action; name, uri and
                        // roles are passed as required.
                        scriptActionProperty.Properties.AddSimple(context, "parameters", scriptAction.Parameters, AstAdfHdInsightScriptActionNode.ParametersDefaultValue, false, scriptAction?.GetType(), nameof(AstAdfHdInsightScriptActionNode.Parameters));

                        // The element is added to the list only after all four of its keys have
                        // been set.
                        scriptActionsProperty.Properties.Add(scriptActionProperty);
                    }

                    // The list is added to the same TypeProperties object that it names as its
                    // parent in its constructor.
                    linkedService.Properties.TypeProperties.Properties.Add(scriptActionsProperty);
                }
                
                // The return value is fixed before the finally block runs, so the caller receives
                // it only after LogEnd has been called.
                return linkedService;
            }
            finally
            {
                // Runs both after a normal return and after an exception, closing the event that
                // TryDefaultLogStart opened.
                log.LogEnd();
            }
        }
    }
}
