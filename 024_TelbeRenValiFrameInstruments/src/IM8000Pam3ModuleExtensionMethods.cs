/*
 * Switches every PAM3-capable channel of a module to PAM3 inside one module transaction, so the
 * writes go out together on ExecuteTransaction; other channels are skipped.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000Pam3ModuleExtensionMethods
    {
        public static void EnablePam3(this IM8000Pam3Module module)
        {
            module.BeginTransaction();

            foreach (var channel in module.Channels)
            {
                if (channel is IM8000Pam3Channel pam3Channel)
                {
                    pam3Channel.EnablePam3();
                }
            }

            module.ExecuteTransaction();
        }
    }
}
