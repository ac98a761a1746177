// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject/AndroidJavaClass for a device with nothing on it:
// a Java object asked for is a blank one, any other value is the default (0, false, null).
namespace UnityEngine
{
	public class AndroidJavaObject : System.IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Blank<T>();
		}

		public T Get<T>(string fieldName)
		{
			return Blank<T>();
		}

		public T GetStatic<T>(string fieldName)
		{
			return Blank<T>();
		}

		public void Dispose()
		{
		}

		private static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject("java.lang.Object");
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}
