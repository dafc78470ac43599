using System;
using System.Windows.Forms;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// The list view of the files lists; it also tells when its rows are scrolled.
    /// </summary>
    public class FilesListView : ListView
    {
        private const int WM_HSCROLL = 0x114;
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;

        public event EventHandler Scroll;

        public string FixedStringForLastItem { get; set; }

        public SortOrder Order { get; set; }

        public int SortColumn { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if ((m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL) && Scroll != null)
            {
                Scroll(this, EventArgs.Empty);
            }
        }
    }
}
