using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Shows a picture kept as bytes (e.g. a passport photo) under a title.</summary>
	public class PictureHolder : UserControl, IProtectableControl
	{
		private readonly PictureBox bild = new PictureBox();
		private byte[] imageData;

		public PictureHolder()
		{
			bild.Dock = DockStyle.Fill;
			bild.SizeMode = PictureBoxSizeMode.Zoom;
			Controls.Add(bild);
		}

		public string Title { get; set; }

		public bool Protected { get; set; }

		/// <summary>The picture's bytes; null shows none.</summary>
		public byte[] ImageData
		{
			get { return imageData; }
			set
			{
				imageData = value;
				bild.Image = value == null || value.Length == 0 ? null : Image.FromStream(new MemoryStream(value));
			}
		}
	}
}
