using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs WinForms code on its own STA thread and gives up after a timeout, so a modal dialog
    /// cannot hang the run.
    /// </summary>
    static class Ui
    {
        public static void Run(Action action, int iTimeoutMs = 60000)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(iTimeoutMs))
                throw new TimeoutException("the WinForms test did not end in time");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
