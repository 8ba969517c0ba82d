/*
 * Declares enums for Data Factory data flow and activity settings. Ordinals follow declaration
 * order from 0, so a default-initialized isolation level is ReadUncommitted, not None.
 */
namespace Ixvatro.Languages.Biml.DataFactory
{
    public enum AdfDataflowSinkTableAction
    {
        None,
        Recreate,
        Truncate,
    }

    public enum AdfDataflowSourceIsolationLevel
    {
        ReadUncommitted,
        None,
        ReadCommitted,
        RepeatableRead,
        Serializable,
    }

    public enum AdfDataflowWindowSortDirection
    {
        Ascending,
        Descending,
    }

    public enum AdfExecutionPriorityOrder
    {
        OldestFirst,
        NewestFirst,
    }

    public enum AdfLogSettingsLogLevel
    {
        Info,
        Warning,
    }

    public enum AdfReadBehavior
    {
        Query,
        QueryAll,
    }
}
