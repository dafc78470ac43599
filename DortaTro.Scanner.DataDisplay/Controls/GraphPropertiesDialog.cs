/*
 * Edits graph properties, either those shared by all graphs or, for one data item's id, that
 * item's colours. The constructor builds one colour button per option and, in shared mode, also
 * the graph count, column and grid controls, all filled from the display system. Nothing is
 * written until OK, when Apply copies the controls' values into the display system; Cancel leaves
 * everything as it was.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DortaTro.Scanner.Graphs;

namespace DortaTro.Scanner.DataDisplay.Controls
{
    /// <summary>
    /// Edits the shared graph properties (colours, number of graphs, columns, grid), or one data
    /// item's graph colours. The changes apply on OK.
    /// </summary>
    internal class GraphPropertiesDialog : Form
    {
        private static readonly GraphPropertiesOptions[] colorOptions =
        {
            GraphPropertiesOptions.CursorColor,
            GraphPropertiesOptions.BackgroundColor,
            GraphPropertiesOptions.PlotColor,
            GraphPropertiesOptions.AxesColor,
            GraphPropertiesOptions.GridLinesColor,
            GraphPropertiesOptions.TriggerFiredMarkerColor
        };

        private readonly Dictionary<GraphPropertiesOptions, Button> colorButtons = new Dictionary<GraphPropertiesOptions, Button>();
        private readonly NumericUpDown numberOfGraphs = new NumericUpDown { Minimum = 1, Maximum = 16 };
        private readonly NumericUpDown graphColumns = new NumericUpDown { Minimum = 1, Maximum = 4 };
        private readonly CheckBox displayGrid = new CheckBox { Text = "Show grid", AutoSize = true };
        private readonly TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Location = new System.Drawing.Point(8, 8) };
        private readonly DataDisplaySystem displaySystem;
        private readonly int dataItemId;

        public GraphPropertiesDialog(DataDisplaySystem displaySystem, int dataItemId)
        {
            this.displaySystem = displaySystem;
            this.dataItemId = dataItemId;
            // int.MinValue marks the shared properties; any other value is a data item id.
            bool shared = dataItemId == int.MinValue;

            // First throws InvalidOperationException if no item has this id, so a per-item dialog
            // needs an id from the current data.
            Text = shared ? "Graph Properties" : "Graph Properties - " + displaySystem.DataSource.Items.First(item => item.Id == dataItemId).Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            foreach (GraphPropertiesOptions option in colorOptions)
            {
                // Each button's BackColor holds the colour until OK, starting from the shared or
                // the item's current colour.
                Button button = new Button { Width = 60, BackColor = shared ? displaySystem.SharedGraphProperties.GetColor(option) : displaySystem.GetGraphPropertiesFor(dataItemId).GetColor(option) };
                button.Click += delegate
                {
                    using (ColorDialog colorDialog = new ColorDialog { Color = button.BackColor })
                    {
                        if (colorDialog.ShowDialog(this) == DialogResult.OK)
                        {
                            button.BackColor = colorDialog.Color;
                        }
                    }
                };
                colorButtons.Add(option, button);
                // A space goes before each capital inside a word, so "TriggerFiredMarkerColor"
                // reads "Trigger Fired Marker Color".
                AddRow(Regex.Replace(option.ToString(), "\\B([A-Z])", " $1"), button);
            }
            if (shared)
            {
                // Clamped to the controls' ranges, because NumericUpDown throws on an out-of-range
                // Value; for example 20 graphs show as 16.
                numberOfGraphs.Value = System.Math.Max(1, System.Math.Min(16, displaySystem.NumberOfGraphs));
                graphColumns.Value = System.Math.Max(1, System.Math.Min(4, displaySystem.GraphColumns));
                displayGrid.Checked = displaySystem.SharedGraphProperties.DisplayGrid;
                AddRow("Number of graphs", numberOfGraphs);
                AddRow("Graph columns", graphColumns);
                // The empty label keeps the check box in the second column with the other inputs.
                AddRow(string.Empty, displayGrid);
            }

            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Apply runs from the click before the button's DialogResult closes the dialog; Cancel
            // never calls Apply.
            okButton.Click += delegate { Apply(shared); };
            // RowCount has already moved past the last AddRow, so the buttons sit in a new bottom
            // row.
            layout.Controls.Add(okButton, 0, layout.RowCount);
            layout.Controls.Add(cancelButton, 1, layout.RowCount);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.Add(layout);
        }

        private void AddRow(string label, Control control)
        {
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            // Advancing RowCount puts the next label and control on the row below.
            layout.RowCount++;
        }

        private void Apply(bool shared)
        {
            foreach (KeyValuePair<GraphPropertiesOptions, Button> colorButton in colorButtons)
            {
                if (shared)
                {
                    // In shared mode every colour is written, changed or not.
                    displaySystem.SharedGraphProperties.SetColor(colorButton.Key, colorButton.Value.BackColor);
                }
                else if (colorButton.Value.BackColor != displaySystem.GetGraphPropertiesFor(dataItemId).GetColor(colorButton.Key))
                {
                    // Only a colour changed here becomes the graph's own; the rest follow the shared ones.
                    displaySystem.GetGraphPropertiesFor(dataItemId).SetColor(colorButton.Key, colorButton.Value.BackColor);
                }
            }
            if (shared)
            {
                displaySystem.SharedGraphProperties.DisplayGrid = displayGrid.Checked;
                // Each setter raises PropertyChanged; a DataWorkspace rebuilds its graph grid for
                // both GraphColumns and NumberOfGraphs, so OK can rebuild it twice.
                displaySystem.GraphColumns = (int)graphColumns.Value;
                displaySystem.NumberOfGraphs = (int)numberOfGraphs.Value;
            }
        }
    }
}
