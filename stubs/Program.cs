// Stand-in for the ERP host's start, not the host itself: it opens the SQLite database, declares
// the license codes in metadata, calls the script's main and prints the infolog.
namespace Dynamics.AX.Application
{
    using System;
    using Microsoft.Dynamics.Ax.Xpp;

    public static class Program
    {
        private const string Usage = "usage: LACCustomScript --db FILE [--license-code NAME=ID]...";

        public static int Main(string[] _args)
        {
            string databaseFile = null;
            System.Collections.Generic.Dictionary<string, int> licenseCodes = new System.Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            for (int i = 0; i + 1 < _args.Length; i += 2)
            {
                string[] licenseCode = _args[i + 1].Split('=');
                int id;

                if (_args[i] == "--db")
                {
                    databaseFile = _args[i + 1];
                }
                else if (_args[i] == "--license-code" && licenseCode.Length == 2 && int.TryParse(licenseCode[1], out id))
                {
                    licenseCodes[licenseCode[0]] = id;
                }
                else
                {
                    databaseFile = null;
                    break;
                }
            }

            if (databaseFile == null || _args.Length % 2 != 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            int exitCode = 0;
            Dictionary.licenseCodes = licenseCodes;

            try
            {
                ManagedSessionState.Open(databaseFile);
                LACCustomScript_RemoveLACLicenseCode.main(new Args());
            }
            catch (Exception ex)
            {
                ManagedSessionState.AddToInfolog("Error", ex.GetBaseException().Message);
                exitCode = 1;
            }
            finally
            {
                ManagedSessionState.connection?.Dispose();
            }

            foreach (string line in ManagedSessionState.infolog)
            {
                Console.WriteLine(line);
            }

            return exitCode;
        }
    }
}
