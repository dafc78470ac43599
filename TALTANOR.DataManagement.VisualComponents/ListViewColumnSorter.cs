using System;
using System.Collections;
using System.Windows.Forms;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Orders list view rows by the text of one column: numbers and dates by value, other text
    /// ignoring case. Order None keeps the rows as they are.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
            {
                return 0;
            }

            string textX = ((ListViewItem)x).SubItems[SortColumn].Text;
            string textY = ((ListViewItem)y).SubItems[SortColumn].Text;
            long numberX, numberY;
            DateTime dateX, dateY;
            int result;

            if (long.TryParse(textX, out numberX) && long.TryParse(textY, out numberY))
            {
                result = numberX.CompareTo(numberY);
            }
            else if (DateTime.TryParse(textX, out dateX) && DateTime.TryParse(textY, out dateY))
            {
                result = dateX.CompareTo(dateY);
            }
            else
            {
                result = string.Compare(textX, textY, StringComparison.CurrentCultureIgnoreCase);
            }

            return Order == SortOrder.Ascending ? result : -result;
        }
    }
}
