// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy), which
// NKBaseSDK.cs uses. There is no Java VM here: an object keeps its class name, and every call into Java throws.
namespace UnityEngine
{
	public class AndroidJavaObject : System.IDisposable
	{
		private readonly string _className;

		public AndroidJavaObject(string className, params object[] args)
		{
			_className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			throw NoJavaVM(methodName);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			throw NoJavaVM(methodName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			throw NoJavaVM(methodName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			throw NoJavaVM(methodName);
		}

		public void Dispose()
		{
		}

		private System.Exception NoJavaVM(string methodName)
		{
			return new System.PlatformNotSupportedException("no Java VM to call " + _className + "." + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}
	}
}
