using TelbeRen.ValiFrame.Base.UserInteraction;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.UserInterface;
using System.Threading;
using System.Windows.Forms;

namespace TelbeRen.ValiFrame.ValiFrameAPI
{
  internal static class GuiThreadHandler
  {
    private static readonly object m_LockObject = new object();
    private static bool IsRunning = false;
    private static readonly EventWaitHandle RunStartedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

    internal static void Start()
    {
      lock (m_LockObject)
      {
        if (IsRunning)
        {
          return;
        }
        Thread guiThread = new Thread(Run)
        {
          Name = "GUI Thread",
          CurrentCulture = Thread.CurrentThread.CurrentCulture,
          CurrentUICulture = Thread.CurrentThread.CurrentUICulture
        };
        guiThread.SetApartmentState(ApartmentState.STA);
        guiThread.Start();

        RunStartedEvent.WaitOne();
        IsRunning = true;
      }
    }

    private static void Run()
    {
      Services.RegisterUserInteraction(new VisualUserInteraction());

      RunStartedEvent.Set();
      // Problem: If the application is still initalising (e.g. GUI Controls not constructed jet) and begin inkoing the GUI with InvokeRequired, this call will be blocked for the remaining time.
      // Workaround: Wait 10 seconds before starting the Application (should be enough ...)
      Thread.Sleep(10000);
      Application.Run();
    }
  }
}
