namespace Ixvatro.Biml.Extensions.SourceControl
{
    /// <summary>
    /// Invalid (0) is the default and the value for unrecognized states.
    /// </summary>
    public enum SourceControlStatus
    {
        Invalid,
        Add,
        Checkin,
        Checkout,
        Delete,
        OldPath,
        Rename
    }

    /// <summary>
    /// None (0) is the default, meaning no lock was found.
    /// </summary>
    public enum LockStatus
    {
        None,
        Checkin,
        Checkout
    }
}
