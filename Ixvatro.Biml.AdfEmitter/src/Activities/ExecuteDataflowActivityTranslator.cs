/*
 * Builds the property tree for an execute-dataflow activity on top of the execution-activity base.
 * Trace, error and concurrency flags go straight into typeProperties. A compute block, a dataflow
 * reference with resolved parameter values and dataset parameters, and an optional staging block
 * are nested objects built bottom-up: each child is filled before it is added to its parent. The
 * referenced dataflow's ARM template id is recorded as a dependency of the activity itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    internal static class ExecuteDataflowActivityTranslator
    {
        internal static Activity GetActivity(IR.Context context, IFrameworkItem parentItem, AstAdfExecuteDataflowActivityNode activityNode)
        {
            // Adds to the TypeProperties already present on the base activity instead of assigning
            // a new collection.
            Activity outputItem = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, activityNode);
            outputItem.TypeProperties.AddSimple(context, "traceLevel", activityNode.TraceLevel, AstAdfExecuteDataflowActivityNode.TraceLevelDefaultValue, nameOfProperty: "TraceLevel");
            outputItem.TypeProperties.AddSimple(context, "continueOnError", activityNode.ContinueOnError, AstAdfExecuteDataflowActivityNode.ContinueOnErrorDefaultValue, nameOfProperty: "ContinueOnError");
            outputItem.TypeProperties.AddSimple(context, "runConcurrently", activityNode.RunConcurrently, AstAdfExecuteDataflowActivityNode.RunConcurrentlyDefaultValue, nameOfProperty: "RunConcurrently");

            // The compute object appears only when ComputeType or CoreCount differs from its
            // default. Once it does, both values are passed as required, so changing only
            // CoreCount still writes computeType alongside it.
            if (activityNode.ComputeType != AstAdfExecuteDataflowActivityNode.ComputeTypeDefaultValue || activityNode.CoreCount != AstAdfExecuteDataflowActivityNode.CoreCountDefaultValue)
            {
                NestedTypeProperty computeType = new NestedTypeProperty(outputItem.TypeProperties)
                {
                    Name = "compute"
                };
                computeType.Properties.AddSimple(context, "computeType", activityNode.ComputeType, AstAdfExecuteDataflowActivityNode.ComputeTypeDefaultValue, true, nameOfProperty: "ComputeType");
                computeType.Properties.AddSimple(context, "coreCount", activityNode.CoreCount, AstAdfExecuteDataflowActivityNode.CoreCountDefaultValue, true, nameOfProperty: "CoreCount");
                outputItem.TypeProperties.Properties.Add(computeType);
            }

            NestedTypeProperty dataflow = new NestedTypeProperty(outputItem.TypeProperties)
            {
                Name = "dataflow"
            };
            dataflow.Properties.AddSimple(context, "referenceName", activityNode.Dataflow.Name, AstNamedNode.NameDefaultValue, true, nameOfProperty: "Name");
            dataflow.Properties.AddSimple(context, "type", "DataFlowReference", required: true);
            // This dependency is added to the activity being built, whereas the linked service and
            // dataset dependencies in the other translators go on parentItem.
            outputItem.AddArmTemplateDependency(activityNode.Dataflow.ArmTemplateId);

            // Parameter values are resolved only for mapping dataflows that declare parameters.
            // For any other dataflow, the activity's own parameter references are not emitted.
            if (activityNode.Dataflow is AstAdfMappingDataflowNode dataflowNode && dataflowNode.Parameters != null && dataflowNode.Parameters.Count > 0)
            {
                Dictionary<string, AstAdfDataflowParameterReferenceNode> matchedParameters = new Dictionary<string, AstAdfDataflowParameterReferenceNode>();
                foreach(AstAdfDataflowParameterReferenceNode parameter in activityNode.Parameters)
                {
                    AstAdfDataflowParameterNode foundParameter = dataflowNode.Parameters.FirstOrDefault(x => x.Name == parameter.Parameter.Name);
                    if (foundParameter != null)
                    {
                        // Entries are keyed by the dataflow's parameter name. References naming an
                        // undeclared parameter are dropped, and if two references name the same
                        // parameter, the later one wins.
                        matchedParameters[foundParameter.Name] = parameter;
                    }
                }

                NestedTypeProperty parameters = new NestedTypeProperty(dataflow)
                {
                    Name = "parameters"
                };

                // Output follows the dataflow's declared parameter order, and every declared
                // parameter is written. Each takes the activity's value when matched and the
                // declared DefaultValue otherwise.
                foreach(AstAdfDataflowParameterNode parameter in dataflowNode.Parameters)
                {
                    string valueOfParameter = parameter.DefaultValue;

                    if (matchedParameters.ContainsKey(parameter.Name))
                    {
                        valueOfParameter = matchedParameters[parameter.Name].Value;
                        parameters.Properties.AddSimple(context, parameter.Name, valueOfParameter, AstAdfDataflowParameterNode.DefaultValueDefaultValue, required: true);

                        // A string-literal parameter is rewritten after it has been added. This
                        // happens only when AddSimple produced a nested property for it, which
                        // must then contain a child named value.
                        if (matchedParameters[parameter.Name].EmitAsStringLiteral.ToBoolean())
                        {
                            NestedTypeProperty preparedParameter = parameters.Properties.FirstOrDefault(x => x.Name == parameter.Name) as NestedTypeProperty;
                            if(preparedParameter != null)
                            {
                                TypeProperty typeProperty = preparedParameter.Properties.First(y => y.Name == "value") as TypeProperty;
                                // Trims the value, drops its first character and wraps the rest in
                                // an interpolation string. For example, @pipeline().RunId becomes
                                // '@{pipeline().RunId}'. The value must be non-empty after
                                // trimming for Substring(1) to succeed.
                                typeProperty.Value = "'@{" + typeProperty.Value.Trim().Substring(1) + "}'";
                            }
                        }
                    }
                    else
                    {
                        parameters.Properties.AddSimple(context, parameter.Name, valueOfParameter, AstAdfDataflowParameterNode.DefaultValueDefaultValue, required: true);
                    }
                }

                dataflow.Properties.Add(parameters);
            }

            if (activityNode.DatasetParameters != null && activityNode.DatasetParameters.Count > 0)
            {
                NestedTypeProperty datasetParameters = new NestedTypeProperty(dataflow)
                {
                    Name = "datasetParameters"
                };

                foreach (AstAdfDataflowDatasetParameterReferenceNode datasetParameterReference in activityNode.DatasetParameters)
                {
                    // Each dataset parameter reference becomes an object named after its dataflow
                    // dataset. With no inner parameters, it is still emitted, just empty.
                    NestedTypeProperty datasetReference = new NestedTypeProperty(datasetParameters)
                    {
                        Name = datasetParameterReference.DataflowDataset.Name
                    };

                    if(datasetParameterReference.Parameters != null && datasetParameterReference.Parameters.Count > 0)
                    {
                        foreach(AstAdfDataflowDatasetParameterNode innerParameter in datasetParameterReference.Parameters)
                        {
                            datasetReference.Properties.AddSimple(context, innerParameter.Name, innerParameter.Value, required: true, nameOfProperty: "Value");
                        }
                    }

                    datasetParameters.Properties.Add(datasetReference);
                }

                dataflow.Properties.Add(datasetParameters);
            }
            
            outputItem.TypeProperties.Properties.Add(dataflow);

            // The staging block nests a required linked service reference. folderPath is passed
            // with its default and, unlike the reference fields, is not marked required.
            if (activityNode.Staging != null)
            {
                NestedTypeProperty staging = new NestedTypeProperty(outputItem.TypeProperties)
                {
                    Name = "staging"
                };

                NestedTypeProperty linkedService = new NestedTypeProperty(staging)
                {
                    Name = "linkedService"
                };

                linkedService.Properties.AddSimple(context, "referenceName", activityNode.Staging.LinkedService.Name, required: true);
                linkedService.Properties.AddSimple(context, "type", "LinkedServiceReference", required: true);
                staging.Properties.Add(linkedService);
                staging.Properties.AddSimple(context, "folderPath", activityNode.Staging.FolderPath, AstAdfDataflowStagingInfoNode.FolderPathDefaultValue, nameOfProperty: "FolderPath");
                outputItem.TypeProperties.Properties.Add(staging);
            }

            return outputItem;
        }
    }
}
