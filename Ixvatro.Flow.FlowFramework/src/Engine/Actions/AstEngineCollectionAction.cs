/*
 * Carries one change to a list-valued property: the property name (held through the base class),
 * the kind of change, and the added and removed items together with the index at which each run
 * starts. All of these are fixed at construction.
 */
using System.Collections;

namespace Ixvatro.Flow.FlowFramework.Engine.Actions
{
    /// <summary>A change of a node's list property, to be written back into its XML.</summary>
    public class AstEngineCollectionAction : AstEnginePropertyAction
    {
        public AstEngineCollectionAction(string propertyName, ActionType actionType, IList newItems, int newStartingIndex, IList oldItems, int oldStartingIndex)
            : base(propertyName)
        {
            ActionType = actionType;
            NewItems = newItems;
            NewStartingIndex = newStartingIndex;
            OldItems = oldItems;
            OldStartingIndex = oldStartingIndex;
        }

        public ActionType ActionType { get; private set; }

        public IList NewItems { get; private set; }

        public int NewStartingIndex { get; private set; }

        public IList OldItems { get; private set; }

        public int OldStartingIndex { get; private set; }
    }
}
