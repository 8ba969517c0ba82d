// Stand-in for the outside licensing service behind Ixvatro.Utility.LicenseKeys.LicenseKey: the
// vendor's key-verification library and activation server, which this build cannot have. It checks
// what it is given and then always refuses: no key is ever accepted, made or stored here, and
// nothing is sent over the network.
namespace LicensingService
{
    /// <summary>The outcome of one verification.</summary>
    public class LicenseVerificationResult
    {
        public LicenseVerificationResult(bool isValid, string message)
        {
            IsValid = isValid;
            Message = message;
        }

        public bool IsValid { get; private set; }

        public string Message { get; private set; }
    }

    public static class LicenseVerifier
    {
        /// <summary>
        /// Verifies a product key for an application on a machine against the product's
        /// verification data. Refuses every key: a missing key, missing verification data, or
        /// (for anything else) an unreachable service.
        /// </summary>
        public static LicenseVerificationResult Verify(string projectKey, string licenseKey, string applicationName, string machineCode)
        {
            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                return new LicenseVerificationResult(false, "No product key was found for " + applicationName + ". Provide one with --licenseKey=<key>.");
            }

            if (string.IsNullOrWhiteSpace(projectKey))
            {
                return new LicenseVerificationResult(false, "The product key cannot be validated: this build of " + applicationName + " holds no licence verification data.");
            }

            return new LicenseVerificationResult(false, "The product key could not be validated for machine " + machineCode + ": the licensing service is not available.");
        }
    }
}
