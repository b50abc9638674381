using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Runs code that shows windows on a single-threaded apartment thread, as Windows Forms needs. </summary>
    public static class VFApartmentStateControl
    {
        /// <summary> Runs action on this thread where it is STA, else on a new STA thread, and waits for it; its exception is thrown here. </summary>
        public static void EnforceSTA(Action action)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                action();
                return;
            }
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            error?.Throw();
        }
    }
}
