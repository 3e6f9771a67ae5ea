/*
 * Exposes a licensing and splash-screen interface as two static-only structs whose methods forward
 * each call to a matching Module1 function. Native integer results come back as bools, where any
 * nonzero value is true, or are cast into the enums declared here. Options go the other way by
 * casting the License enums to the native Cls types. The wrappers keep no connection or session
 * state of their own beyond four public static constants.
 */
namespace GalroFen
{
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

    /// <summary>
    /// Has no instance fields, so a License value carries nothing; callers use only its static
    /// methods and nested enums.
    /// </summary>
    public struct License
    {
        public enum DialogType
        {
            LicenseManager,
            ConfigureLicenses,
            ProfileSelect,
            LicenseWizard
        }

        /// <summary>
        /// Ok is 1 and the unassigned members count up from it, so NoLocal is 2 and
        /// SessionsUnsupported is 16; the explicit members fill 17, 19, 22 and 1004 to 1008.
        /// </summary>
        public enum OpenLicenseConnectionResult
        {
            Ok = 1,
            NoLocal,
            NoNetwork,
            NoServer,
            DongleRemoved,
            StationLimit,
            ServerBusy,
            LicenseExpiry,
            Failure,
            UpdateExpiry,
            ExistingConnection,
            LicenseNoPermit,
            LinkOpen,
            MemFail,
            NoCls,
            SessionsUnsupported,
            EpaDead = 1004,
            EpaReplyDead = 1005,
            EpaEventDead = 1006,
            EpaRequestLostSync = 1007,
            EpaReplyLostSync = 1008,
            ProfileCancelled = 17,
            InvalidServerVersion = 19,
            ClsInitNotRun = 22
        }

        /// <summary>
        /// ConfiguredProduct (-1) and AllProducts (0) sit below the numbered entries 1 to 28; the
        /// hex literals are those numbers, e.g. 0x10 is 16 and 0x1c is 28.
        /// </summary>
        public enum Product
        {
            ConfiguredProduct = -1,
            AllProducts = 0,
            Edgecam = 1,
            Alphacam = 2,
            Radan = 3,
            E2I = 4,
            BendCnc = 5,
            Somatech = 6,
            Logistics = 7,
            Surfcam = 8,
            PartXplore = 9,
            SurfcamEvo = 10,
            PEPS = 11,
            WorkNC = 12,
            VISI = 13,
            CabinetVision = 14,
            WorkPlan = 15,
            Regression = 0x10,
            SMIRT = 17,
            AcDesigner = 18,
            EcDesigner = 19,
            ScDesigner = 20,
            WncDesigner = 21,
            VisiDesigner = 22,
            RadDesigner = 23,
            MachiningStrategist = 24,
            EdgeCamInspect = 25,
            MachiningStrategistDesigner = 0x1a,
            SMIRTDesigner = 0x1b,
            FASYS = 0x1c
        }

        /// <summary>
        /// Codes run 201 to 207 (0xcc is 204, 0xcf is 207), clear of the connection result ranges.
        /// </summary>
        public enum ReleaseAccessCodeResult
        {
            Ok = 201,
            NotOptional = 202,
            AccessCodeInUse = 203,
            LicenseInUse = 0xcc,
            PrereqsInUse = 0xcd,
            NoLicensesReleased = 0xce,
            CapacityReleasedOk = 0xcf
        }

        /// <summary>
        /// Values are 1000, 1002 and 1003; 1001 has no name, so a cast result of 1001 has no member
        /// name and prints as the number.
        /// </summary>
        public enum SetServerChangedResult
        {
            Ok = 0x3e8,
            ServernameMismatch = 0x3ea,
            LicenseTypeMismatch = 0x3eb
        }

        /// <summary>
        /// ReportErrorsOption and ReportFailuresOption both equal 16, and SilentOption and
        /// UsingOptions both equal 4, so once such a value is held the paired names cannot be told
        /// apart.
        /// </summary>
        public enum ShowError
        {
            LicenseWizardEnableOption = 0x40,
            NoErrors = 3,
            ProfileSelectEnableOption = 0x20,
            ReportErrorsOption = 0x10,
            ReportFailuresOption = 0x10,
            Silent = 2,
            ShowErrors = 1,
            ShowFailure = 0,
            SilentOption = 4,
            UsingOptions = 4
        }

