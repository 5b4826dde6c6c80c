// Stand-in for the Android device at run time: starts the app, then hands each typed line to the main looper until quit.
using System;
using System.Diagnostics;
using System.Threading;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main()
        {
            var looper = new Looper();
            SynchronizationContext.SetSynchronizationContext(looper);
            // The device log: the app's traces are shown
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            looper.Post(_ => Host.Start(), null);
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var typed = line;
                    looper.Post(_ =>
                    {
                        if (Console.IsInputRedirected) Host.Print("> " + typed);
                        Host.Run(typed);
                        // the screen once the work the line started on the main thread is done
                        if (typed.Trim() != "show") looper.Post(__ => Host.PrintTop(), null);
                    }, null);
                }
                looper.Post(_ => Host.Quit(), null);
            }) { IsBackground = true }.Start();
            looper.Loop();
        }
    }
}
