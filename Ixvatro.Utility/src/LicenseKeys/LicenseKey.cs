using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using LicensingService;

namespace Ixvatro.Utility.LicenseKeys
{
    /// <summary>
    /// A product key of one application: read from the user's settings or given as text, and
    /// validated by the licensing service against the product's verification data (the
    /// CryptoProjectKey resource). The key is in error until a validation succeeds, so a missing
    /// resource, a missing key or an unreachable service all fail closed.
    /// </summary>
    public class LicenseKey
    {
        private const string LicenseKeyValueName = "LicenseKey";

        private readonly string _projectKey;
        private readonly EncryptedUserSettingsManager _userSettings;

        public LicenseKey(Stream cryptoProjectKey, string registryRoot, AssemblyName application, Stream eula, EncryptedUserSettingsManager userSettings)
        {
            _projectKey = ReadAll(cryptoProjectKey);
            EulaText = ReadAll(eula);
            RegistryRoot = registryRoot;
            Application = application;
            _userSettings = userSettings;
            HasError = true;
            Message = "The product key has not been validated.";
            BimlFlexFeatureMode = BundleFeatureMode.DISABLED;
        }

        public string RegistryRoot { get; private set; }

        public AssemblyName Application { get; private set; }

        public string EulaText { get; private set; }

        public bool HasError { get; private set; }

        public bool HasWarning { get; private set; }

        public string Message { get; private set; }

        public BundleFeatureMode BimlFlexFeatureMode { get; private set; }

        /// <summary>Usage reports are not sent: this build reaches no licensing server.</summary>
        public void SendUsageReport(string usageReportType, object data)
        {
        }

        /// <summary>Validates the key stored in the user's settings (none stored counts as no key).</summary>
        public void UpdateLicense()
        {
            UpdateLicense(_userSettings == null ? null : _userSettings.GetValue(RegistryRoot, LicenseKeyValueName));
        }

        public void UpdateLicense(string licenseKeyText)
        {
            var result = LicenseVerifier.Verify(_projectKey, licenseKeyText, Application == null ? null : Application.Name, GetMachineCode());
            HasError = !result.IsValid;
            HasWarning = false;
            Message = result.Message;
            BimlFlexFeatureMode = BundleFeatureMode.DISABLED;
        }

        /// <summary>Stores a key for later runs; only a key that has just validated is stored.</summary>
        public void SaveLicense(string licenseKeyText)
        {
            if (HasError)
            {
                throw new InvalidOperationException(Message);
            }

            _userSettings.SetValue(RegistryRoot, LicenseKeyValueName, licenseKeyText);
        }

        /// <summary>A code naming this machine (from its machine id and host name), for offline keys.</summary>
        public string GetMachineCode()
        {
            const string machineIdPath = "/etc/machine-id";
            var machineId = File.Exists(machineIdPath) ? File.ReadAllText(machineIdPath).Trim() : string.Empty;
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(machineId + "|" + Environment.MachineName));
            var hex = Convert.ToHexString(hash, 0, 10);
            var code = new StringBuilder();
            for (int i = 0; i < hex.Length; i += 4)
            {
                code.Append(i == 0 ? string.Empty : "-").Append(hex, i, 4);
            }

            return code.ToString();
        }

        private static string ReadAll(Stream stream)
        {
            if (stream == null)
            {
                return null;
            }

            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
