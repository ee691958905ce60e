// Stand-in for the Frankfort threading plug-in (Loom): StartSingleThread runs its work on a worker thread,
// DispatchToMainThread hands a delegate to the engine stand-in's frame loop (or runs it at once on the main thread).
using System;
using System.Threading;
using UnityEngine;

namespace Frankfort.Threading
{
    public delegate void ThreadDispatchDelegate();
}

public static class Loom
{
    public static Thread StartSingleThread(ThreadStart targetMethod, System.Threading.ThreadPriority priority, bool autoStartThread)
    {
        Host.WorkerStarted();
        var thread = new Thread(() =>
        {
            try
            {
                targetMethod();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Host.WorkerEnded();
            }
        }) { IsBackground = true, Priority = priority };
        if (autoStartThread) thread.Start();
        return thread;
    }

    public static void DispatchToMainThread(Frankfort.Threading.ThreadDispatchDelegate dispatchCall) => DispatchToMainThread(dispatchCall, false, true);

    public static void DispatchToMainThread(Frankfort.Threading.ThreadDispatchDelegate dispatchCall, bool waitForExecution, bool safeMode)
    {
        if (CheckIfMainThread())
        {
            dispatchCall();
            return;
        }
        using var done = new ManualResetEventSlim(false);
        Host.RunOnMainThread(() =>
        {
            try
            {
                dispatchCall();
            }
            finally
            {
                if (waitForExecution) done.Set();
            }
        });
        if (waitForExecution) done.Wait();
    }

    public static bool CheckIfMainThread() => Host.IsMainThread;
}
