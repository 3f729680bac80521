// Stand-in for UnityEngine's Android Java bridge, which cannot exist off an Android device.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new PlatformNotSupportedException("Android Java is not available on this platform");
        }

        // No instance can exist, so these are never reached.
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException();
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException();
        public void Call(string methodName, params object[] args) => throw new PlatformNotSupportedException();
        public T CallStatic<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
