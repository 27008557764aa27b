// Stand-in for Unity's bridge to Android's Java classes (AndroidJavaClass, AndroidJavaObject).
// There is no Android runtime here: making one throws, as the game's callers expect a failure to
// be caught.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { throw NoAndroid(className); }
        internal AndroidJavaObject() { }
        internal static Exception NoAndroid(string className) { return new Exception("There is no Android here: cannot reach the Java class " + className); }
        public T Call<T>(string methodName, params object[] args) { throw NoAndroid(methodName); }
        public T GetStatic<T>(string fieldName) { throw NoAndroid(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw NoAndroid(className); }
    }
}
