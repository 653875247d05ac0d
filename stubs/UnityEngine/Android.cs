// Stand-in for the Unity engine's Android bridge and, behind currentActivity, for the Java ad SDK (not their
// code). Off Android the activity is null. On Android each call is printed; UChannel answers the channel the
// host was started with and the is...Hide queries answer false. It calls nothing back by itself: the host sends
// the SDK's callbacks to the object named "SDKManager".
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args)
        {
            Engine.Log("android " + methodName + string.Concat(args.Select(a => " " + (a is Array list ? string.Join(",", list.Cast<object>()) : a))));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return methodName == "UChannel" ? (T)(object)Engine.AndroidChannel : default;
        }

        public void Dispose() { }

        public override string ToString()
        {
            return "activity";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName)
        {
            return Application.platform == RuntimePlatform.Android && fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject() : default;
        }
    }
}
