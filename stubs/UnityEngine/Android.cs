// Stand-in for the Unity Android bridge (JNI): only Settings.Secure's android_id answers,
// with this device's id: 16 hex digits made at random once per run, unless a test sets another.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The device's android_id.</summary>
        public static string AndroidId = Guid.NewGuid().ToString("N").Substring(0, 16);

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)(object)new AndroidJavaObject();
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            var secure = this is AndroidJavaClass c && c.ClassName == "android.provider.Settings$Secure";
            return secure && methodName == "getString" && (string)args[1] == "android_id" ? (ReturnType)(object)AndroidId : default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject();
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        internal readonly string ClassName;

        public AndroidJavaClass(string className) { ClassName = className; }
    }
}
