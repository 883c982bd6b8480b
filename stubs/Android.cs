// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no device. A
// Java object records the calls made on it; a static field reads as its own name, a static call
// makes a new recorded object, and startActivity logs the intent: its action, type and extras.
using System.Collections.Generic;
using UnityEngine;

public class AndroidJavaObject
{
    readonly string description;
    readonly List<string> calls = new List<string>();

    public AndroidJavaObject(string className, params object[] args)
    {
        description = className + (args.Length == 0 ? "" : "(" + string.Join(", ", args) + ")");
    }

    public T Call<T>(string methodName, params object[] args)
    {
        calls.Add(methodName + " " + string.Join(" = ", args));
        return (T)(object)this;
    }

    public void Call(string methodName, params object[] args)
    {
        if (methodName == "startActivity") Debug.Log("startActivity: " + string.Join("; ", ((AndroidJavaObject)args[0]).calls));
    }

    public override string ToString() { return description; }
}

public class AndroidJavaClass : AndroidJavaObject
{
    readonly string className;

    public AndroidJavaClass(string className) : base(className) { this.className = className; }

    public T GetStatic<T>(string fieldName)
    {
        return (T)(typeof(T) == typeof(string) ? fieldName : (object)new AndroidJavaObject(className + "." + fieldName));
    }

    public T CallStatic<T>(string methodName, params object[] args)
    {
        return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
    }
}
