/*
 * Switches every PAM4-capable channel of a module to PAM4 inside one module transaction, so the
 * writes go out together on ExecuteTransaction; other channels are skipped.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000Pam4ModuleExtensionMethods
    {
        public static void EnablePam4(this IM8000Pam4Module module)
        {
            module.BeginTransaction();

            foreach (var channel in module.Channels)
            {
                if (channel is IM8000Pam4Channel pam4Channel)
                {
                    pam4Channel.EnablePam4();
                }
            }

            module.ExecuteTransaction();
        }
    }
}
