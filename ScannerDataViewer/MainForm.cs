using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Properties = ScannerDataViewer.Properties;
using DortaTro.Scanner.DataDisplay;
using DortaTro.Scanner.DataDisplay.Controls;

namespace DortaTro.ScannerDataViewer
{    
    public partial class MainForm : Form
    {
        private Mutex saveSetting;
        private const int INDEX_OF_FILENAME = 1;
        private const int START_LOCATION_OFFSET = 20;
        private const int DISTANCE_REQUIRED_FROM_BOTTOM_RIGHT_OF_SCREEN = 200;
        private static readonly Point DEFAULT_LOCATION = new Point(30, 30);
        /// <summary>
        /// DataViewMainForm constructor
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            string[] commandLineArgs = Environment.GetCommandLineArgs();
            // Element 0 is the executable path, so index 1 is the first user argument. Only its
            // file name part is kept for the title, so a path ending in run1.dat gives run1.dat.
            if (commandLineArgs.Length > INDEX_OF_FILENAME)
            {
                Properties.Settings.Default.FileName = Path.GetFileName(commandLineArgs[INDEX_OF_FILENAME]);
                UpdateTitle();
            }
        }
        /// <summary>
        /// Subscribes to Dataviewer's events
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">class that contains no event data</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            LoadWindowStartSizeAndLocation();
            
            // The controller is initialised and its settings loaded before the workspace is bound
            // to it.
            controller.Initialise();
            controller.LoadSettings();

            m_dataViewer.Initialise(controller);

            m_dataViewer.GraphsContextMenu = m_graphsContextMenu;

            // Handlers are attached before Run so events it raises reach this form. SetMenuChecks
            // runs first so the View menu already reflects the loaded view mode.
            controller.ExitedDataDisplay += ControllerApplicationClosing;
            controller.DataSource.DataSetAttributesChanged += DataSource_DataSetAttributesChanged;
            controller.DataDisplaySystem.PropertyChanged += DataDisplaySystem_PropertyChanged;
            controller.DataFileLoaded += ControllerDataFileLoaded;

            SetMenuChecks();

