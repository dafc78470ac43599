/*
 * Prints a WinForms control by rendering it into a bitmap the size of the control, using the given
 * area as target bounds, and then drawing that bitmap unscaled at the page origin.
 */
using System.Drawing;
using System.Windows.Forms;
using TALTANOR.PrintService.Interface;

namespace DortaTro.ScannerDataViewer.Printing
{
	class ControlPageRenderer : IPageRenderer
	{
		public ControlPageRenderer(Control control)
		{
			this.control = control;
		}

		public bool UseScaling
		{
			get { return true; }
		}

		public Rectangle ImageSize
		{
			get { return this.control.ClientRectangle; }
		}

		public void Draw(Graphics graphics, Rectangle area)
		{
			using (Bitmap bitmap = new Bitmap(this.control.Width, this.control.Height))
			{
				this.control.DrawToBitmap(bitmap, area);
				graphics.DrawImageUnscaled(bitmap, 0, 0);
			}
		}

		private Control control;
	}
}
