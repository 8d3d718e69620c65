// Stand-in for small Unity types: Input (no touch, no key), TouchPhase, TouchScreenKeyboard, UIVertex, the Android Java bridge (no Java runtime), UnityEngine.Rendering/SceneManagement enums.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // there is no screen, pointer or keyboard here: no touch and no key is ever reported
    public static class Input
    {
        static readonly Touch[] none = new Touch[0];
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => none[index];
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyDown(KeyCode key) => false;
    }
    public enum VerticalWrapMode { Truncate, Overflow }

    public enum TouchScreenKeyboardType { Default }

    // no on-screen keyboard here: an opened keyboard keeps the text it was given and nobody types into it
    public class TouchScreenKeyboard
    {
        public string text { get; set; } = "";
        public bool active { get; set; }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) =>
            new TouchScreenKeyboard { text = text ?? "", active = true };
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
