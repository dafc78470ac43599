using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace TALTANOR.Common
{
	/// <summary>
	/// One PrintDialog is kept per instance, so the printer chosen is remembered between prints.
	/// </summary>
	public class Print
	{
		#region Private Member Variables
		/*------------------------------ Member Variables ---------------------*/
		private PrintDocument    _doc;
		private PrintDialog      _printDlgSettings;
		private Image                   _image;
		#endregion
		
		#region Functions
		public Print()
		{
			_printDlgSettings = new PrintDialog();
		}
		
		public void PrintImage (Image image)
		{
			_doc = new PrintDocument();
			_doc.PrintPage += new PrintPageEventHandler(doc_PrintImage);
			_image = image;
			// Set before the dialog opens, so the user can still change the orientation.
			if(image.Width > image.Height)
			{
				_doc.DefaultPageSettings.Landscape = true;
			}
			_printDlgSettings.Document = _doc;
			if(_printDlgSettings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				_doc.Print();
			}
		}
		#endregion
		#region Printing Delegate Methods
		// Print the image w.r.t. Page Orientation
		private void doc_PrintImage ( Object sender, PrintPageEventArgs e)
		{
			Image contents = _image;
			// The side that the margins cut most sets the scale of the other, so the aspect ratio is
			// kept. A 2000×1000 image on 650×900 margins is drawn at 650×325 from the page corner.
			// Smaller images are drawn at their own pixel size.
			int fitWidth = contents.Size.Width > e.MarginBounds.Width ? e.MarginBounds.Width : _image.Size.Width;
			int fitHeight = contents.Size.Height > e.MarginBounds.Height ? e.MarginBounds.Height : _image.Size.Height;      
			if (fitWidth * contents.Size.Height > fitHeight * contents.Size.Width)
				fitWidth = contents.Size.Width * fitHeight / contents.Size.Height;
			else
				fitHeight = contents.Size.Height * fitWidth / contents.Size.Width;
			Size scaledSize = new Size(fitWidth, fitHeight);
			Rectangle imageBound = new Rectangle(Point.Empty, scaledSize);
			if(fitWidth != contents.Size.Width || fitHeight != contents.Size.Height)
			{
				// Built at the size it is drawn at: in landscape the margins are already those of the
				// turned page.
				contents = contents.GetThumbnailImage(fitWidth, fitHeight, null, System.IntPtr.Zero);
			}
			e.Graphics.DrawImage (contents, imageBound);
			if (contents != _image)
				contents.Dispose();
		}
		#endregion	
	}
}
