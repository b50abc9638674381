/*
 * Puts a configurable memory module into the memory configuration a feature needs: both
 * interference methods select INT and the modulated-clock method selects MOD.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000ConfigurableMemoryModuleExtensionMethods
    {
        public static void EnableSinusoidalInterference(this IM8000ConfigurableMemoryModule module) => EnableInterference(module);
        public static void EnableRandomInterferenceInterference(this IM8000ConfigurableMemoryModule module) => EnableInterference(module);

        private static void EnableInterference(IM8000ConfigurableMemoryModule module)
        {
            // The current value is read first and written only when it differs, so repeated calls
            // send no redundant set; sinusoidal and random interference share this path and need
            // the same INT setting.
            if (module.MemoryConfiguration.Get() != M8000MemoryConfigurationE.INT)
                module.MemoryConfiguration.Set(M8000MemoryConfigurationE.INT);
        }

        public static void EnableModulatedClockAndInterference(this IM8000ConfigurableMemoryModule module) => EnableModulatedClockAndInterferenceSource(module);

        private static void EnableModulatedClockAndInterferenceSource(IM8000ConfigurableMemoryModule module)
        {
            if (module.MemoryConfiguration.Get() != M8000MemoryConfigurationE.MOD)
                module.MemoryConfiguration.Set(M8000MemoryConfigurationE.MOD);
        }
    }
}
