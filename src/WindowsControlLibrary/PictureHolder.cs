/*
 * Keeps a picture as the raw bytes of an image file and shows it zoomed in a PictureBox that fills
 * the control. Setting ImageData decodes the bytes. A click on an unprotected control lets the
 * user pick a file whose bytes replace them, and then raises ContentChanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Shows a picture kept as the bytes of an image file (ImageData); a click while unprotected
	/// lets the user load another picture.
	/// </summary>
	public class PictureHolder : UserControl, IProtectableControl
	{
		private readonly PictureBox pictureBox;
		private byte[] imageData;

		public event EventHandler ContentChanged;

		public PictureHolder()
		{
			pictureBox = new PictureBox();
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox.Click += new EventHandler(pictureBox_Click);
			Controls.Add(pictureBox);
		}

		public bool Protected { get; set; }

		public string Title { get; set; }

		public byte[] ImageData
		{
			get { return imageData; }
			set
			{
				imageData = value;
				// Null or empty bytes clear the picture instead of being decoded. The stream stays
				// open because an Image made by Image.FromStream needs its stream while it lives.
				pictureBox.Image = (value == null || value.Length == 0) ? null : Image.FromStream(new MemoryStream(value));
			}
		}

		private void pictureBox_Click(object sender, EventArgs e)
		{
			if (Protected) return;
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Title = Title;
				ofd.Filter = "Bilder|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
				// Cancelling the dialog keeps the old picture and raises no ContentChanged.
				if (ofd.ShowDialog() != DialogResult.OK) return;
				ImageData = File.ReadAllBytes(ofd.FileName);
			}
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}
	}
}
