using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALTANOR.Viewer.ImageViewer.Properties;
using TALTANOR.PrintService;

namespace TALTANOR.Viewer.ImageViewer
{
	public partial class ImageViewer : Form
	{
        private Image _image;

		public ImageViewer()
		{
			InitializeComponent();

        // Used to set the maximumsize for the ImageViewer form
            this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;

            // Runs after InitializeComponent so these captions replace the ones ApplyResources
            // set.
            UpdateUIText();
		}

        private void UpdateUIText()
        {
            // Resources Localization
             this.Text = Resources.Text_Title;
             tsbExit.Text = Resources.Text_Button_Exit;
             tsbPrint.Text = Resources.Text_Button_Print;
             tsbPrintPreview.Text = Resources.Text_Button_PrintPreview;
        }

        public Image Image
        {
            get
            {
                return _image;
            }

            set
            {
                _image = value;
            }
        }

        /// <summary>
        /// Border is the form size minus the picture panel: frame, title bar and toolbar. Example:
        /// form 300x200 with panel 284x137 gives 16x63, so a 640x480 image asks for 656x543. The
        /// result is still capped by MaximumSize from the constructor.
        /// </summary>
        private void SetDisplaySize(Size imageSize)
        {
            this.SuspendLayout();

            // Resize window to correct size
            int verticalBorderHeight = this.Size.Height - pnlPictureBox.Bounds.Height;
            int horizontalBorderWidth = this.Size.Width - pnlPictureBox.Bounds.Width;

            int wantedWindowHeight = verticalBorderHeight + imageSize.Height;
            int wantedWindowWidth = horizontalBorderWidth + imageSize.Width;

            // Resize ImageDiaplayForm, within MaximumSize (Mono does not hold a form to it)
            this.Size = new Size(Math.Min(wantedWindowWidth, this.MaximumSize.Width), Math.Min(wantedWindowHeight, this.MaximumSize.Height));
            
            
            // Minimum size of form is just the current size of the form, so it is not possible to resize smaller
            int newMinHeight = this.MinimumSize.Height;
            int newMinWidth = this.MinimumSize.Width;
            // The minimum only ever grows, so a second call with a smaller image keeps the larger
            // minimum.
            if (newMinHeight < this.Size.Height)
            {
                newMinHeight = this.Size.Height;
            }
            if (newMinWidth < this.Size.Width)
            {
                newMinWidth = this.Size.Width;
            }
            this.MinimumSize = new Size(newMinWidth, newMinHeight);
            this.ResumeLayout();
        }

        /// <summary>
        /// Displays the specified file.
        /// </summary>
        /// <exception cref="Exception">Occurs if the file can not be displayed.</exception>
        public void Show(string filePath)
        {
			try
			{
                // The window shows a 32-bit copy, which Mono draws (it leaves a 24-bit image read
                // from a file blank); the file is closed once the copy is made.
                using (Image file = Image.FromFile(filePath))
                {
                    _image = new Bitmap(file);
                }
			}
			catch (Exception ex)
			{
				_image = null;
                // The window is not shown and _image stays null; the original error is kept as the
                // inner exception.
                throw new Exception("Cannot display the file " + filePath + "\n", ex);
			}

            pbDisplay.Image = _image;
            SetDisplaySize(_image.Size);
            string fileName = System.IO.Path.GetFileName(filePath);
            // Prepends the file name to the title from the resources.
            this.Text = fileName + " - " + this.Text;
			base.Show();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The Exit button may already have disposed the image before Close raises this again.
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }

            base.OnClosing(e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }

            Close();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintService.PrintService ps = new PrintService.PrintService();
            using (Bitmap bitmap = new Bitmap(pbDisplay.Image))
            {
                ps.PrintBmp(bitmap);
            }
        }

        private void tsbPrintPreview_Click(object sender, EventArgs e)
        {
            PrintService.PrintService ps = new PrintService.PrintService();
            using (Bitmap bitmap = new Bitmap(pbDisplay.Image))
            {
                ps.PrintPreviewBmp(bitmap);
            }
        }
	}
}
