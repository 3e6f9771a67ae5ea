// Stand-in for Module1, the native licensing library that the CAD product ships beside
// LicManaged: only the members that cLicManaged.cs calls, in the forms that it calls them.
// No licence server or dongle stands behind it, so it always refuses a licence: no argument,
// setting or date makes it grant one. It keeps the last error, the licence server code, the
// current session and the splash's state, and shows no message or dialog.
namespace GalroFen
{
using System;
using System.Runtime.InteropServices;

    internal enum ClsShowError
    {
    }

    internal enum ClsDialogType
    {
    }

    internal static unsafe class Module1
    {
        private static char* lastError = (char*)Marshal.StringToHGlobalUni(string.Empty);
        private static string serverCode = string.Empty;
        private static int currentSessionId = License.ClsDefaultSessionId;
        private static bool splashOpen = true;

        private static int Refuse(int result, string reason)
        {
            Marshal.FreeHGlobal((IntPtr)lastError);
            lastError = (char*)Marshal.StringToHGlobalUni(reason);
            return result;
        }

        private static int RefuseAccessCode(int requestedCode)
        {
            return Refuse(0, "Access code " + requestedCode + " is refused: no licence server or dongle grants it.");
        }

        internal static char* GetLastClsError()
        {
            return lastError;
        }

        internal static int OpenLicenseConnection(int reserved, ClsShowError displayError)
        {
            return OpenLicenseConnection2(displayError, string.Empty, 0, 0);
        }

        internal static int OpenLicenseConnection2(ClsShowError displayError, string pszLicenseServerCode, int dwTimeout, int bWaitForDongle)
        {
            string server = string.IsNullOrEmpty(pszLicenseServerCode) ? serverCode : pszLicenseServerCode;
            if (server.Length == 0)
            {
                return Refuse((int)License.OpenLicenseConnectionResult.NoLocal, "No local licence: no dongle is attached and no licence server code is set.");
            }
            return Refuse((int)License.OpenLicenseConnectionResult.NoServer, "No licence server answers at " + server + ".");
        }

        internal static int ValidLicenseConnection(ClsShowError displayError)
        {
            return (int)License.ValidLicenseConnectionResult.LinkClosed;
        }

        internal static void CloseLicenseConnection()
        {
        }

        internal static int GetAccessCode(int requestedCode)
        {
            return RefuseAccessCode(requestedCode);
        }

        internal static int GetAccessCodeEx(int requestedCode, ClsShowError displayError)
        {
            return RefuseAccessCode(requestedCode);
        }

        internal static int ConfirmAccessCode(int requestedCode)
        {
            return RefuseAccessCode(requestedCode);
        }

        internal static int GetOptionalAccessCode(int requestedCode)
        {
            return RefuseAccessCode(requestedCode);
        }

        internal static int GetGlobalAccessCode(int requestedCode)
        {
            return RefuseAccessCode(requestedCode);
        }

        internal static int LogAccessCode(int requestedCode)
        {
            return RefuseAccessCode(requestedCode);
        }

        internal static int ReleaseAccessCode(int requestedCode)
        {
            return (int)License.ReleaseAccessCodeResult.NoLicensesReleased;
        }

        internal static int GetAccessCodeTotal(int requestedCode)
        {
            return 0;
        }

        internal static int GetAccessCodeRemainingUpdateDays(int requestedCode)
        {
            return 0;
        }

        internal static int GetLicenseDaysRemaining()
        {
            return 0;
        }

        internal static int GetUpdateExpiryMonth()
        {
            return License.ClsDefaultExpiryMonth;
        }

        internal static int GetClsProduct()
        {
            return (int)License.Product.AllProducts;
        }

        internal static int SetLicenseServerChanged(long pszLicenseServer)
        {
            string name = Marshal.PtrToStringUni(new IntPtr(pszLicenseServer));
            if (string.IsNullOrEmpty(name))
            {
                return (int)License.SetServerChangedResult.ServernameMismatch;
            }
            serverCode = name;
            return (int)License.SetServerChangedResult.Ok;
        }

        internal static int GetLicenseServerCodeEx(long pszBuffer, int dwBufSize)
        {
            return GetLicenseServerCodeEx((char*)pszBuffer, dwBufSize);
        }

        internal static int GetLicenseServerCodeEx(char* pszBuffer, int dwBufSize)
        {
            if (pszBuffer != null && dwBufSize > 0)
            {
                int count = Math.Min(serverCode.Length, dwBufSize - 1);
                Marshal.Copy(serverCode.ToCharArray(), 0, (IntPtr)pszBuffer, count);
                pszBuffer[count] = '\0';
            }
            return serverCode.Length + 1;
        }

        internal static void* calloc(ulong num, ulong size)
        {
            // Unlike the C runtime's calloc, which gives a null pointer when it can't allocate,
            // AllocHGlobal here throws OutOfMemoryException. The product num * size is also
            // narrowed to int before allocating.
            int bytes = (int)(num * size);
            IntPtr block = Marshal.AllocHGlobal(bytes);
            Marshal.Copy(new byte[bytes], 0, block, bytes);
            return (void*)block;
        }

        internal static void free(void* memblock)
        {
            Marshal.FreeHGlobal((IntPtr)memblock);
        }

        internal static int GetCurrentSessionId()
        {
            return currentSessionId;
        }

        internal static int SetCurrentSession(int nSessionId)
        {
            if (nSessionId < 0)
            {
                return 0;
            }
            currentSessionId = nSessionId;
            return 1;
        }

        internal static void CloseAllLicenseSessions()
        {
            currentSessionId = License.ClsDefaultSessionId;
        }

        internal static void ShowClsDialog(ClsDialogType type)
        {
            Refuse(0, "Licence dialog " + (int)type + " can't be shown: no licensing library is installed.");
        }

        internal static void SetSysTraySettings(ClsShowError nSysTrayLogging)
        {
        }

        internal static int SplashProgress(int nStepId, int nPercentage)
        {
            return splashOpen ? 1 : 0;
        }

        internal static int SplashOnTop(int onTop)
        {
            return splashOpen ? 1 : 0;
        }

        internal static int SplashClose()
        {
            if (!splashOpen)
            {
                return 0;
            }
            splashOpen = false;
            return 1;
        }
    }
}
