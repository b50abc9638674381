/*
 * Parses exactly two command-line flags, one choosing the application (K0 or K1) and one turning
 * floating license support on or off. It then sets the global product group and saves the floating
 * license state through the feature manager. Invalid arguments print the usage text, and nothing
 * is saved.
 */
namespace FloatingLicenseConfigurator
{
    using System.Linq;

    using TelbeRen.ValiFrame.Base;

    internal class Program
    {
        private const string Enable = "--enable";

        private const string Disable = "--disable";

        private const string K0 = "--k0";

        private const string K1 = "--k1";



        private static void Main(string[] args)
        {
            if (!HasCorrectArguments(args))
            {
                ShowProgramUsage();
                return;
            }

            ProgramInformation.ProductGroup = GetProductGroup(args);
            VFFeatureManager.SaveFloatingLicenseState(IsEnabled(args));
        }



        private static ProductGroupE GetProductGroup(string[] args)
        {
            // After validation, the absence of --k1 means --k0 was given.
            if (!args.Contains(K1))
            {
                return ProductGroupE.K0;
            }
            else
            {
                return ProductGroupE.K1;
            }
        }



        private static bool IsEnabled(string[] args)
        {
            // Validation guarantees exactly one of --enable or --disable, so the absence of
            // --enable means disabled.
            return args.Contains(Enable);
        }



        private static bool HasCorrectArguments(string[] args)
        {
            if (args.Length == 2)
            {
                if (args.All(a => a == Enable || a == Disable || a == K0 || a == K1))
                {
                    // Together with the next check, this rejects pairs from a single group, for
                    // example "--enable --disable" or "--k0 --k0".
                    if (!args.All(a => a == Enable || a == Disable))
                    {
                        if (!args.All(a => a == K0 || a == K1))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }



        private static void ShowProgramUsage()
        {
            System.Console.WriteLine("USAGE:");
            System.Console.WriteLine("                [--k0|--k1]: Defines the application.");
            System.Console.WriteLine("       [--enable|--disable]: Enables or disables floating license support.");
        }
    }
}
