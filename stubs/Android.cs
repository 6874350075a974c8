// Stand-in for the phone's native side (UnityEngine's AndroidJavaClass and AndroidJavaObject):
// the activity prints each call that the game makes to it.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) =>
            Debug.Log("Android: " + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(className + "." + fieldName);
    }
}
