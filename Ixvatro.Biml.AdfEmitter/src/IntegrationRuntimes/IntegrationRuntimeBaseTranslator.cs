/*
 * Turns integration runtime nodes into IntegrationRuntime models. Translate is the entry point: it
 * switches on the node's runtime type and hands off to the matching subtype translator. Each
 * subtype translator calls back into GetIntegrationRuntime for the shared parts: names, type
 * string, raw JSON, description and annotations. Each model object is built with a reference to
 * its parent: the runtime to its properties, the properties to their type properties and
 * annotations.
 */
using System;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.ADF;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.IntegrationRuntimes
{
    internal static class IntegrationRuntimeBaseTranslator
    {
        internal static IntegrationRuntime GetIntegrationRuntime(Context context, AstAdfIntegrationRuntimeBaseNode integrationRuntimeNode)
        {
            // The runtime is created with a null parent. With ARM template output the Name is the
            // node's ArmTemplateName; otherwise it is the node Name with trailing whitespace
            // removed. RawName is the trimmed name in both cases. For example, "IR1  " becomes
            // "IR1".
            IntegrationRuntime integrationRuntime = new IntegrationRuntime(null)
            {
                Name = context.EmitArmTemplate ? integrationRuntimeNode.ArmTemplateName : integrationRuntimeNode.Name.TrimEnd(),
                RawName = integrationRuntimeNode.Name.TrimEnd()
            };

            // The type string is read from the context's VersionResource under a key built from
            // the node's CLR type name. For a self-hosted node the key is
            // "AstAdfSelfHostedIntegrationRuntimeNode_Type".
            integrationRuntime.Properties = new IntegrationRuntimeProperties(integrationRuntime)
            {
                Type = context.VersionResource.GetString($"{integrationRuntimeNode.GetType().Name}_Type"),
                RawJsonProperties = integrationRuntimeNode.RawJsonProperties,
                RawJsonTypeProperties = integrationRuntimeNode.RawJsonTypeProperties
            };

            // An empty TypeProperties is created here so that subtype translators can append to
            // it, as the linked translator does with linkedInfo.
            integrationRuntime.Properties.TypeProperties = new TypeProperties(integrationRuntime.Properties);
            integrationRuntime.Properties.Description = integrationRuntimeNode.Description;

            // Each annotation is wrapped in its own TypeProperty and added in the node's order.
            // With no annotations, the list is left as constructed.
            foreach (var annotation in integrationRuntimeNode.AdfAnnotations)
            {
                var typeProperty = new TypeProperty(integrationRuntime.Properties);
                typeProperty.Value = annotation;
                integrationRuntime.Properties.Annotations.Add(typeProperty);
            }

            return integrationRuntime;
        }

        internal static IntegrationRuntime Translate(Context context, AstAdfIntegrationRuntimeBaseNode integrationRuntimeNode)
        {
            // Type patterns never match null, so a null node falls through to the default branch.
            // There it gets an ArgumentException, while any other unmatched subtype gets a
            // NotSupportedException naming its type.
            switch (integrationRuntimeNode)
            {
                case AstAdfSelfHostedIntegrationRuntimeNode shNode:
                    return SelfHostedIntegrationRuntimeTranslator.GetIntegrationRuntime(context, shNode);

                case AstAdfLinkedSelfHostedIntegrationRuntimeNode linkedShNode:
                    return LinkedSelfHostedIntegrationRuntimeTranslator.GetIntegrationRuntime(context, linkedShNode);

                default:
                    if (integrationRuntimeNode == null) throw new ArgumentException("Cannot be null", nameof(integrationRuntimeNode));
                    else throw new NotSupportedException($"There is no translator for the {nameof(IntegrationRuntime)} type: {integrationRuntimeNode.GetType().Name}");

            }
        }
    }
}
