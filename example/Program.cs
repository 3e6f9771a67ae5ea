/*
 * Walks a product's start-up against the licence library. It opens a licence connection, with the
 * first argument as the licence server code when one is given, and prints the result, plus the
 * last error on refusal. It then asks for each later argument that parses as an integer access
 * code, and closes the splash and then the connection.
 */
namespace GalroFen.Example
{
using System;

    // What a product does with LicManaged as it starts.
    // Arguments: [licence server code] [access code ...]
    public static class Program
    {
        public static void Main(string[] args)
        {
            BrandInfo.SplashProgress(1, 10);
            // With no argument, the form without a server code is used; otherwise args[0] goes in
            // with zero for both numeric arguments.
            License.OpenLicenseConnectionResult result = args.Length > 0
                ? License.OpenLicenseConnection2(License.ShowError.Silent, args[0], 0, 0)
                : License.OpenLicenseConnection(License.ShowError.Silent);
            Console.WriteLine("Licence connection: " + result);
            if (result != License.OpenLicenseConnectionResult.Ok)
            {
                Console.WriteLine("Refused: " + License.GetLastClsError());
            }
            string serverCode = License.GetLicenseServerCodeEx();
            Console.WriteLine("Licence server code: " + (serverCode.Length == 0 ? "(none set)" : serverCode));

            BrandInfo.SplashProgress(2, 50);
            // Starts at 1 because args[0] is the server code: arguments "SRV 12 x" ask only for 12
            // and skip x.
            for (int i = 1; i < args.Length; i++)
            {
                int requestedCode;
                if (!int.TryParse(args[i], out requestedCode))
                {
                    Console.WriteLine("Not an access code, skipped: " + args[i]);
                    continue;
                }
                Console.WriteLine("Access code " + requestedCode + ": " + (License.GetAccessCode(requestedCode) ? "granted" : "refused"));
            }

            BrandInfo.SplashProgress(3, 100);
            BrandInfo.SplashClose();
            License.CloseLicenseConnection();
        }
    }
}
