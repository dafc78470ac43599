/*
 * Lets the user pick which data items to print, how many graphs go on a page and whether the
 * display colours are kept. Initialise must run before the dialog is shown, since it fills the
 * list with one adaptor per display item, all checked; once the dialog closes, the caller reads
 * SelectedItems, GraphsPerPage and UseDisplayColors.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DortaTro.Scanner.Graphs;

namespace DortaTro.Scanner.DataDisplay
{
    /// <summary>
    /// Chooses the data items to print, the graphs on each page and whether the display colours
    /// are kept.
    /// </summary>
    public class DataItemChooserDialog : Form
    {
        /// <summary>
        /// DisplayMember shows each entry's DataSourceName, which is the item's name.
        /// </summary>
        private readonly CheckedListBox itemsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "DataSourceName" };
        private readonly NumericUpDown graphsPerPage = new NumericUpDown { Minimum = 1, Maximum = 8, Dock = DockStyle.Right, Width = 50 };
        private readonly CheckBox useDisplayColors = new CheckBox { Text = "Use display colours", Dock = DockStyle.Left, AutoSize = true };

        public DataItemChooserDialog()
        {
            Text = "Print Graphs";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Panel options = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            options.Controls.Add(useDisplayColors);
            options.Controls.Add(new Label { Text = "Graphs per page", Dock = DockStyle.Right, TextAlign = System.Drawing.ContentAlignment.MiddleRight });
            options.Controls.Add(graphsPerPage);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            // The list is added before the two bottom panels; WinForms lays docked controls out
            // from the last added, so the filling list gets whatever height the panels leave.
            Controls.Add(itemsList);
            Controls.Add(options);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public int GraphsPerPage
        {
            get { return (int)graphsPerPage.Value; }
            // Clamped to the control's 1 to 8 range, because NumericUpDown throws on a Value
            // outside Minimum and Maximum; for example 12 becomes 8.
            set { graphsPerPage.Value = System.Math.Max(graphsPerPage.Minimum, System.Math.Min(graphsPerPage.Maximum, value)); }
        }

        public bool UseDisplayColors
        {
            get { return useDisplayColors.Checked; }
        }

        public IEnumerable<IGraphDataSource> SelectedItems
        {
            get
            {
                // CheckedItems holds the adaptors that Initialise added, so the cast to
                // IGraphDataSource holds.
                foreach (IGraphDataSource item in itemsList.CheckedItems)
                {
                    yield return item;
                }
            }
        }

        public void Initialise(DataDisplaySystem displaySystem)
        {
            foreach (DataItem item in displaySystem.DataSource.Items)
            {
                // The true argument starts every item checked, so by default everything is
                // printed.
                itemsList.Items.Add(new GraphDataSourceAdaptor(item), true);
            }
        }
    }
}
