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

		/// <summary>
		/// Creates an object of the named class from a plugin file (loaded into the program's own
		/// application domain), or null when the file holds no such class.
		/// </summary>
		public static object LoadDLLFromPathWithoutAppDomain(string path, string className)
		{
			return System.Reflection.Assembly.LoadFrom(path).CreateInstance(className);
		}

		/// <summary>Puts a control in the place of another (its parent, bounds, anchor, tab order); the old one leaves.</summary>
		public static void SwapControls(System.Windows.Forms.Control alt, System.Windows.Forms.Control neu)
		{
			System.Windows.Forms.Control parent = alt.Parent;
			neu.Bounds = alt.Bounds;
			neu.Anchor = alt.Anchor;
			neu.Dock = alt.Dock;
			neu.TabIndex = alt.TabIndex;
			if (parent != null)
			{
				int index = parent.Controls.GetChildIndex(alt);
				parent.Controls.Remove(alt);
				parent.Controls.Add(neu);
				parent.Controls.SetChildIndex(neu, index);
			}
		}

		/// <summary>Calls the named static method of the named class with the arguments.</summary>
		public static object InvokeStaticMethod(Dlls dll, string className, string methodName, params object[] args)
		{
			Type t = typeof(ObjectSupport).Assembly.GetType(className, true);
			try
			{
				return t.InvokeMember(methodName, System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, null, args);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
