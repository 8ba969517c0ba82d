namespace Ixvatro.Utility.LicenseKeys
{
    /// <summary>
    /// The process-wide view of what the current product key allows. Nothing is allowed until a
    /// key has been validated without error.
    /// </summary>
    public class LicensedFeatureManager
    {
        private static readonly object SyncRoot = new object();
        private static LicensedFeatureManager _instance;

        private LicensedFeatureManager()
        {
        }

        public static LicensedFeatureManager GetInstance()
        {
            lock (SyncRoot)
            {
                return _instance ?? (_instance = new LicensedFeatureManager());
            }
        }

        /// <summary>The product the process runs as, e.g. BimlStudio; set before any licence check.</summary>
        public string ProductMode { get; private set; }

        public LicenseKey LicenseKey { get; private set; }

        public bool EnableThirdPartySsisTasksAndComponents
        {
            get { return LicenseKey != null && !LicenseKey.HasError; }
        }

        public void SetProductMode(string productMode)
        {
            ProductMode = productMode;
        }

        public void SetCustomLicenseKey(LicenseKey licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }
}
