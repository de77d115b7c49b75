// Stand-in for the UniRate rating plug-in: prints the store page it would open.
using UnityEngine;

public class UniRate
{
    private static readonly UniRate _instance = new UniRate();

    public static UniRate Instance { get { return _instance; } }

    public void RateIfNetworkAvailable()
    {
        Debug.Log("UniRate: would open the store page for " + Application.platform);
    }
}
