namespace VDA
{
	/// <summary>A dialog that shows a loaded VDA 4905 file.</summary>
	public interface IVDA4905dialog
	{
		void Initialize(IVDAreader vdaReader);
		System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner);
	}
}
