using System.Windows.Forms;

namespace FormularModul
{
	/// <summary>A wrapper that stands for a Windows form.</summary>
	public interface INativeForm
	{
		Form NativeForm { get; }
	}
}
