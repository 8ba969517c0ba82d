namespace Ixvatro.Utility.LicenseKeys
{
    /// <summary>Whether a product key allows a licensed bundle (such as BimlFlex) in builds.</summary>
    public enum BundleFeatureMode
    {
        DISABLED = 0,
        ENABLED = 1,
    }
}
