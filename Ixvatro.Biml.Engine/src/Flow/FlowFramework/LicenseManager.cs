using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility;
using Ixvatro.Utility.LicenseKeys;
using Ixvatro.Utility.Options;

namespace Ixvatro.Flow.FlowFramework
{
    /// <summary>
    /// A class responsible for ensuring licensed usage of BimlStudio.
    /// </summary>
    public class LicenseManager
    {
        #region Fields

        /// <summary>
        /// Lock object for the double-checked creation in GetInstance; it is never reassigned, so
        /// every caller locks the same instance.
        /// </summary>
        private static object _syncRoot = new Object();
        /// <summary>
        /// Volatile so that a thread that reads a non-null reference outside the lock also sees the
        /// fields the constructor set.
        /// </summary>
        private static volatile LicenseManager _licenseManager;
        private LicenseKey _licenseKey;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        public LicenseKey LicenseKey
        {
            get { return this._licenseKey; }
            private set
            {
                // Assigning the same instance again is skipped, so the feature manager is told
                // about a key only when the reference actually changes.
                if (!ReferenceEquals(this._licenseKey, value))
                {
                    this._licenseKey = value;

                    // Keeps the licensed feature manager in step with this manager's key; any
                    // later assignment through this setter repeats the call.
                    LicensedFeatureManager.GetInstance().SetCustomLicenseKey(this._licenseKey);
                }
            }
        }

        #endregion Properties

        #region License Members

        /// <summary>
        /// Checks the license.
        /// </summary>
        /// <param name="validationReporter">The validation reporter.</param>
        /// <param name="sendUsageReport">Sets whether or not to send usage information.</param>
        /// <param name="writeValidationReport">Sets whether or not to write license validation output to the Output and Thread log panels.</param>
        /// <param name="usageReportType">The usage report referencename.</param>
        /// <param name="overiddenLicenseKey">A comma separated value where the first value is the product code followed
        /// by an ampersand and then the license key.  Multiple license keys are separated by commas.</param>
        /// <returns>Whether or not the license key has an error.</returns>
        public bool CheckLicense(ValidationReporter validationReporter, bool sendUsageReport, bool writeValidationReport, string usageReportType, string overiddenLicenseKey)
        {
            // Reporting needs both the flag and a reporter, so a null reporter quietly turns
            // reporting off instead of throwing.
            bool writeValidationResults = validationReporter != null && writeValidationReport;

            // The usage report is sent before the licence is refreshed, so it reflects the key
            // state from before this call.
            if (sendUsageReport)
            {
                LicenseKey.SendUsageReport(usageReportType, null);
            }

            // A null, empty or whitespace override falls back to the stored licence rather than
            // being passed on as a key.
            if (!String.IsNullOrWhiteSpace(overiddenLicenseKey))
            {
                LicenseKey.UpdateLicense(overiddenLicenseKey);
            }
            else
            {
                LicenseKey.UpdateLicense();
            }

            if (writeValidationResults)
            {
                // Nothing is reported for a valid key; an error outranks a warning when both flags
                // are set.
                if (LicenseKey.HasError || LicenseKey.HasWarning)
                {
                    validationReporter.Report(LicenseKey.HasError ? Severity.Error : Severity.Warning, LicenseKey.Message);
                }
            }

            // The return value is true when the key has an error, so callers treat true as
            // failure.
            return LicenseKey.HasError;
        }

        /// <summary>
        /// Builds a separate key from the caller's embedded resources, validates and saves the
        /// text, then reports the outcome; the singleton's key is not replaced. Any exception is
        /// reduced to a message, and both messages use Information severity.
        /// </summary>
        public void SetNewLicenseKey(string licenseKeyText, ValidationReporter validationReporter, string resourceNamespace)
        {
            try
            {
                // The calling assembly, not this one, supplies the resources, so resourceNamespace
                // must match the caller's embedded resource names.
                Assembly entryAssembly = Assembly.GetCallingAssembly();
                var cryptoProjectKeyStream = entryAssembly.GetManifestResourceStream(resourceNamespace + ".CryptoProjectKey.txt");
                var eulaStream = entryAssembly.GetManifestResourceStream(resourceNamespace + ".eula.rtf");

                const string registryLocationRoot = @"HKCU\Software\Ixvatro\BimlStudio\5.0";
                // Unlike the constructor there is no null check here; a null entry assembly throws
                // and ends up in the catch below.
                var applicationAssembly = Assembly.GetEntryAssembly();
                var applicationAssemblyName = new AssemblyName("BimlStudio, Version=" + applicationAssembly.GetName().Version);
                LicenseKey licenseKey = new LicenseKey(cryptoProjectKeyStream, registryLocationRoot, applicationAssemblyName, eulaStream, EncryptedUserSettingsManager.GetInstance(null));
                // Update comes before save, so text that fails to update is never stored.
                licenseKey.UpdateLicense(licenseKeyText);
                licenseKey.SaveLicense(licenseKeyText);

                validationReporter.Report(new ValidationItem
                {
                    Severity = Severity.Information,
                    Message = "Product key has been successfully updated."
                });
            }
            catch (Exception)
            {
                validationReporter.Report(new ValidationItem
                {
                    Severity = Severity.Information,
                    Message = "There was a problem storing the product key for future use."
                });
            }
        }

        #endregion License Members

        #region Constructor

        /// <summary>
        /// Private so that instances come only from GetInstance.
        /// </summary>
        private LicenseManager()
        {
            Stream cryptoProjectKeyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Ixvatro.Biml.Engine.CryptoProjectKey.txt");
            Stream eulaStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Ixvatro.Biml.Engine.eula.rtf");

            const string registryLocationRoot = @"HKCU\Software\Ixvatro\BimlStudio\5.0";
            var applicationAssembly = Assembly.GetEntryAssembly();
            var applicationAssemblyName = new AssemblyName("BimlStudio, Version=" + (applicationAssembly == null ? "1.0.0.0" : applicationAssembly.GetName().Version.ToString()));
            // Goes through the property setter, so the feature manager receives the key as soon as
            // the singleton is built.
            this.LicenseKey = new LicenseKey(cryptoProjectKeyStream, registryLocationRoot, applicationAssemblyName, eulaStream, EncryptedUserSettingsManager.GetInstance(null));
        }

        #endregion Constructor

        #region Factory Methods

        /// <summary>
        /// Gets the singleton instance of <see cref="LicenseManager"/>.
        /// </summary>
        /// <returns>The <see cref="LicenseManager"/> instance.</returns>
        public static LicenseManager GetInstance()
        {
            // This first check skips the lock once the instance exists; the second check inside
            // the lock stops two threads that both saw null from building twice.
            if (_licenseManager == null)
            {
                lock (_syncRoot)
                {
                    if (_licenseManager == null)
                    {
                        _licenseManager = new LicenseManager();
                    }
                }
            }

            return _licenseManager;
        }

        /// <summary>
        /// Clear the existing <see cref="LicenseManager"/>.
        /// </summary>
        public static void ClearInstance()
        {
            // Runs without the lock; the next GetInstance builds a new manager, while callers
            // holding the old reference keep using it.
            _licenseManager = null;
        }

        #endregion Factory Methods

    }
}
