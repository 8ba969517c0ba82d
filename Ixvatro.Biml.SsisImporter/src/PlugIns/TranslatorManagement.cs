using System;
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.LicenseKeys;

namespace Ixvatro.Biml.SsisImporter.Translator.PlugIns
{
    /// <summary>
    /// used to get translator methods from a method tag, based on matching AST types
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    internal sealed class TranslatorMappingAttribute : Attribute
    {
        /// <summary>
        /// Attribute repeats are allowed, so one method can be registered for several node types or
        /// instance names.
        /// </summary>
        public Type AstNodeType { get; private set; }
        public string InstanceName { get; private set; }

        public TranslatorMappingAttribute(Type astNodeType)
            : this(astNodeType, String.Empty) { }

        public TranslatorMappingAttribute(Type astNodeType, string instanceName)
        {
            AstNodeType = astNodeType;
            // A null instance name becomes empty so it compares equal to the dispatcher's default
            // instance name.
            InstanceName = instanceName ?? String.Empty;
        }

        public Type RegisteredType
        {
            get { return AstNodeType; }
        }
    }

    internal static class TranslatorManagement
    {
        /// <summary>
        /// The dispatcher used to route ComponentClassIds to the appropriate translator method.
        /// </summary>
        private static readonly ComponentClassIdToTranslatorMethodDispatcher<ComponentTranslatorMethod> ComponentTranslatorMethod =
            new ComponentClassIdToTranslatorMethodDispatcher<ComponentTranslatorMethod>();

        /// <summary>
        /// The dictionary which maps between ComponentClassIds and translator methods.
        /// </summary>
        private static readonly IDictionary<string, ComponentTranslatorMethod> ComponentMethodMappingDictionary =
            ComponentTranslatorMethod.MethodMappingDictionary;

        /// <summary>
        /// Looks up the appropriate translator method for a <see cref="Component"/>
        /// </summary>
        /// <param name="component">An instance of a <see cref="Component"/></param>
        /// <param name="parentItem">The parent <see cref="IFrameworkItem"/> processed by the translation method.</param>
        /// <param name="context">The current context.</param>
        /// <returns>The translated <see cref="IFrameworkItem"/></returns>
        public static TReturnType TranslateComponent<TReturnType>(Component component, IFrameworkItem parentItem, Context context)
            where TReturnType : IFrameworkItem
        {
            // Stays default when no translator matches or a third-party translator is not
            // licensed, so callers must handle a default result.
            TReturnType result = default(TReturnType);

            // Handle Ssis Components
            var clsId = component.ComponentClassId;
            // An exact class identifier match is tried first; only if it fails are the prefix
            // mappings scanned.
            if (ComponentMethodMappingDictionary.ContainsKey(clsId) == false)
            {
                // eat Version info to match classid to a mapping
                foreach (var element in ComponentTranslatorMethod.ComponentIdMapping)
                {
                    // Prefix matching ignores case and trailing version text; the first matching
                    // entry in enumeration order wins, so overlapping prefixes depend on that
                    // order.
                    if (clsId.StartsWith(element.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        var methodInfo = element.Value;

                        // 3rd party components are not allowed without proper feature
                        if (LicensedFeatureManager.GetInstance().EnableThirdPartySsisTasksAndComponents == false && ComponentTranslatorMethod.ThirdPartyTranslators.Contains(methodInfo))
                        {
                            // A matching but unlicensed third-party translator ends the search, so
                            // no later prefix entry is tried for this identifier.
                            break;
                        }
                        // Casting through object lets the translator's return value be converted
                        // to the generic return type; a mismatched type throws
                        // InvalidCastException.
                        result = (TReturnType)(object)methodInfo.Invoke(component, parentItem, context);
                        break;
                    }
                }
            }
            else
            {
                var methodInfo = ComponentMethodMappingDictionary[clsId];
                // The licence check here matches the prefix path: third-party translators run only
                // when the licence feature is enabled.
                if (LicensedFeatureManager.GetInstance().EnableThirdPartySsisTasksAndComponents || !ComponentTranslatorMethod.ThirdPartyTranslators.Contains(methodInfo))
                {
                    result = (TReturnType)(object)methodInfo.Invoke(component, parentItem, context);
                }
            }

            return result;
        }
    }
}
