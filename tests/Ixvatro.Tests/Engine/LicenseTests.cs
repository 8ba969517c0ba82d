/*
 * Checks that LicenseManager refuses a missing or malformed key, and that LicenseKey will not save
 * a key it has flagged as bad.
 */
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.LicenseKeys;
using Xunit;

namespace Ixvatro.Tests.Engine
{
    /// <summary>Shares the LicenseManager singleton with the driver tests, so runs in their collection.</summary>
    [Collection("Console")]
    public class LicenseTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData("PRODUCT&ABCD-EFGH")]
        public void CheckLicenseRefusesAndReportsOneError(string key)
        {
            var reporter = new ValidationReporter();

            // Both inputs return true here; the refusal shows only as the single error checked
            // below and the disabled feature state.
            Assert.True(LicenseManager.GetInstance().CheckLicense(reporter, true, true, "BimlStart", key));
            var error = Assert.Single(reporter.Errors);
            Assert.Equal(Severity.Error, error.Severity);
            Assert.False(string.IsNullOrWhiteSpace(error.Message));
            // After the refusal, both feature settings read as disabled.
            Assert.Equal(BundleFeatureMode.DISABLED, LicensedFeatureManager.GetInstance().LicenseKey.BimlFlexFeatureMode);
            Assert.False(LicensedFeatureManager.GetInstance().EnableThirdPartySsisTasksAndComponents);
        }

        [Fact]
        public void RefusedKeyIsNeverStored()
        {
            var key = new LicenseKey(null, @"HKCU\Software\Ixvatro\Tests", null, null, null);
            // Trace: "ABC" is refused, HasError becomes true, and the save that follows throws
            // InvalidOperationException.
            key.UpdateLicense("ABC");

            Assert.True(key.HasError);
            Assert.Throws<System.InvalidOperationException>(() => key.SaveLicense("ABC"));
        }
    }
}
