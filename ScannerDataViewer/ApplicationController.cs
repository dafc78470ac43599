/*
 * Runs the viewer: it registers the data file extensions, loads a recorded file named on the
 * command line or picked in an open dialog, prints chosen graphs, and copies graph display
 * settings to and from the saved user settings. Each load first clears graph properties, playback,
 * the data source and markers, then picks a loader by extension. Each loader assigns the parsed
 * data to the display data, adds trigger and break markers for the formats that carry them, and
 * calls Update. Load failures of the four handled exception types show a message and refresh the
 * emptied views instead of propagating. The casts to ViewerDataDisplaySystem throughout rely on
 * the display system created here.
 */
namespace DortaTro.ScannerDataViewer
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using global::ScannerDataViewer;
    using global::ScannerDataViewer.Properties;
    using global::DortaTro.Scanner.DataDisplay;
    using static global::DortaTro.Scanner.DataDisplay.UIBase;
    using global::AlmeVel.Converter;
    using global::DortaTro.Scanner.Graphs;
    using global::DortaTro.Scanner.Graphs.SimpleClient;
    using global::DortaTro.ScannerDataViewer.DataLoaders;
    using global::DortaTro.ScannerDataViewer.Printing;
    using System.Threading;

    class ApplicationController : DataDisplayController
    {
        /// <summary>
        /// Named, so it is shared by every process using the same name; two viewers starting
        /// together register the extensions one after the other.
        /// </summary>
        private Mutex fileTypeRegisterMutex;
        /// <summary>
        /// Created on the first SaveSettings call and reused by later calls; the name makes it
        /// shared across processes, so viewers write the settings one at a time.
        /// </summary>
        private Mutex saveSetting;
        /// <summary>
        /// Raised only after a file has loaded without one of the handled exceptions.
        /// </summary>
        public event EventHandler DataFileLoaded;

        public override void Initialise()
        {
           
            // Extensions are registered before the base set-up runs.
            MakeFileAssociations();
            base.Initialise();
            
            // Playback is limited to scrolling; this is set once base initialisation has run.
            base.DataDisplaySystem.AvailableFunctionality = AvailableFunctionality.ScrollingPlayback;
        }

        private void MakeFileAssociations()
        {
            try 
            {

                this.fileTypeRegisterMutex = new Mutex(false, "FileTypeRegisterMutex");
                // Blocks until any other process holding the same named mutex releases it.
                this.fileTypeRegisterMutex.WaitOne();
                // These extensions match the cases in LoadDataFile's switch, so a file opened from
                // the shell reaches a loader; keep the two in step.
                FileTypeAssociator.Register(".spm");
                FileTypeAssociator.Register(".spp");
                FileTypeAssociator.Register(".scm");
                FileTypeAssociator.Register(".scs");
                FileTypeAssociator.Register(".scp");
                FileTypeAssociator.Register(".pids");
                FileTypeAssociator.Register(".LCM");
            }
            catch (System.UnauthorizedAccessException )
            {
            }
            finally
            {
                this.fileTypeRegisterMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Every cast to ViewerDataDisplaySystem in this class depends on this override returning
        /// that type.
        /// </summary>
        protected override DataDisplaySystem CreateDisplaySystem()
        {
            return new ViewerDataDisplaySystem();
        }

        public void Run()
        {
            // Element 0 is the program path, so args[1] is the first argument, for example a .scm
            // file passed when the shell opens it by association; further arguments are ignored.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                LoadDataFile(args[1]);
            }

        }
        private void LoadDataFile(string fileName)
        {
            // On a missing file CheckFileExists has already shown its message, and nothing is
            // cleared, so the current data stays on screen.
            if (CheckFileExists(fileName))
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Clear down stuff
                    base.DataDisplaySystem.ClearGraphsProperties();
                    // The old file's state is cleared before the new file loads, so markers and
                    // playback from it cannot carry over.
                    base.DataDisplaySystem.ResetPlaybackOnLoad();
                    base.DataDisplaySystem.DataSource.Clear();
                    ((ViewerDataDisplaySystem)base.DataDisplaySystem).ClearAllMarkers();

                    // Now load the file
                    switch (Path.GetExtension(fileName).ToUpper())
                    {
                        // The extension is upper-cased before matching, so "run.spm" and "RUN.Spm"
                        // both reach the SPM loader.
                        case ".SPM":
                        case ".SPP":
                            LoadSpmFile(fileName);
                            break;
                        case ".SCM":
                        case ".SCS":
                        case ".SCP":
                            LoadScmFile(fileName);
                            break;
                        case ".PIDS":
                            LoadPidsFile(fileName);
                            break;
                        case ".LCM":
                            LoadLcmFile(fileName);
                            break;
                        default:
                            // The resource format takes the product name and the extension, for
                            // example ".txt".
                            string message = string.Format(global::ScannerDataViewer.Properties.Resources.TheAppCannotReadTheFiles, Application.ProductName.ToString(), Path.GetExtension(fileName));
                            MessageBoxProvider.ShowMessageBox(message, Application.ProductName.ToString() , MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Returning here still runs the finally block, so the cursor is
                            // restored, but DataFileLoaded is not raised.
                            return;
                    }
                    // With 500 samples the interval becomes 499, spanning the first to the last
                    // sample index; with zero or one sample the interval keeps its previous value.
                    if (base.DataSource.SampleCount > 1)
                    {
                        base.DataDisplaySystem.DataDisplayInterval = base.DataSource.SampleCount - 1;
                    }

                    OnDataFileLoaded();

                }
                catch (Exception ex) when (ex is InvalidDataException || ex is EndOfStreamException || ex is ApplicationException || ex is System.Xml.XmlException)
                {
                    // The loaders' errors for a damaged file: their own checks (e.g. more samples
                    // than it holds), a cut-short file, a .pids element or XML they cannot read.
                    MessageBoxProvider.ShowMessageBox(ex.Message, global::ScannerDataViewer.Properties.Resources.ErrorOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The views drop the old file's data, which the clear-down above removed.
                    ((StaticDisplayData)this.DataSource).Update();
                }
                finally
                {
                    // Runs on success, on the unknown-extension return and on any exception, so
                    // the wait cursor never stays on.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// File.Exists also returns false for a null or empty path and for a directory, so each of
        /// these gets the same "cannot find" message.
        /// </summary>
        private static bool CheckFileExists(string fileName)
        {
            bool exists = File.Exists(fileName);
            if (!exists)
            {
                string message = string.Format(global::ScannerDataViewer.Properties.Resources.TheApplicationCannotFindTheFile, fileName);
                MessageBoxProvider.ShowMessageBox(message, global::ScannerDataViewer.Properties.Resources.ErrorOpeningFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return exists;
        }

        /// <summary>
        /// Break markers are added after the data is assigned and before Update, so the views
        /// refresh once with both data and markers.
        /// </summary>
        private void LoadPidsFile(string fileName)
        {
            PidsDataLoader loader = new PidsDataLoader();
            // Assign the loaded data to the display source
            ((StaticDisplayData)this.DataSource).AssignDataTo(loader.Load(fileName));

            // Each entry is a sample index at which the file's data has a break; one marker is
            // added per entry.
            foreach (int breakIndex in loader.BreaksInData)
            {
                ((ViewerDataDisplaySystem)this.DataDisplaySystem).AddBreakInDataMarker(breakIndex);
            }
 
            ((StaticDisplayData)this.DataSource).Update();
        }

        private void LoadScmFile(string fileName)
        {
            ScmDataLoader loader = new ScmDataLoader();
            // Assign the loaded data to the display source
            ((StaticDisplayData)this.DataSource).AssignDataTo(loader.Load(fileName));
            // The trigger marker is placed only when the loader found a valid trigger; otherwise
            // no trigger position is set.
            if (loader.TriggerIsValid)
            {
                ((ViewerDataDisplaySystem)this.DataDisplaySystem).SetTriggerFiredPosition(loader.TriggerSampleNumber);
            }
            foreach (int breakIndex in loader.BreakLineSampleIndexes)
            {
                ((ViewerDataDisplaySystem)this.DataDisplaySystem).AddBreakInDataMarker(breakIndex);
            }
 
            ((StaticDisplayData)this.DataSource).Update();
        }

        /// <summary>
        /// An LCM file is first converted into SCM-format data in memory, then parsed by the SCM
        /// loader's LoadStream; from there the steps match LoadScmFile.
        /// </summary>
        private void LoadLcmFile(string fileName)
        {
            ScmDataLoader loader = new ScmDataLoader();

            MemoryStream lcmScmCombinedmemoryStream = new MemoryStream();

            ILcmFileConverter lcmFileConverter = new LcmFileConverter();

            // Any converter exception is wrapped as InvalidDataException so that LoadDataFile's
            // exception filter catches it and shows its message; other types would pass that
            // filter.
            try
            {
                lcmScmCombinedmemoryStream = lcmFileConverter.ConvertLcmFileToScmMemoryStream(fileName);
            }
            catch (Exception ex)
            {
                // The converter rethrows what a damaged file makes it fail on; shown as a loader error.
                throw new InvalidDataException(ex.Message, ex);
            }

            // Assign the loaded data to the display source
            ((StaticDisplayData)this.DataSource).AssignDataTo(loader.LoadStream(lcmScmCombinedmemoryStream));

            if (loader.TriggerIsValid)
            {
                ((ViewerDataDisplaySystem)this.DataDisplaySystem).SetTriggerFiredPosition(loader.TriggerSampleNumber);
            }

            foreach (int breakIndex in loader.BreakLineSampleIndexes)
            {
                ((ViewerDataDisplaySystem)this.DataDisplaySystem).AddBreakInDataMarker(breakIndex);
            }

            ((StaticDisplayData)this.DataSource).Update();
        }

        /// <summary>
        /// SPM and SPP data get no trigger or break markers.
        /// </summary>
        private void LoadSpmFile(string fileName)
        {
            SpmDataLoader loader = new SpmDataLoader();
            // Assign the loaded data to the display source
            ((StaticDisplayData)this.DataSource).AssignDataTo(loader.Load(fileName));
            ((StaticDisplayData)this.DataSource).Update();
        }

        /// <summary>
        /// Sender is the controller; the null check skips raising when nothing is subscribed.
        /// </summary>
        protected virtual new void OnDataFileLoaded()
        {
            if (this.DataFileLoaded != null)
            {
                this.DataFileLoaded(this, new EventArgs());
            }
        }

        public void OpenFile()
        {
            string title = string.Format(global::ScannerDataViewer.Properties.Resources.OpenFile, Application.ProductName.ToString());
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = title;
            openFileDialog.Filter = global::ScannerDataViewer.Properties.Resources.FileFilter;

            // Cancelling the dialog leaves the current data and settings unchanged.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadDataFile(openFileDialog.FileName);
                FileInfo info = new FileInfo(openFileDialog.FileName);
                // Only the name without its directory is kept, for example "C:\data\run1.scm"
                // gives "run1.scm"; it is written to disk when the settings are next saved.
                global::ScannerDataViewer.Properties.Settings.Default.FileName = info.Name;
            }
        }

        /// <summary>
        /// The chooser is seeded with the saved graphs-per-page value; on OK the new value is
        /// saved, then the selected graphs are grouped into page renderers and printed or
        /// previewed.
        /// </summary>
        public void PrintGraphs(Control parentControl, bool printPreview)
        {
            using DataItemChooserDialog dialog = new DataItemChooserDialog();
            dialog.Initialise(this.DataDisplaySystem);
            dialog.GraphsPerPage = global::ScannerDataViewer.Properties.Settings.Default.GraphsPerPage;
            if (dialog.ShowDialog(parentControl) == DialogResult.OK)
            {
                global::ScannerDataViewer.Properties.Settings.Default.GraphsPerPage = dialog.GraphsPerPage;
                global::ScannerDataViewer.Properties.Settings.Default.Save();

                // The data set's title is appended to each graph's name to form its printed title,
                // as in "Speed - Run 1".
                string dataTitle = this.DataDisplaySystem.DataSource.GetDataSetAttribute("Title");
                PrintController pc = new PrintController();
                GraphPageRenderer pr = new GraphPageRenderer(dialog.GraphsPerPage, (ViewerDataDisplaySystem)this.DataDisplaySystem);
                foreach (IGraphDataSource dataSource in dialog.SelectedItems)
                {
                    string graphTitle = dataSource.DataSourceName + " - " + dataTitle;
                    // The graph properties are looked up by this id, so each selected item must be
                    // a GraphDataSourceAdaptor or the cast throws.
                    int id = ((GraphDataSourceAdaptor)dataSource).DataSourceId;
                    GraphRenderer gr = new GraphRenderer((SimpleGraphProperties)this.DataDisplaySystem.GetGraphPropertiesFor(id), dataSource, global::ScannerDataViewer.Properties.Settings.Default.GraphPrintingFont);
                    pr.AddGraph(graphTitle, gr);
                    // When a page is full it is queued and a fresh page started. With 7 graphs at
                    // 3 per page this yields pages of 3, 3 and 1.
                    if (pr.GraphsOnPage == dialog.GraphsPerPage)
                    {
                        pc.AddPageRenderer(pr);
                        pr = new GraphPageRenderer(dialog.GraphsPerPage, (ViewerDataDisplaySystem)this.DataDisplaySystem);
                    }
                }
                // Adds the last, partly filled page. With 6 graphs at 3 per page the final
                // renderer is empty and is not queued; with no graphs selected no page is queued
                // at all.
                if (pr.GraphsOnPage != 0)
                {
                    pc.AddPageRenderer(pr);
                }

                // Printing colours apply only while printing; the finally block switches them off
                // even if printing throws, so the screen returns to display colours.
                try
                {
                    ((ViewerDataDisplaySystem)this.DataDisplaySystem).UsePrintingColors = !dialog.UseDisplayColors;

                    if (printPreview)
                    {
                        pc.PrintPreview();
                    }
                    else
                    {
                        pc.Print();
                    }
                }
                finally
                {
                    ((ViewerDataDisplaySystem)this.DataDisplaySystem).UsePrintingColors = false;
                }

            }
        }

        /// <summary>
        /// Copies the six stored colours, the column and graph counts and the grid flag from the
        /// user settings into the display system.
        /// </summary>
        public void LoadSettings()
        {
            base.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.CursorColor, global::ScannerDataViewer.Properties.Settings.Default.GraphCursorColor);
            base.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.BackgroundColor, global::ScannerDataViewer.Properties.Settings.Default.GraphBackgroundColor);
            base.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.PlotColor, global::ScannerDataViewer.Properties.Settings.Default.GraphPlotColor);
            base.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.AxesColor, global::ScannerDataViewer.Properties.Settings.Default.GraphAxesColor);
            base.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.GridLinesColor, global::ScannerDataViewer.Properties.Settings.Default.GraphGridLinesColor);
            base.DataDisplaySystem.SharedGraphProperties.SetColor(GraphPropertiesOptions.TriggerFiredMarkerColor, global::ScannerDataViewer.Properties.Settings.Default.GraphTriggerFiredMarkerColor);

            base.DataDisplaySystem.GraphColumns = global::ScannerDataViewer.Properties.Settings.Default.NumberOfColumns;
            base.DataDisplaySystem.NumberOfGraphs = global::ScannerDataViewer.Properties.Settings.Default.NumberOfGraphs;
            base.DataDisplaySystem.SharedGraphProperties.DisplayGrid = global::ScannerDataViewer.Properties.Settings.Default.GraphsShowGrid;

        }

        /// <summary>
        /// Reads back the same nine values LoadSettings applies, then saves the settings file while
        /// holding the named mutex.
        /// </summary>
        public void SaveSettings()
        {
            global::ScannerDataViewer.Properties.Settings.Default.GraphCursorColor = base.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.CursorColor);
            global::ScannerDataViewer.Properties.Settings.Default.GraphBackgroundColor = base.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.BackgroundColor);
            global::ScannerDataViewer.Properties.Settings.Default.GraphPlotColor = base.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.PlotColor);
            global::ScannerDataViewer.Properties.Settings.Default.GraphAxesColor = base.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.AxesColor);
            global::ScannerDataViewer.Properties.Settings.Default.GraphGridLinesColor = base.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.GridLinesColor);
            global::ScannerDataViewer.Properties.Settings.Default.GraphTriggerFiredMarkerColor = base.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.TriggerFiredMarkerColor);
            global::ScannerDataViewer.Properties.Settings.Default.NumberOfGraphs = base.DataDisplaySystem.NumberOfGraphs;
            global::ScannerDataViewer.Properties.Settings.Default.NumberOfColumns = base.DataDisplaySystem.GraphColumns;
            global::ScannerDataViewer.Properties.Settings.Default.GraphsShowGrid = base.DataDisplaySystem.SharedGraphProperties.DisplayGrid;

            //*********************************************************************************************************************************************************//
            //A thread was being aborted when closing the form this was happening when Scanner Data Viewer was saving its properties in a Local Application Data so to fix //
            //the issue a mutex object was used instead of lock                                                                                                          //
            //*********************************************************************************************************************************************************//
            try
            {
                // Created lazily once and then reused on every later save.
                if (this.saveSetting == null)
                {
                    this.saveSetting = new Mutex(false, "SaveSetting");
                }
                // Blocks while another viewer process holds the mutex, so only one writes the
                // settings file at a time.
                this.saveSetting.WaitOne();
                global::ScannerDataViewer.Properties.Settings.Default.Save();
            }
            catch
            {
                // Do nothing
            }
            finally
            {
                this.saveSetting.ReleaseMutex();
            }
        }
    }
}
