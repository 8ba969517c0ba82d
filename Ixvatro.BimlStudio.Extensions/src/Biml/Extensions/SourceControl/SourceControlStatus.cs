namespace Ixvatro.Biml.Extensions.SourceControl
{
    /// <summary>
    /// Invalid (0) is the default and the value for unrecognized states; None is its other name.
    /// </summary>
    public enum SourceControlStatus
    {
        Invalid,
        None = Invalid,
        Add,
        Checkin,
        Checkout,
        Delete,
        OldPath,
        Rename
    }

    /// <summary>
    /// None (0) is the default, meaning no lock was found. NotLocked and Locked are the names the
    /// Subversion provider uses; a Subversion lock blocks check-ins, as Tortoise reports it.
    /// </summary>
    public enum LockStatus
    {
        None,
        Checkin,
        Checkout,
        NotLocked = None,
        Locked = Checkin
    }
}
