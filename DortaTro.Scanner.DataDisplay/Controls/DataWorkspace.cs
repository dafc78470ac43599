/*
 * Shows a session's data items both as a text table and as a grid of graphs, and moves a shared
 * sample cursor through them. Initialise links the control to a controller's display system and
 * data source. After that, a data change runs ShowData, which rebuilds the rows, the playback
 * range, the view mode and the graphs. A display-system property change rebuilds only the part it
 * affects. Every path ends in ShowPosition, which fills in the values at the cursor and sets each
 * graph's sample window. The playback bar and timer only write CursorPosition; the display
 * system's PropertyChanged event carries that change back to ShowPosition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DortaTro.Scanner.Graphs;
using DortaTro.Scanner.Graphs.SimpleClient;

namespace DortaTro.Scanner.DataDisplay.Controls
{
    /// <summary>
    /// Shows the session's data items as text (name, value at the cursor, units) and as graphs, as
    /// the display system's view mode, graph count and columns say, with a playback bar that moves
    /// the cursor through the samples.
    /// </summary>
    public class DataWorkspace : UserControl
    {
        private readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
        private readonly ListView textView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private readonly TableLayoutPanel graphsPanel = new TableLayoutPanel { Dock = DockStyle.Fill };
        private readonly VScrollBar graphsScrollBar = new VScrollBar { Dock = DockStyle.Right };
        /// <summary>
        /// With LargeChange 1, the bar's largest reachable value equals Maximum, so the last sample
        /// can be chosen.
        /// </summary>
        private readonly HScrollBar playbackScrollBar = new HScrollBar { Dock = DockStyle.Fill, LargeChange = 1 };
        private readonly Button playButton = new Button { Dock = DockStyle.Left, Text = "Play", Visible = false };
        private readonly Label positionLabel = new Label { Dock = DockStyle.Right, Width = 140, TextAlign = ContentAlignment.MiddleCenter };
        /// <summary>
        /// Each tick advances the cursor one sample, so playback runs at about ten samples a
        /// second.
        /// </summary>
        private readonly Timer playbackTimer = new Timer { Interval = 100 };
        private readonly List<ScannerAppGraph> graphs = new List<ScannerAppGraph>();
        private DataDisplaySystem displaySystem;
        private ContextMenuStrip graphsContextMenu;

        public DataWorkspace()
        {
            textView.Columns.Add("Name", 120);
            textView.Columns.Add("Value", 60);
            textView.Columns.Add("Units", 40);
            Panel playbackPanel = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            playbackPanel.Controls.Add(playbackScrollBar);
            playbackPanel.Controls.Add(playButton);
            playbackPanel.Controls.Add(positionLabel);
            split.Panel1.Controls.Add(textView);
            split.Panel2.Controls.Add(graphsPanel);
            split.Panel2.Controls.Add(graphsScrollBar);
            Controls.Add(split);
            Controls.Add(playbackPanel);

            // This writes only the display system; the resulting PropertyChanged reaches
            // ShowPosition, which writes the bar back only when the values differ, so the two do
            // not feed each other.
            playbackScrollBar.ValueChanged += delegate { displaySystem.CursorPosition = playbackScrollBar.Value; };
            graphsScrollBar.ValueChanged += delegate { ShowGraphs(); };
            playButton.Click += delegate { SetPlaying(!playbackTimer.Enabled); };
            playbackTimer.Tick += PlaybackTimerTick;
        }

        [DefaultValue(null)]
        public ContextMenuStrip GraphsContextMenu
        {
            get { return graphsContextMenu; }
            set
            {
                graphsContextMenu = value;
                // Graphs that already exist get the new menu here; LayoutGraphs gives later graphs
                // the field's value.
                foreach (ScannerAppGraph graph in graphs)
                {
                    graph.ContextMenuStrip = value;
                }
            }
        }

        private IList<DataItem> Items
        {
            get { return displaySystem.DataSource.Items; }
        }

        /// <summary>
        /// Must be called before the control is used, as displaySystem stays null until then and
        /// every other method reads it.
        /// </summary>
        public void Initialise(DataDisplayController controller)
        {
            displaySystem = controller.DataDisplaySystem;
            split.SplitterDistance = 230;
            controller.DataSource.DataChanged += delegate { ShowData(); };
            displaySystem.PropertyChanged += DisplaySystemPropertyChanged;
            // The play button shows only when the ScrollingPlayback flag is set.
            playButton.Visible = (displaySystem.AvailableFunctionality & AvailableFunctionality.ScrollingPlayback) != 0;
            ShowData();
        }

        private void DisplaySystemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DataViewMode":
                    ShowViewMode();
                    break;
                case "NumberOfGraphs":
                case "GraphColumns":
                    LayoutGraphs();
                    break;
                // Any other property, such as CursorPosition or DataDisplayInterval, needs only
                // the values and graph windows redrawn.
                default:
                    ShowPosition();
                    break;
            }
        }

        private void ShowData()
        {
            // Playback stops first, because the sample count it runs towards may change.
            SetPlaying(false);
            textView.Items.Clear();
            foreach (DataItem item in Items)
            {
                // The value column starts empty; ShowPosition, reached through LayoutGraphs and
                // ShowGraphs, fills it.
                textView.Items.Add(new ListViewItem(new string[] { item.Name, string.Empty, item.Units }));
            }
            // The largest index is the last sample; with no samples the bar stays at 0.
            playbackScrollBar.Maximum = Math.Max(0, displaySystem.DataSource.SampleCount - 1);
            ShowViewMode();
            LayoutGraphs();
        }

        private void ShowViewMode()
        {
            // Both panels are uncollapsed first, so the result depends only on the mode and not on
            // what the previous mode collapsed; TextAndGraph leaves both showing.
            split.Panel1Collapsed = false;
            split.Panel2Collapsed = false;
            split.Panel1Collapsed = displaySystem.DataViewMode == DataViewMode.GraphOnly;
            split.Panel2Collapsed = displaySystem.DataViewMode == DataViewMode.TextOnly;
        }

        private void LayoutGraphs()
        {
            // At least one graph and one column. Columns never exceed the graph count. Rows are
            // the ceiling of count over columns: 5 graphs in 2 columns give (5+1)/2 = 3 rows.
            int count = Math.Max(1, displaySystem.NumberOfGraphs);
            int columns = Math.Max(1, Math.Min(count, displaySystem.GraphColumns));
            int rows = (count + columns - 1) / columns;

            // Layout is suspended while the grid is rebuilt, so the panel lays out once instead of
            // once per added graph.
            graphsPanel.SuspendLayout();
            foreach (ScannerAppGraph graph in graphs)
            {
                // The grid is rebuilt from scratch, so the old graphs are disposed rather than
                // reused.
                graph.Dispose();
            }
            graphs.Clear();
            graphsPanel.ColumnStyles.Clear();
            graphsPanel.RowStyles.Clear();
            graphsPanel.ColumnCount = columns;
            graphsPanel.RowCount = rows;
            for (int column = 0; column < columns; column++)
            {
                graphsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns));
            }
            for (int row = 0; row < rows; row++)
            {
                graphsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            }
            for (int index = 0; index < count; index++)
            {
                ScannerAppGraph graph = new ScannerAppGraph { Dock = DockStyle.Fill, ContextMenuStrip = graphsContextMenu };
                graphs.Add(graph);
                // Graphs fill the grid row by row; with 2 columns, index 4 lands at column 0, row
                // 2.
                graphsPanel.Controls.Add(graph, index % columns, index / columns);
            }
            graphsPanel.ResumeLayout();

            // The scroll bar picks the first item graphed; its largest value shows the last items.
            graphsScrollBar.LargeChange = count;
            // For example, with 10 items and 4 graphs, Maximum is 9 and LargeChange 4, so the top
            // reachable value is 6 and the graphs show items 6 to 9.
            graphsScrollBar.Maximum = Math.Max(0, Items.Count - 1);
            graphsScrollBar.Enabled = Items.Count > count;
            if (!graphsScrollBar.Enabled)
            {
                // When every item fits, the bar is reset so the graphs start at the first item.
                graphsScrollBar.Value = 0;
            }
            ShowGraphs();
        }

        private void ShowGraphs()
        {
            for (int index = 0; index < graphs.Count; index++)
            {
                // Graph n shows the item n places after the bar's value; for example, at value 6
                // with 4 graphs and 9 items, the fourth graph has no item and is hidden.
                int itemIndex = graphsScrollBar.Value + index;
                ScannerAppGraph graph = graphs[index];
                graph.Visible = itemIndex < Items.Count;
                if (itemIndex < Items.Count)
                {
                    graph.DataSource = new GraphDataSourceAdaptor(Items[itemIndex]);
                    // GetGraphPropertiesFor makes the item's properties on first use, so each item
                    // keeps the same properties across layouts.
                    graph.Properties = displaySystem.GetGraphPropertiesFor(Items[itemIndex].Id);
                }
            }
            ShowPosition();
        }

        /// <summary>
        /// Shows the values at the cursor and moves the graphs' window so the cursor stays on show.
        /// </summary>
        private void ShowPosition()
        {
            int sampleCount = displaySystem.DataSource.SampleCount;
            // The cursor is clamped to the recorded range; with no samples the Min gives -1 and
            // the Max lifts that to 0.
            int cursor = Math.Max(0, Math.Min(displaySystem.CursorPosition, sampleCount - 1));
            int interval = Math.Max(1, displaySystem.DataDisplayInterval);
            // The window centres on the cursor but stays inside the data. With 1000 samples and an
            // interval of 100: cursor 500 starts at 450, cursor 980 is held at 899, and cursor 10
            // starts at 0.
            int firstSample = Math.Max(0, Math.Min(cursor - interval / 2, sampleCount - 1 - interval));

            for (int index = 0; index < textView.Items.Count && index < Items.Count; index++)
            {
                textView.Items[index].SubItems[1].Text = Items[index].GetText(cursor);
            }
            // The label counts from 1, so cursor 0 reads "Sample 1 of N".
            positionLabel.Text = sampleCount == 0 ? string.Empty : string.Format("Sample {0} of {1}", cursor + 1, sampleCount);
            if (playbackScrollBar.Value != cursor)
            {
                playbackScrollBar.Value = cursor;
            }
            foreach (ScannerAppGraph graph in graphs)
            {
                graph.FirstSample = firstSample;
                graph.SampleInterval = interval;
                // Passing -1 tells the graphs there is no cursor to mark when nothing is recorded.
                graph.CursorPosition = sampleCount == 0 ? -1 : cursor;
                graph.Invalidate();
            }
        }

        /// <summary>
        /// Redraws the graphs too, so changed graph properties show.
        /// </summary>
        public override void Refresh()
        {
            // ShowPosition runs before the base refresh, so the graphs are invalidated with
            // current windows and properties and then repaint.
            ShowPosition();
            base.Refresh();
        }

        private void SetPlaying(bool playing)
        {
            playbackTimer.Enabled = playing;
            playButton.Text = playing ? "Stop" : "Play";
        }

        private void PlaybackTimerTick(object sender, EventArgs e)
        {
            // The cursor stops on the last sample and playback switches itself off there.
            if (displaySystem.CursorPosition < displaySystem.DataSource.SampleCount - 1)
            {
                displaySystem.CursorPosition++;
            }
            else
            {
                SetPlaying(false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is a component, not a child control, so the base Dispose does not
                // dispose it.
                playbackTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// One data item's graph. Its context menu is the workspace's graphs context menu.
    /// </summary>
    public class ScannerAppGraph : Control
    {
        public ScannerAppGraph()
        {
            // Double buffering with all painting in OnPaint avoids flicker, and ResizeRedraw
            // repaints the whole graph on each resize.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public GraphDataSourceAdaptor DataSource { get; set; }

        public SimpleGraphProperties Properties { get; set; }

        public int FirstSample { get; set; }

        public int SampleInterval { get; set; }

        public int CursorPosition { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DataSource == null || DataSource.SampleCount == 0)
            {
                return;
            }
            // ShowGraphs sets DataSource and Properties together, so Properties is set whenever a
            // DataSource is.
            GraphRenderer renderer = new GraphRenderer(Properties, DataSource, Font);
            renderer.FirstSample = FirstSample;
            renderer.SampleInterval = SampleInterval;
            renderer.CursorPosition = CursorPosition;
            renderer.DrawGraph(e.Graphics, ClientRectangle);

            using (Brush name = new SolidBrush(Properties.GetColor(GraphPropertiesOptions.PlotColor)))
            {
                SizeF nameSize = e.Graphics.MeasureString(DataSource.DataSourceName, Font);
                // The name is right-aligned with a 4-pixel margin: x is the width less the text
                // width less 4.
                e.Graphics.DrawString(DataSource.DataSourceName, Font, name, ClientSize.Width - nameSize.Width - 4, 4);
            }
        }
    }
}
