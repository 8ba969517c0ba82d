/*
 * Builds a map from AST node types to translator delegates by scanning every type in the executing
 * assembly for public methods tagged with TranslatorMappingAttribute. Only tags whose instance
 * name equals this dispatcher's are used, so separate dispatchers can hold separate translator
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ixvatro.Biml.SsisImporter.Translator.PlugIns
{
    /// <summary>
    /// routes types to their translators
    /// </summary>
    /// <typeparam name="TDelegateType"></typeparam>
    internal class TypeToTranslatorMethodDispatcher<TDelegateType>
    {
        public IDictionary<Type, TDelegateType> MethodMappingDictionary { get; private set; }

        public string InstanceName { get; private set; }

        public TypeToTranslatorMethodDispatcher() : this(String.Empty) { }

        public TypeToTranslatorMethodDispatcher(string instanceName)
        {
            // Null becomes empty, matching the attribute's default, so this instance picks up tags
            // that give no instance name.
            InstanceName = instanceName ?? String.Empty;
            MethodMappingDictionary = InitializeTypeToTranslatorMethodDispatcher();
        }

        private Dictionary<Type, TDelegateType> InitializeTypeToTranslatorMethodDispatcher()
        {
            var methodMap = new Dictionary<Type, TDelegateType>();

            var currentAssembly = Assembly.GetExecutingAssembly();
            foreach (Type type in currentAssembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods())
                {
                    foreach (TranslatorMappingAttribute mappingInstance in method.GetCustomAttributes(typeof(TranslatorMappingAttribute), true))
                    {
                        if (mappingInstance.InstanceName == InstanceName)
                        {
                            // A method whose signature doesn't fit TDelegateType throws here and
                            // aborts construction, even when its type is already mapped and it
                            // would be skipped.
                            object translatorMethod = Delegate.CreateDelegate(typeof(TDelegateType), method, throwOnBindFailure: true);

                            // When several methods map the same type, the first one found keeps
                            // the slot.
                            if (!methodMap.ContainsKey(mappingInstance.RegisteredType))
                            {
                                methodMap[mappingInstance.RegisteredType] = (TDelegateType)translatorMethod;
                            }
                        }
                    }
                }
            }

            return methodMap;
        }
    }
}
