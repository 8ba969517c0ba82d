namespace Ixvatro.Flow.FlowFramework.Engine.Actions
{
    /// <summary>The kind of a collection change; the names of the different generators share values.</summary>
    public enum ActionType
    {
        Add = 0,
        Insert = 0,
        InsertItems = 0,
        CollectionInsert = 0,
        Remove = 1,
        RemoveItems = 1,
        CollectionRemove = 1,
        Replace = 2,
        ReplaceItems = 2,
        CollectionReplace = 2,
        Move = 3,
        MoveItems = 3,
        CollectionMove = 3,
        Clear = 4,
        ClearItems = 4,
        CollectionClear = 4,
    }
}