        /// <summary>
        /// Ordinary outcomes are 101 to 107; EpaReplyDead, EpaRequestLostSync and EpaReplyLostSync
        /// reuse the numbers 1005, 1007 and 1008 that OpenLicenseConnectionResult gives the same
        /// names, and LinkClosed is 1009.
        /// </summary>
        public enum ValidLicenseConnectionResult
        {
            Ok = 0x65,
            DongleRemoved = 0x66,
            ServerReboot = 0x67,
            NetworkFail = 0x68,
            LicenseTimeout = 0x69,
            Failure = 0x6a,
            LicenseExpiry = 0x6b,
            LinkClosed = 0x3f1,
            EpaRequestLostSync = 0x3ef,
            EpaReplyDead = 0x3ed,
            EpaReplyLostSync = 0x3f0
        }

        /// <summary>
        /// Undefined values are -1 and the default session is 0; these are non-readonly statics, so
        /// any caller can reassign them.
        /// </summary>
        public static int ClsDefaultExpiryMonth = -1;
        public static int ClsDefaultExpiryYear = -1;
        public static int ClsDefaultSessionId = 0;
        public static int ClsUndefinedSessionId = -1;

        public static void CloseAllLicenseSessions()
        {
            Module1.CloseAllLicenseSessions();
        }

        public static void CloseLicenseConnection()
        {
            Module1.CloseLicenseConnection();
        }

