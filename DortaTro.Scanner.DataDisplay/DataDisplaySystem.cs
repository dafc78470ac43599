using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DortaTro.Scanner.DataDisplay.Controls;
using DortaTro.Scanner.Graphs.SimpleClient;

namespace DortaTro.Scanner.DataDisplay
{
    public enum DataViewMode
    {
        TextOnly,
        GraphOnly,
        TextAndGraph
    }

    [Flags]
    public enum AvailableFunctionality
    {
        None = 0,
        ScrollingPlayback = 1
    }

    /// <summary>
    /// A graph's properties for one data item, by its id.
    /// </summary>
    public class DataItemGraphProperties : SimpleGraphProperties
    {
        public DataItemGraphProperties(DataDisplaySystem displayProperties, int dataItemId)
            : base(displayProperties.SharedGraphProperties)
        {
        }
    }

    /// <summary>
    /// The display settings of a session: view mode, graph layout, playback cursor and the graph
    /// properties. Each change raises PropertyChanged with the property's name.
    /// </summary>
    public class DataDisplaySystem : INotifyPropertyChanged
    {
        private readonly Dictionary<int, DataItemGraphProperties> graphProperties = new Dictionary<int, DataItemGraphProperties>();
        private readonly SharedGraphProperties sharedGraphProperties;
        private AvailableFunctionality availableFunctionality;
        private DataViewMode dataViewMode = DataViewMode.TextAndGraph;
        private int numberOfGraphs = 4;
        private int graphColumns = 1;
        private int dataDisplayInterval = 100;
        private int cursorPosition;

        public DataDisplaySystem()
        {
            sharedGraphProperties = CreateSharedGraphProperties();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SharedGraphProperties SharedGraphProperties
        {
            get { return sharedGraphProperties; }
        }

        public StaticDisplayData DataSource { get; internal set; }

        public AvailableFunctionality AvailableFunctionality
        {
            get { return availableFunctionality; }
            set { availableFunctionality = value; OnPropertyChanged("AvailableFunctionality"); }
        }

        public DataViewMode DataViewMode
        {
            get { return dataViewMode; }
            set { dataViewMode = value; OnPropertyChanged("DataViewMode"); }
        }

        public int NumberOfGraphs
        {
            get { return numberOfGraphs; }
            set { numberOfGraphs = value; OnPropertyChanged("NumberOfGraphs"); }
        }

        public int GraphColumns
        {
            get { return graphColumns; }
            set { graphColumns = value; OnPropertyChanged("GraphColumns"); }
        }

        /// <summary>
        /// The number of sample steps across a graph's width.
        /// </summary>
        public int DataDisplayInterval
        {
            get { return dataDisplayInterval; }
            set { dataDisplayInterval = value; OnPropertyChanged("DataDisplayInterval"); }
        }

        /// <summary>
        /// The sample shown as text and marked by the graphs' cursor.
        /// </summary>
        public int CursorPosition
        {
            get { return cursorPosition; }
            set { cursorPosition = value; OnPropertyChanged("CursorPosition"); }
        }

        /// <summary>
        /// Made on first use, so properties made after a file is loaded get that file's markers.
        /// </summary>
        public DataItemGraphProperties GetGraphPropertiesFor(int dataItemId)
        {
            DataItemGraphProperties properties;
            if (!graphProperties.TryGetValue(dataItemId, out properties))
            {
                properties = CreateDataItemGraphProperties(this, dataItemId);
                graphProperties.Add(dataItemId, properties);
            }
            return properties;
        }

        public void ClearGraphsProperties()
        {
            graphProperties.Clear();
        }

        public void ResetPlaybackOnLoad()
        {
            CursorPosition = 0;
        }

        protected virtual SharedGraphProperties CreateSharedGraphProperties()
        {
            return new SharedGraphProperties();
        }

        protected virtual DataItemGraphProperties CreateDataItemGraphProperties(DataDisplaySystem displayProperties, int dataItemId)
        {
            return new DataItemGraphProperties(displayProperties, dataItemId);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Makes a session's display system and its one data source, and shows the graph properties.
    /// </summary>
    public class DataDisplayController
    {
        public event EventHandler ExitedDataDisplay;

        public DataDisplaySystem DataDisplaySystem { get; private set; }

        public StaticDisplayData DataSource { get; private set; }

        public virtual void Initialise()
        {
            DataDisplaySystem = CreateDisplaySystem();
            DataSource = new StaticDisplayData();
            DataDisplaySystem.DataSource = DataSource;
        }

        protected virtual DataDisplaySystem CreateDisplaySystem()
        {
            return new DataDisplaySystem();
        }

        /// <summary>
        /// int.MinValue shows the properties shared by all graphs, any other id one graph's.
        /// </summary>
        public void ShowPropertiesDialog(Control owner, DataDisplaySystem displaySystem, int dataItemId)
        {
            using (GraphPropertiesDialog dialog = new GraphPropertiesDialog(displaySystem, dataItemId))
            {
                dialog.ShowDialog(owner);
            }
        }
    }

    /// <summary>
    /// Base of the display library's user interface, with the message box it shows.
    /// </summary>
    public class UIBase
    {
        public static class MessageBoxProvider
        {
            public static DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                return MessageBox.Show(text, caption, buttons, icon);
            }

            public static DialogResult ShowMessageBox(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                return MessageBox.Show(text, Application.ProductName, buttons, icon);
            }
        }
    }
}
