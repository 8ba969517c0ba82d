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
