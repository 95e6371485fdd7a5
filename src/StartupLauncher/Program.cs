using System.Threading;

namespace StartupLauncher
{
    /// <summary>
    /// Process entry point: runs the start-up sequence on a single-threaded apartment thread, which
    /// the clipboard and the common dialogs need.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Thread thread = new Thread(ApplicationStarter.RunStartupSequence);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
        }
    }
}
