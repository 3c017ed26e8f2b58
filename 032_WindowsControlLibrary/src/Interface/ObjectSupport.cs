using System;

namespace WindowsControlLibrary.Interface
{
	/// <summary>Creates objects of modules that the caller does not reference.</summary>
	public static class ObjectSupport
	{
		/// <summary>
		/// Creates an object of the named class with the constructor that takes the arguments.
		/// All modules are built into the program, so the library only says where the class lives.
		/// </summary>
		public static object ObjectLoader(Dlls dll, string className, params object[] args)
		{
			Type t = typeof(ObjectSupport).Assembly.GetType(className, true);
			return Activator.CreateInstance(t, args);
		}
	}
}
