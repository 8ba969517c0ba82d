/*
 * The aliases all share MissingRequiredProperty's value, so they compare equal, and ToString on
 * that value may return any of their names.
 */
namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>The kind of a validation item, as the parts name it.</summary>
    public enum ValidationCode
    {
        None = 0,
        UserDefined,
        ConfigurationInformation,
        Configuration,
        RequiredProperty,
        MissingRequiredProperty,
        Required = MissingRequiredProperty,
        Common_MissingRequiredProperties = MissingRequiredProperty,
        HasNotBeenSet = MissingRequiredProperty,
        MissingAttributeOrFragment = MissingRequiredProperty,
        PropertyNotOptional = MissingRequiredProperty,
        P1003 = MissingRequiredProperty,
        PropertyWasNotSupplied = MissingRequiredProperty,
        AstRequiredPropertyNotSet = MissingRequiredProperty,
        /// <summary>
        /// Numbering resumes from the last alias: None is 0 and MissingRequiredProperty is 5, so
        /// this member is 6 and V1103502 is 14.
        /// </summary>
        InvalidRequiredPropertyValue,
        RequiredValue,
        RequiredPropertyNotSpecified,
        RequiredPropertyNotSet,
        MissingRequiredAttribute,
        NullReference,
        PropertyNotCompletedProperly,
        UnresolvedReference,
        V1103502,
    }
}
