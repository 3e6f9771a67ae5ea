namespace GalroFen.Tests
{
using System;
using Xunit;

    // The stand-in keeps its state for the whole run: each test sets what it reads.
    public class LicenseTests
    {
        /// <summary>
        /// Captured before any test can set a server code; opening inside the test itself could see
        /// a code another test left.
        /// </summary>
        private static readonly License.OpenLicenseConnectionResult openedWithNoServerSet;
        private static readonly string errorWithNoServerSet;

        static LicenseTests()
        {
            // Runs before any test here sets a licence server code.
            openedWithNoServerSet = License.OpenLicenseConnection(License.ShowError.Silent);
            errorWithNoServerSet = License.GetLastClsError();
        }

        [Fact]
        public void OpenLicenseConnection_WithNoServerCodeSet_IsRefusedAsNoLocal()
        {
            Assert.Equal(License.OpenLicenseConnectionResult.NoLocal, openedWithNoServerSet);
            Assert.Contains("no licence server code is set", errorWithNoServerSet);
        }

        [Fact]
        public void OpenLicenseConnection_IsRefusedNamingTheServerCodeThatIsSet()
        {
            // Setting the code first sends the parameterless open to the NoServer branch whatever
            // earlier tests left.
            Assert.Equal(License.SetServerChangedResult.Ok, License.SetLicenseServerChanged("LICSRV-1"));
            Assert.Equal(License.OpenLicenseConnectionResult.NoServer, License.OpenLicenseConnection(License.ShowError.ShowErrors));
            Assert.Contains("LICSRV-1", License.GetLastClsError());
            License.ShowClsDialog(License.DialogType.LicenseManager); // another error in between
            // An empty code makes OpenLicenseConnection2 fall back to the code set above. So the
            // error again names LICSRV-1, which also shows the dialog's error was overwritten.
            Assert.Equal(License.OpenLicenseConnectionResult.NoServer, License.OpenLicenseConnection2(License.ShowError.Silent, "", 0, 0));
            Assert.Contains("LICSRV-1", License.GetLastClsError());
        }

        [Fact]
        public void OpenLicenseConnection2_IsRefusedNamingTheServerCodeGiven()
        {
            Assert.Equal(License.OpenLicenseConnectionResult.NoServer, License.OpenLicenseConnection2(License.ShowError.Silent, "LICSRV-2", 5000, 1));
            Assert.Contains("LICSRV-2", License.GetLastClsError());
        }

        [Fact]
        public void ValidLicenseConnection_AfterClosing_AnswersLinkClosed()
        {
            License.CloseLicenseConnection();
            Assert.Equal(License.ValidLicenseConnectionResult.LinkClosed, License.ValidLicenseConnection(License.ShowError.Silent));
        }

        [Fact]
        public void AccessCodeRequests_AreRefusedNamingTheCode()
        {
            // Each request gets its own code, 4100 to 4105, so the check in the loop shows the
            // error came from that call and not an earlier one.
            Func<int, bool>[] requests =
            {
                License.GetAccessCode,
                code => License.GetAccessCodeEx(code, License.ShowError.Silent),
                License.ConfirmAccessCode,
                License.GetOptionalAccessCode,
                License.GetGlobalAccessCode,
                License.LogAccessCode
            };
            for (int i = 0; i < requests.Length; i++)
            {
                Assert.False(requests[i](4100 + i));
                Assert.Contains("Access code " + (4100 + i), License.GetLastClsError());
            }
            Assert.Equal(License.ReleaseAccessCodeResult.NoLicensesReleased, License.ReleaseAccessCode(4100));
        }

        [Fact]
        public void LicenceFigures_WithNoLicence_AreZeroOrUndefined()
        {
            Assert.Equal(0, License.GetAccessCodeTotal(4100));
            Assert.Equal(0, License.GetAccessCodeRemainingUpdateDays(4100));
            Assert.Equal(0, License.GetLicenseDaysRemaining());
            Assert.Equal(License.ClsDefaultExpiryMonth, License.GetUpdateExpiryMonth());
            Assert.Equal(License.Product.AllProducts, License.GetClsProduct());
        }

        [Fact]
        public void SetLicenseServerChanged_WithEmptyOrNullName_KeepsTheCodeThatIsSet()
        {
            Assert.Equal(License.SetServerChangedResult.Ok, License.SetLicenseServerChanged("LICSRV-3"));
            Assert.Equal("LICSRV-3", License.GetLicenseServerCodeEx());
            Assert.Equal(License.SetServerChangedResult.ServernameMismatch, License.SetLicenseServerChanged(""));
            Assert.Equal(License.SetServerChangedResult.ServernameMismatch, License.SetLicenseServerChanged(null));
            Assert.Equal("LICSRV-3", License.GetLicenseServerCodeEx());
        }

        [Fact]
        public void SetCurrentSession_KeepsTheSessionUntilAllAreClosed()
        {
            Assert.True(License.SetCurrentSession(2));
            Assert.False(License.SetCurrentSession(License.ClsUndefinedSessionId));
            Assert.Equal(2, License.GetCurrentSessionId());
            License.CloseAllLicenseSessions();
            Assert.Equal(License.ClsDefaultSessionId, License.GetCurrentSessionId());
        }

        [Fact]
        public void ShowClsDialog_KeepsAReasonNamingTheDialog()
        {
            License.SetSysTraySettings(License.ShowError.Silent);
            License.ShowClsDialog(License.DialogType.LicenseWizard);
            Assert.Contains("dialog 3", License.GetLastClsError());
        }

        [Fact]
        public void Splash_AnswersWhileOpenAndClosesOnce()
        {
            Assert.True(BrandInfo.SplashProgress(1, 50));
            Assert.True(BrandInfo.SplashOnTop(true));
            Assert.True(BrandInfo.SplashClose());
            Assert.False(BrandInfo.SplashClose());
            Assert.False(BrandInfo.SplashProgress(2, 100));
            Assert.False(BrandInfo.SplashOnTop(false));
        }
    }
}
