using System;

namespace Ixvatro.Flow.FlowFramework.Markup
{
    /// <summary>Marks a node class that has no type of its own in the language schema (an abstract base).</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AstDoNotEmitXmlSchemaTypeAttribute : Attribute
    {
    }
}