            controller.Run();
         }
        /// <summary>
        /// Checks text/graph selected for viewer
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">PropertyChangedEventArgs that contains the event data</param>
        private void DataDisplaySystem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DataViewMode":
                    OnDataViewModeChanged();
                    break;
            }
        }
        /// <summary>
        /// Enables Graphs and to set various properties
        /// </summary>
        /// <param name="sender">an object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void ControllerDataFileLoaded(object sender, EventArgs e)
        {
            // These items start disabled in the designer and are enabled once a file has loaded.
            // Nothing in this form disables them again.
            m_dataViewer.Enabled = true;
            m_printGraphMenuItem.Enabled = true;
            m_graphsPrintPreviewMenuItem.Enabled = true;
            m_textAndGraphsMenuItem.Enabled = true;
            m_textOnlyMenuItem.Enabled = true;
            m_graphsOnlyMenuItem.Enabled = true;
            m_propertiesMenuItem.Enabled = true;
        }
        /// <summary>
        /// On modifying menu(text,graph or both)
        /// </summary>
        private void OnDataViewModeChanged()
        {
            SetMenuChecks();
        }
        /// <summary>
        /// Enabling controller data viewer display options
        /// </summary>
        private void SetMenuChecks()
        {
            // All three items are cleared first so exactly one stays checked. A mode outside the
            // three throws.
            m_textOnlyMenuItem.Checked = m_graphsOnlyMenuItem.Checked = m_textAndGraphsMenuItem.Checked = false;

            switch (controller.DataDisplaySystem.DataViewMode)
            {
                case DataViewMode.TextOnly:
                    m_textOnlyMenuItem.Checked = true;
                    break;

                case DataViewMode.GraphOnly:
                    m_graphsOnlyMenuItem.Checked = true;
                    break;

                case DataViewMode.TextAndGraph:
                    m_textAndGraphsMenuItem.Checked = true;
                    break;

                default:
                    throw new Exception("Unknown view mode selected");
            }
        }
        /// <summary>
        /// Updates the window title from the data set's title
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void DataSource_DataSetAttributesChanged(object sender, EventArgs e)
        {
            string title = controller.DataSource.GetDataSetAttribute("Title");
            // A null or empty title leaves the current window text unchanged.
            if(!string.IsNullOrEmpty(title))
            {
                this.Text = title + " - " + Application.ProductName.ToString();
            }
           
        }
        /// <summary>
        /// Selecting propertiesmenu item from context menu to show propert dialog
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void ContextMenuPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            // SourceControl is the control the menu was opened on. Anything other than a graph
            // makes this a no-op.
            ScannerAppGraph graph = m_graphsContextMenu.SourceControl as ScannerAppGraph;

            if (graph != null)
            {
                controller.ShowPropertiesDialog(graph, controller.DataDisplaySystem, graph.DataSource.DataSourceId);
                m_dataViewer.Refresh();
            }
         }
        /// <summary>
        /// Close the Data Viewer at end of the application
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void ControllerApplicationClosing(object sender, EventArgs e)
        {
            Close();
        }

        
        /// <summary>
        /// Action on load file Menu Item
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void LoadMenuItemClick(object sender, EventArgs e)
        {
           controller.OpenFile();
           UpdateTitle();
        }

        /// <summary>
        /// Action on print graph menu item click
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void PrintGraphMenuItem_Click(object sender, EventArgs e)
        {
            controller.PrintGraphs(this, false);
            m_dataViewer.Refresh();
        }

        /// <summary>
        /// Action on print preview menu item
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void GraphsPrintPreviewMenuItem_Click(object sender, EventArgs e)
        {
            controller.PrintGraphs(this, true);
            m_dataViewer.Refresh();
        }
        /// <summary>
        /// Action on exit menu item
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Action on ChangingDataViewMode menuitem to text only view
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void TextOnlyMenuItem_Click(object sender, EventArgs e)
        {
            controller.DataDisplaySystem.DataViewMode = DataViewMode.TextOnly;
        }

        /// <summary>
        /// Action on ChangingDataViewMode menuitem to Graph only view
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void GraphsOnlyMenuItem_Click(object sender, EventArgs e)
        {
            controller.DataDisplaySystem.DataViewMode = DataViewMode.GraphOnly;
        }

        /// <summary>
        /// Action on ChangingDataViewMode menuitem to Text and Graph view
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void TextAndGraphsMenuItem_Click(object sender, EventArgs e)
        {
            controller.DataDisplaySystem.DataViewMode = DataViewMode.TextAndGraph;
        }

        /// <summary>
        /// Action on properties menu item click from tools
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void PropertiesToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
           
            // Passes int.MinValue where the graph context menu passes the graph's data source id.
            controller.ShowPropertiesDialog(this,controller.DataDisplaySystem,int.MinValue);
            m_dataViewer.Refresh();

        }
        /// <summary>
        /// Help menu item for viewer help
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void HelpContentsMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Properties.Resources.PleaseConsultShopStreamConnectUserSManualForMoreInformation, 
                    Application.ProductName.ToString(), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// about menu item for ShopStreamConnectDataViewer
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutDialog aboutBox = new AboutDialog())
            {
                aboutBox.ShowDialog(this);
            }
        }

        /// <summary>
        /// on dataviewer's closing saving appsettings
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any exception while saving is swallowed so closing always goes ahead.
            try
            {
                SaveSettingsNextStart();
            }
            catch(Exception)
            {
            }
         
        }

        /// <summary>
        /// Performs load file action on form load
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Shown fires once, after Load, when the form is first displayed. The open-file prompt
            // appears only when no samples are loaded yet.
            if (controller.DataSource.SampleCount == 0)
            {
                controller.OpenFile();
                UpdateTitle();
            }
        }
        /// <summary>
        /// Updates the title for the ShopStreamConnectDataViewer
        /// </summary>
        private void UpdateTitle()
        {
            // Uses the file name stored in settings, not the data set's title attribute used by
            // the attributes handler.
            Text = string.Format("{0} - {1}", Properties.Resources.ShopStreamConnectScannerDataViewer, Properties.Settings.Default.FileName);
        }
        /// <summary>
        /// Handles the Load event of the data viewer user control
        /// </summary>
        /// <param name="sender">sender object with event data</param>
        /// <param name="e">empty eventargs</param>
        private void DataViewerLoad(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// On Loading of the mainform saved size and location if any
        /// </summary>
        private void LoadWindowStartSizeAndLocation()
        {
            // Size is taken from settings as read before the reload below.
            Size = Properties.Settings.Default.WindowSize;

            try
            {
                // A named mutex is shared across processes, so instances started together take
                // turns reloading and saving the location, and each one sees the position the
                // previous one stored.
                saveSetting = new Mutex(false, "SaveSetting");
                saveSetting.WaitOne();

                // Reload picks up values another instance saved after this process first read its
                // settings.
                Properties.Settings.Default.Reload();

                if (Properties.Settings.Default.WindowMaximised)
                {
                    WindowState = FormWindowState.Maximized;
                    // While maximised, the location only serves as the restore position, so the
                    // fixed default is used.
                    Location = DEFAULT_LOCATION;
                }
                else
                { 
                    // Settings store the location 20 px up and left of where the window was, so
                    // adding the offset here restores that spot. Saving the shifted point below
                    // makes each further instance open 20 px lower and further right. Example:
                    // stored (100,100) opens at (120,120) and stores (120,120), so the next
                    // instance opens at (140,140).
                    Point startLocation = new Point(Properties.Settings.Default.WindowLocation.X+ START_LOCATION_OFFSET,
                                Properties.Settings.Default.WindowLocation.Y+ START_LOCATION_OFFSET);

                    if (!LocationOnScreenAcceptable(startLocation))
                    {
                        startLocation = DEFAULT_LOCATION;
                    }

                    Location = startLocation;
                    
                    Properties.Settings.Default.WindowLocation = startLocation;
                    Properties.Settings.Default.Save();
                }
            }
            finally
            {
                saveSetting.ReleaseMutex();
            }
        }
        /// <summary>
        /// Saves the ShopStreamConnectDataViewer's size , location and user data file for next start
        /// </summary>
        private void SaveSettingsNextStart()
        {
            // A minimised window matches neither branch, so its position and size are not stored
            // and the last normal values stay. Size is saved only in the normal state, so a
            // maximised size never replaces the restore size.
            if (WindowState == FormWindowState.Maximized)
            {
                Properties.Settings.Default.WindowMaximised = true;
                Properties.Settings.Default.WindowLocation = DEFAULT_LOCATION;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                // Subtracting the offset undoes the shift added at startup, so the next start
                // reopens the window at this position.
                Point newLocation = new Point(Location.X - START_LOCATION_OFFSET, Location.Y - START_LOCATION_OFFSET);

                Properties.Settings.Default.WindowLocation = newLocation;
                Properties.Settings.Default.WindowMaximised = false;
                Properties.Settings.Default.WindowSize = Size;
            }

            controller.SaveSettings();
        }
        /// <summary>
        /// Checks whether dataViewer form size at startup position on screen is acceptable position
        /// </summary>
        /// <param name="startLocation">Dataviewer form startup position</param>
        /// <returns>true if on screen is acceptabe</returns>
        private bool LocationOnScreenAcceptable(Point startLocation)
        {
            // A point passes only if some screen's working area contains it with more than 200 px
            // to that area's right and bottom edges. Example: a 1920×1040 working area at the
            // origin accepts X below 1720 and Y below 840. Otherwise the caller falls back to
            // (30,30).
            bool locationAcceptable = false;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(startLocation))
                {
                    if (screen.WorkingArea.Right > startLocation.X + DISTANCE_REQUIRED_FROM_BOTTOM_RIGHT_OF_SCREEN)
                    {
                        if (screen.WorkingArea.Bottom > startLocation.Y + DISTANCE_REQUIRED_FROM_BOTTOM_RIGHT_OF_SCREEN)
                        {
                            locationAcceptable = true;
                        }
                    }
                }
            }

            return locationAcceptable;
        }
    }
}
