/*
 * Holds the product number, identifier, serial number, software version and nested subcomponents
 * of a module, parsed with Json.NET from the module's JSON details text. JSON members without a
 * matching property are skipped.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    [JsonObject]
    class M8000ModuleInformation
    {
        public string ProductNumber { get; set; }

        public string Identifier { get; set; }

        public string SerialNumber { get; set; }

        public string SoftwareVersion { get; set; }

        public List<M8000ModuleInformation> Subcomponents { get; set; } = new List<M8000ModuleInformation>();

        public static M8000ModuleInformation FromM8000JsonModuleInformation(string jsonSystemInformationDetails)
        {
            return JsonConvert.DeserializeObject<M8000ModuleInformation>(jsonSystemInformationDetails);
        }
    }
}
