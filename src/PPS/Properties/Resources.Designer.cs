namespace PPS.Properties
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Stark typisierte Ressourcenklasse für Bilder und Zeichenfolgen.
	/// </summary>
	[System.Diagnostics.DebuggerNonUserCode]
	[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager manager = new ResourceManager("PPS.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static Bitmap AGZeitleiste
		{
			get
			{
				object obj = ResourceManager.GetObject("AGZeitleiste", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap Logo_32_32
		{
			get
			{
				object obj = ResourceManager.GetObject("Logo_32_32", resourceCulture);
				return (Bitmap)obj;
			}
		}
	}
}
