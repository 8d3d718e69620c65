// Stand-in for small Unity types src names: TouchPhase, VerticalWrapMode, TouchScreenKeyboard, UIVertex, the
// Android Java bridge (no Java runtime here), and the enums that give the UnityEngine.Rendering and
// UnityEngine.SceneManagement namespaces.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum VerticalWrapMode { Truncate, Overflow }

    public class TouchScreenKeyboard
    {
        public string text { get; set; } = "";
        public bool active { get; set; }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    // there is no Java runtime outside Android: creating a Java object fails as a missing class does
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) =>
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className + " (no Java runtime here)");
        public void Call(string methodName, params object[] args) => throw new AndroidJavaException(methodName);
        public T Call<T>(string methodName, params object[] args) => throw new AndroidJavaException(methodName);
        public void CallStatic(string methodName, params object[] args) => throw new AndroidJavaException(methodName);
        public T CallStatic<T>(string methodName, params object[] args) => throw new AndroidJavaException(methodName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
}
