// Stand-in for the Google Play Games Java wrappers: no JVM here, so a wrapper never holds a Java object.
using System;

namespace Google.Developers
{
	public class JavaObjWrapper
	{
		public JavaObjWrapper()
		{
		}

		public JavaObjWrapper(IntPtr rawObject)
		{
		}

		protected void CreateInstance(string clsName, params object[] args)
		{
		}
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result { }

	public class GoogleApiClient : global::Google.Developers.JavaObjWrapper { }
}
