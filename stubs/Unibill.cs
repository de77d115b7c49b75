// Stand-in for the Unibill billing plug-in. The store gets ready on a later frame, as a store
// does; restoring finds nothing, since every item is unpaid here.
using System;
using UnityEngine;

public enum UnibillState
{
    SUCCESS
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;

    /// <summary>How many restores the store was asked for.</summary>
    public static int RestoreRequests { get; private set; }

    public static void Initialise()
    {
        Engine.nextFrame.Add(() => onBillerReady?.Invoke(UnibillState.SUCCESS));
    }

    public static void restoreTransactions()
    {
        RestoreRequests++;
        Debug.Log("Unibill: no transactions to restore");
    }
}
