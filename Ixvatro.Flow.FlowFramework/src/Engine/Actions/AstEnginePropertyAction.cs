namespace Ixvatro.Flow.FlowFramework.Engine.Actions
{
    /// <summary>A change of one property of a node, to be written back into its XML.</summary>
    public class AstEnginePropertyAction
    {
        public AstEnginePropertyAction(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