        /// <summary>
        /// U1 makes the bool cross to unmanaged callers as a single byte; the other bool wrappers
        /// carry the same attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ConfirmAccessCode(int requestedCode)
        {
            // Any nonzero native result, not only 1, ends up as true through the 0/1 step; the
            // other bool wrappers use the same mapping.
            int num;
            if ((int)Module1.ConfirmAccessCode(requestedCode) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            byte num2 = (byte) num;
            return (num2 != 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetAccessCode(int requestedCode)
        {
            int num;
            if ((int)Module1.GetAccessCode(requestedCode) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            byte num2 = (byte) num;
            return (num2 != 0);
        }

        public static int GetAccessCodeRemainingUpdateDays(int requestedCode)
        {
            return (int)Module1.GetAccessCodeRemainingUpdateDays(requestedCode);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetAccessCodeEx(int requestedCode, License.ShowError displayError)
        {
            int num;
            // The cast keeps the int value, so a ShowError member, or any OR of members, reaches
            // the native call unchecked.
            if ((int)Module1.GetAccessCodeEx(requestedCode, (ClsShowError) displayError) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            byte num2 = (byte) num;
            return (num2 != 0);
        }

        public static int GetAccessCodeTotal(int requestedCode)
        {
            return (int)Module1.GetAccessCodeTotal(requestedCode);
        }

        public static License.Product GetClsProduct()
        {
            // Casting does not validate, so a native value outside the Product members comes back
            // as an unnamed Product value.
            return (License.Product) Module1.GetClsProduct();
        }

        public static int GetCurrentSessionId()
        {
            return (int)Module1.GetCurrentSessionId();
        }

        unsafe public static string GetLastClsError()
        {
            // Copies native characters up to the first null char into a new managed string; unlike
            // GetLicenseServerCodeEx, nothing is freed here.
            return new string(Module1.GetLastClsError());
        }

        unsafe public static string GetLicenseServerCodeEx()
        {
            // The first call gets a zero pointer and zero size, and its return is taken as the
            // buffer length in chars.
            int dwBufSize = (int)Module1.GetLicenseServerCodeEx(0L, 0);
            // A length of 0 or less becomes 1, so calloc always gets a nonzero count.
            int num = (dwBufSize <= 0) ? 1 : dwBufSize;
            // calloc zeroes the block, so if nothing is written the result is an empty string; a
            // length of 10 gives 10 elements of 2 bytes, 20 bytes.
            char* chPtr = (char*)Module1.calloc((ulong)((long)num), 2L);
            Module1.GetLicenseServerCodeEx(chPtr, dwBufSize);
            // The copy must come before free, since the string constructor reads the buffer up to
            // its null terminator.
            string str = new string(chPtr);
            Module1.free(chPtr);
            return str;
        }

        public static int GetLicenseDaysRemaining()
        {
            return (int)Module1.GetLicenseDaysRemaining();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetOptionalAccessCode(int requestedCode)
        {
            int num;
            if ((int)Module1.GetOptionalAccessCode(requestedCode) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            byte num2 = (byte) num;
            return (num2 != 0);
        }

        public static int GetUpdateExpiryMonth()
        {
            return (int)Module1.GetUpdateExpiryMonth();
        }

        public static License.OpenLicenseConnectionResult OpenLicenseConnection(License.ShowError displayError)
        {
            // Passes a fixed 0 ahead of the display option; the result is cast unchecked, like the
            // other enum returns.
            return (License.OpenLicenseConnectionResult) Module1.OpenLicenseConnection(0, (ClsShowError) displayError);
        }

        /// <summary>
        /// The timeout and wait flag pass through as plain ints with no range checks here.
        /// </summary>
        public static License.OpenLicenseConnectionResult OpenLicenseConnection2(License.ShowError strwDisplayError, string pszLicenseServerCode, int dwTimeout, int bWaitForDongle)
        {
            return (License.OpenLicenseConnectionResult) Module1.OpenLicenseConnection2((ClsShowError) strwDisplayError, pszLicenseServerCode, dwTimeout, bWaitForDongle);
        }

        public static License.ReleaseAccessCodeResult ReleaseAccessCode(int requestedCode)
        {
            // Native codes outside 201 to 207 come back as unnamed ReleaseAccessCodeResult values.
            return (License.ReleaseAccessCodeResult) Module1.ReleaseAccessCode(requestedCode);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SetCurrentSession(int nSessionId)
        {
            int num;
            if (Module1.SetCurrentSession(nSessionId) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return (((byte) num) != 0);
        }

        unsafe public static License.SetServerChangedResult SetLicenseServerChanged(string strLicenseServer)
        {
            // fixed pins the string so its char address cannot move; the pin ends when the block
            // exits, so the address is valid only for this call, and a null string yields a zero
            // pointer.
            fixed (char* str = strLicenseServer)
            {
                char* str3 = str;
                // The pinned address is handed over as a 64-bit integer rather than as a pointer
                // type.
                return (License.SetServerChangedResult) Module1.SetLicenseServerChanged((long)str3);
            }
        }

        public static void ShowClsDialog(License.DialogType type)
        {
            // The DialogType number, 0 to 3, crosses unchanged into ClsDialogType.
            Module1.ShowClsDialog((ClsDialogType) type);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool LogAccessCode(int requestedCode)
        {
            int num;
            if ((int)Module1.LogAccessCode(requestedCode) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            byte num2 = (byte) num;
            return (num2 != 0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetGlobalAccessCode(int requestedCode)
        {
            int num;
            if ((int)Module1.GetGlobalAccessCode(requestedCode) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return (((byte) num) != 0);
        }

        public static void SetSysTraySettings(License.ShowError nSysTrayLogging)
        {
            // Reuses the ShowError values as the tray logging setting, cast unchanged.
            Module1.SetSysTraySettings((ClsShowError) nSysTrayLogging);
        }

        public static License.ValidLicenseConnectionResult ValidLicenseConnection(License.ShowError displayError)
        {
            // Both casts are unchecked, so an unlisted native code returns as an unnamed
            // ValidLicenseConnectionResult value.
            return (License.ValidLicenseConnectionResult) Module1.ValidLicenseConnection((ClsShowError) displayError);
        }
    }

    
	/// <summary>
	/// Static-only wrappers for splash-screen calls; each returns true when the native call returns
	/// nonzero.
	/// </summary>
	public struct BrandInfo
	{
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SplashClose()
        {
            int num;
            if (Module1.SplashClose() == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return num != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SplashOnTop([MarshalAs(UnmanagedType.U1)] bool onTop)
        {
            int num;
            // The bool is turned into 1 or 0 before the native call.
            if (Module1.SplashOnTop(onTop ? 1 : 0) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return num != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool SplashProgress(int nStepId, int nPercentage)
        {
            // Step id and percentage pass through unchecked; no 0 to 100 limit is applied here.
            int num;
            if (Module1.SplashProgress(nStepId, nPercentage) == 0)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return num != 0;
        }
    }
}
