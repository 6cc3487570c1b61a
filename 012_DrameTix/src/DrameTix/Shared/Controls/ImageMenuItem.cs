/*
 * Measures and draws the item itself: a 22-pixel column at the left holds the image, and the text
 * starts after it. Both measuring and drawing test Text against "-", so a separator gets a 7-pixel
 * height and a line through its middle.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace DrameTix.Shared.Controls
{
	/// <summary>
	/// An owner-drawn menu item that shows an image of an image list beside its text. The text
	/// "-" makes it a separator line.
	/// </summary>
	public class ImageMenuItem : MenuItem
	{
		private const int ImageMargin = 22;

		private ImageList imageList;

		private int imageIndex = -1;

		public ImageList ImageList
		{
			get
			{
				return this.imageList;
			}
			set
			{
				this.imageList = value;
			}
		}

		public int ImageIndex
		{
			get
			{
				return this.imageIndex;
			}
			set
			{
				this.imageIndex = value;
			}
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			if (this.Text == "-")
			{
				e.ItemHeight = 7;
				e.ItemWidth = ImageMargin;
				return;
			}
			SizeF size = e.Graphics.MeasureString(this.Text, SystemInformation.MenuFont);
			// Width is margin plus text plus 8. Text 50.6 wide gives 22 + 50 + 8 = 80. Text 13.8
			// high gives max(20, 17) = 20.
			e.ItemWidth = ImageMargin + (int)size.Width + 8;
			e.ItemHeight = Math.Max(20, (int)size.Height + 4);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// A disabled item is never highlighted, even when selected.
			bool selected = this.Enabled && (e.State & DrawItemState.Selected) != 0;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);
			if (this.Text == "-")
			{
				int y = e.Bounds.Top + e.Bounds.Height / 2;
				e.Graphics.DrawLine(SystemPens.ControlDark, e.Bounds.Left + ImageMargin, y, e.Bounds.Right - 2, y);
				return;
			}
			// An index outside the list draws no image, but the text still starts after the
			// margin.
			if (this.imageList != null && this.imageIndex >= 0 && this.imageIndex < this.imageList.Images.Count)
			{
				// The image is drawn 3 pixels in and centred vertically: a 16-pixel image in a
				// 20-pixel row starts 2 pixels down.
				this.imageList.Draw(e.Graphics, e.Bounds.Left + 3, e.Bounds.Top + (e.Bounds.Height - this.imageList.ImageSize.Height) / 2, this.imageIndex);
			}
			using (StringFormat format = new StringFormat())
			{
				format.LineAlignment = StringAlignment.Center;
				// An ampersand underlines the letter after it instead of being printed.
				format.HotkeyPrefix = HotkeyPrefix.Show;
				Brush brush = !this.Enabled ? SystemBrushes.GrayText : (selected ? SystemBrushes.HighlightText : SystemBrushes.MenuText);
				e.Graphics.DrawString(this.Text, SystemInformation.MenuFont, brush, new RectangleF(e.Bounds.Left + ImageMargin, e.Bounds.Top, e.Bounds.Width - ImageMargin, e.Bounds.Height), format);
			}
		}
	}
}
