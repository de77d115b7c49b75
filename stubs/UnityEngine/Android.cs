// Stand-in for the Unity Android bridge (JNI): only Settings.Secure's android_id answers,
// with the id the host gives (none by default).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The device's android_id, as the host sets it.</summary>
        public static string AndroidId;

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
