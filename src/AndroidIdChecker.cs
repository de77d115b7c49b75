/*
 * Reads this device's Android ID through the Java bridge when Start runs, then loads the TextAsset
 * resource "AndroidIds" one ID per line into a static list. Valid checks the device ID against
 * that list without regard to case or surrounding spaces. The object survives scene loads.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class AndroidIdChecker : MonoBehaviour
{
    private static List<string> _validIds = new List<string>();
    private static string _deviceId = string.Empty;

    public static bool Valid
    {
        // An empty ID counts as valid, and so does the state before Start has run.
        get { return string.IsNullOrEmpty(_deviceId) || _validIds.Contains(_deviceId.Trim().ToLower()); }
    }

    public void Start()
    {
        using (var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (var resolver = activity.Call<AndroidJavaObject>("getContentResolver"))
                {
                    using (var secureClass = new AndroidJavaClass("android.provider.Settings$Secure"))
                    {
                        _deviceId = secureClass.CallStatic<string>("getString", resolver, "android_id");
                    }
                }
            }
        }

        GameObject.DontDestroyOnLoad(gameObject);
        var txt = Resources.Load("AndroidIds", typeof(TextAsset)) as TextAsset;
        var stream = new MemoryStream(txt.bytes);
        var reader = new StreamReader(stream);
        var androidId = reader.ReadLine();
        // Reading stops at the first empty line, so IDs listed after a blank line are never
        // loaded.
        while (!string.IsNullOrEmpty(androidId))
        {
            _validIds.Add(androidId.Trim().ToLower());
            androidId = reader.ReadLine();
        }
   }

}
