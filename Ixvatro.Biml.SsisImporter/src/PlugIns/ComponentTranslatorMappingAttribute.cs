using System;

namespace Ixvatro.Biml.SsisImporter.Translator.PlugIns
{
    /// <summary>
    /// Used to provide both the control and data flow component translators with a lookup to disambiguate
    /// whether the specified component should be used in the context of a specified component class id or instance name.
    /// </summary>
    [AttributeUsage( AttributeTargets.Method, AllowMultiple=true )]
	internal sealed class ComponentTranslatorMappingAttribute : Attribute
    {
        /// <summary>
        /// Gets the component class id that the associated translator can translate
        /// for.
        /// </summary>
        public string ComponentClassId { get; private set; }

        /// <summary>
        /// Gets the name of the component that the associated translator can translate
        /// for.
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Maps by class id alone; the empty instance name stands for no particular instance.
        /// </summary>
        public ComponentTranslatorMappingAttribute( string componentClassId ) : this( componentClassId, string.Empty ) { }
        public ComponentTranslatorMappingAttribute( string componentClassId, string instanceName )
        {
            this.ComponentClassId = componentClassId;
            // A null instance name is stored as empty, so InstanceName is never null for lookups
            // that compare it.
            this.InstanceName = instanceName ?? string.Empty;
        }
    }
}
