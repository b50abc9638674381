using System;
using System.IO;
using CodeMeter;

namespace LicenseExpirationChecker
{
    class EntryPoint
    {
        private static string LogFile = null;

        private const CmAccess.Option NoUserLimitAccessFlag = (CmAccess.Option)0x100;
        private const CmAccess.Option AdditionalSearchAccessFlag = (CmAccess.Option)0x80000;
        private const CmGetInfoOption LicenseEntriesInfoOption = (CmGetInfoOption)58;
        private const CmAccessOption NetworkSearchOption = (CmAccessOption)17;

        static void Log(string line)
        {
            if (string.IsNullOrEmpty(LogFile))
                return;
            File.AppendAllText(LogFile, line + Environment.NewLine);
        }

        private static readonly CodeMeter.Api CmApi = new CodeMeter.Api();

        private static DateTime? TranslateWibuEpochTime(uint wibuEpochTime)
        {
            return (wibuEpochTime == 0) ? null : (DateTime?)(new CodeMeter.CmTime(wibuEpochTime).GetDateTime());
        }

        /// <summary>
        /// This method returns the number of licenses of the specified kind found on the system (conflicting with the given release date),
        /// excluding expired licenses and licenses without a maintenance end.
        /// </summary>
        /// <param name="searchWhere">Where to search (local or network).</param>
        /// <param name="firmCode">Firm code</param>
        /// <param name="groupKey">Group key (compared with the product code of each license).</param>
        /// <param name="releaseDate">Release date</param>
        /// <returns>Number of affected licenses.</returns>
        static int SearchForLicensesWithMatchingKey(CmAccessOption searchWhere, uint firmCode, uint groupKey, DateTime releaseDate)
        {
            var searchLocal = new CmAccess2();
            var licensesAffected = 0;
            searchLocal.Ctrl |= NoUserLimitAccessFlag | AdditionalSearchAccessFlag;
            searchLocal.Credential = new CmCredential();
            searchLocal.FirmCode = firmCode;
            HCMSysEntry hAccessWhereLocal = CmApi.CmAccess2(searchWhere, searchLocal);
            if(hAccessWhereLocal == null)
            {
                Log(String.Format("Could not obtain any handle to any CodeMeter containers when searching {0}.", searchWhere));
                return licensesAffected;
            }
            var localBoxInfo = CmApi.CmGetBoxes(hAccessWhereLocal, 0);
            CmApi.CmRelease(hAccessWhereLocal);
            Log(String.Format("Found {0} containers.", localBoxInfo.Length));
            // iterate over all boxes
            foreach(var bi in localBoxInfo)
            {
                Log(String.Format("Box start: {0}-{1}", bi.BoxMask, bi.SerialNumber));
                searchLocal.BoxMask = bi.BoxMask;
                searchLocal.SerialNumber = bi.SerialNumber;
                hAccessWhereLocal = CmApi.CmAccess2(searchWhere, searchLocal);
                if (hAccessWhereLocal == null)
                {
                    Log("Error: box could not be iterated.");
                    continue;
                }
                var cmItemEntries = CmApi.CmGetInfo(hAccessWhereLocal, LicenseEntriesInfoOption) as CmPiEntryBase[];
                CmApi.CmRelease(hAccessWhereLocal);
                if (cmItemEntries == null)
                {
                    Log("Error: box could not be iterated.");
                    continue;
                }
                foreach (var pe in cmItemEntries)
                {
                    var expirationDate = TranslateWibuEpochTime(pe.ExpirationTimeSecondsSince01_01_2000);
                    var maintenancePeriod = TranslateWibuEpochTime(pe.MaintenancePeriodEndSecondsSince01_01_2000);
                    Log(String.Format("Box item: ProductCode={0} ExpirationDate={1} MaintenanceEndDate={2}", pe.ProductCode, expirationDate, maintenancePeriod));
                    if (pe.ProductCode != groupKey)
                        Log("Item skipped (product code does not match).");
                    else if (expirationDate != null && expirationDate < DateTime.Now)
                        Log("Item skipped (expriration date valid and already expired).");
                    else if (maintenancePeriod == null || maintenancePeriod > releaseDate)
                        Log("Item skipped (maintenance end is null or maintenance end after release date)");
                    else
                    {
                        Log("Item WARNS!");
                        ++licensesAffected;
                    }
                }
            }
            return licensesAffected;
        }

        static void NotifyLossOfFunctionality()
        {
            Console.WriteLine("The release date of this product is past the maintenance end of some of the corresponding licenses.");
            Console.WriteLine("Continuing with the installation might result in loss of functionality in the product.");
            Console.WriteLine("Are you sure you want to continue?");
        }

        public static int Main(string[] args)
        {
            // The arguments are four: first two of them are numeric values corresponding to firm code 
            // and group key of the product, the third one is a parsable DateTime string corresponding to
            // the release date of the product.
            // The last argument (that can be empty) is the file to log data into for debugging
            // purposes.
            uint firmCode, groupKey;
            DateTime releaseDate;
            try
            {
                firmCode = uint.Parse(args[0]);
                groupKey = uint.Parse(args[1]);
                releaseDate = DateTime.Parse(args[2]);
                if (args.Length > 3)
                    LogFile = args[3];
            }
            catch(Exception)
            {
                return -1;
            }
            Log("LicenseExpirationChecker Start...");

            // we start with the licenses on the local machine.
            var licensesAffected = SearchForLicensesWithMatchingKey(CmAccessOption.Local, firmCode, groupKey, releaseDate);
            Log(String.Format("A total of {0} license(s) will be out of maintenance if you install the product with the given release date {1}", licensesAffected, releaseDate));
            if (licensesAffected > 0)
            {
                NotifyLossOfFunctionality();
                return 0;
            }
            var licensesAffectedOnNet = SearchForLicensesWithMatchingKey(NetworkSearchOption, firmCode, groupKey, releaseDate);
            Log(String.Format("A total of {0} license(s) will be out of maintenance if you install the product with the given release date {1}", licensesAffectedOnNet, releaseDate));
            if (licensesAffectedOnNet > 0)
            {
                NotifyLossOfFunctionality();
            }
            return 0;
        }
    }
}
