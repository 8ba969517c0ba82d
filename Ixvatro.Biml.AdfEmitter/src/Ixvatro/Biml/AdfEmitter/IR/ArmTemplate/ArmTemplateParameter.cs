/*
 * Describes one template parameter, optionally tied to a parent, whose values are fixed at
 * construction and from which display name and description text are derived.
 */
namespace Ixvatro.Biml.AdfEmitter.IR.ArmTemplate
{
    internal class ArmTemplateParameter
    {
        public string ParentName { get; private set; }
        public string ParentRawName { get; private set; }
        public string ParameterName { get; private set; }
        public string DefaultValue { get; private set; }

        /// <summary>
        /// Uses "Unknown" in place of a null ParentRawName, so the description can still be formed.
        /// </summary>
        public string Description
        {
            // NOTE: Used in `DeploymentInstructionsEmitter`.
            get { return string.Format("Secure string for '{0}' of '{1}'",
                ParameterName,
                ParentRawName ?? "Unknown"); }
        }

        public string FullName
        {
            get
            {
                // Whether a prefix is added depends on ParentName, but the prefix itself is
                // ParentRawName; for example, a raw name "Src" with parameter "key" gives
                // "Src_key".
                return ParentName == null
                    ? ParameterName
                    : string.Format("{0}_{1}",
                        ParentRawName,
                        ParameterName);
            }
        }

        public ArmTemplateParameter(
            string parentName,
            string parentRawName,
            string parameterName,
            string defaultValue)
        {
            ParentName = parentName;
            ParentRawName = parentRawName;
            ParameterName = parameterName;
            DefaultValue = defaultValue;
        }
    }
}
