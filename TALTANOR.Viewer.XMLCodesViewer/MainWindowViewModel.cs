/*
 * Builds a printable report from an XML codes file and drives the window that shows it, along with
 * print, print preview and about actions. The constructor creates the three commands and calls
 * CreateFlowDocument. That method deserializes the file into a VDoc, re-encodes the text into a
 * temp file when the first read fails, and then appends a title, an optional shop header and
 * two-column tables to the shared FlowDocument in that order. Every table is made by
 * InitializeTable, which reserves row 0 for a header, and finished by EndTable, which sets borders
 * on rows from 1 up and appends the table. Printing and preview resize that same FlowDocument to
 * the printer's printable area and restore its layout afterwards; preview also converts it to
 * FixedDocument and opens a window whose data context is this view model. Any exception thrown
 * while building is caught by the constructor and shown as an error paragraph in the document.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Xml;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    public class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Main window reference.
        /// </summary>
        private readonly MainWindow _mainWindow;

        /// <summary>
        /// Flow document.
        /// </summary>
        private FlowDocument _flowDocument;

        /// <summary>
        /// Fixed document.
        /// </summary>
        private FixedDocument _fixedDocument;

        /// <summary>
        /// Gets the file menu item text.
        /// </summary>
        public static string FileMenuItemText
        {
            get { return Properties.Resources.Text_MainWindow_MenuItem_File; }
        }

        /// <summary>
        /// Gets the exit menu item text.
        /// </summary>
        public static string ExitMenuItemText
        {
            get { return Properties.Resources.Text_MainWindow_MenuItem_Exit; }
        }

        /// <summary>
        /// Gets the print menu item text.
        /// </summary>
        public static string PrintMenuItemText
        {
            get { return Properties.Resources.Text_MainWindow_MenuItem_Print; }
        }

        /// <summary>
        /// Gets the print preview menu item text.
        /// </summary>
        public static string PrintPreviewMenuItemText
        {
            get { return Properties.Resources.Text_MainWindow_MenuItem_PrintPreview; }
        }

        /// <summary>
        /// Gets the help menu item text.
        /// </summary>
        public static string HelpMenuItemText
        {
            get { return Properties.Resources.Text_MainWindow_MenuItem_Help; }
        }

        /// <summary>
        /// Gets the about menu item text.
        /// </summary>
        public static string AboutMenuItemText
        {
            // Joins the About label and the window title with one space, so a label "About" and a
            // title "Viewer" give "About Viewer".
            get { return String.Format("{0} {1}", Properties.Resources.Text_MainWindow_MenuItem_About, Properties.Resources.Text_MainWindow_Title); }
        }

        /// <summary>
        /// Gets the users manual menu item text.
        /// </summary>
        public static string UsersManualMenuItemText
        {
            get { return Properties.Resources.Text_MainWindow_MenuItem_UsersManual; }
        }

        /// <summary>
        /// Gets or sets the flow document.
        /// </summary>
        public FlowDocument FlowDocument
        {
            get { return this._flowDocument; }

            set
            {
                // The notification is raised only when a different document reference is assigned;
                // changes to the existing document's blocks or page settings never pass through
                // this setter.
                if (this._flowDocument != value)
                {
                    this._flowDocument = value;
                    this.RaisePropertyChanged("FlowDocument");
                }
            }
        }

        /// <summary>
        /// Gets or sets the FixedDocument to display on the report.
        /// </summary>
        public FixedDocument FixedDocument
        {
            get { return this._fixedDocument; }

            set
            {
                // Each preview builds a new XpsDocument and takes a document from it, so every
                // preview assigns a new value and raises the notification.
                if (this._fixedDocument != value)
                {
                    this._fixedDocument = value;
                    this.RaisePropertyChanged("FixedDocument");
                }
            }
        }

        /// <summary>
        /// Gets the print command.
        /// </summary>
        public RelayCommand PrintCommand { get; private set; }

        /// <summary>
        /// Gets the print preview command.
        /// </summary>
        public RelayCommand PrintPreviewCommand { get; private set; }

        /// <summary>
        /// Gets the about command.
        /// </summary>
        public RelayCommand AboutCommand { get; private set; }

        /// <summary>
        /// Background color for document.
        /// </summary>
        private readonly Brush _backgroundColor = new SolidColorBrush(Color.FromArgb(255, Convert.ToByte("229"), Convert.ToByte("229"), Convert.ToByte("229")));

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowViewModel" /> class.
        /// </summary>
        /// <param name="shopInfo">Shop info object.</param>
        /// <param name="inputFile">Input file to process.</param>
        /// <param name="mainWindow">The main window instance.</param>
        public MainWindowViewModel(ShopInfo shopInfo, string inputFile, MainWindow mainWindow)
        {
            // Any failure in CreateFlowDocument lands in the catch below, for example a missing
            // file, an unreadable VDoc, or a missing or duplicated TitleBar or InfoBar item. The
            // commands are created first, so they exist even when building fails.
            try
            {
                this._mainWindow = mainWindow;
                this.PrintCommand = new RelayCommand(this.OnPrint);
                this.PrintPreviewCommand = new RelayCommand(this.OnPrintPreview);
                this.AboutCommand = new RelayCommand(this.OnAbout);
                this.CreateFlowDocument(shopInfo, inputFile);
            }
            catch (Exception)
            {
                // CreateFlowDocument assigns FlowDocument before anything that can throw, so this
                // message is added to that document after whatever blocks were already appended.
                this.PrintErrorMessage(Properties.Resources.Text_ErrorMessage_BadCodesFile);
            }
        }

        /// <summary>
        /// Handles print command.
        /// </summary>
        /// <param name="parameter">Parameter object.</param>
        private void OnPrint(object parameter)
        {
            var printDialog = new PrintDialog();
            var result = printDialog.ShowDialog();

            // ShowDialog returns a nullable bool, and only a true result prints; a cancel leaves
            // the document untouched.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // Save current properties.
                var pageHeight = this.FlowDocument.PageHeight;
                var pageWidth = this.FlowDocument.PageWidth;
                var pagePadding = this.FlowDocument.PagePadding;
                var columnGap = this.FlowDocument.ColumnGap;
                var columnWidth = this.FlowDocument.ColumnWidth;

                // Adjust the document properties to fit them on the paper properly.
                this.FlowDocument.PageHeight = printDialog.PrintableAreaHeight;
                this.FlowDocument.PageWidth = printDialog.PrintableAreaWidth;
                this.FlowDocument.PagePadding = new Thickness(50);
                this.FlowDocument.ColumnGap = 0;
                // Setting ColumnWidth to the full content width forces one column per page. With a
                // printable width of 816 and padding of 50 on each side, the width is 816 - 0 - 50
                // - 50 = 716.
                this.FlowDocument.ColumnWidth = this.FlowDocument.PageWidth - this.FlowDocument.ColumnGap - this.FlowDocument.PagePadding.Left - this.FlowDocument.PagePadding.Right;

                // The paginator lays out pages with the settings applied above, so printing has to
                // happen between the resize and the restore. The second argument is the job
                // description shown in the print queue.
                printDialog.PrintDocument((this.FlowDocument as IDocumentPaginatorSource).DocumentPaginator, "Dortatro Codes");

                // Restore the original settings.
                this.FlowDocument.PageHeight = pageHeight;
                // Restoring the saved values lets the on-screen viewer lay the document out as it
                // did before printing.
                this.FlowDocument.PageWidth = pageWidth;
                this.FlowDocument.PagePadding = pagePadding;
                this.FlowDocument.ColumnGap = columnGap;
                this.FlowDocument.ColumnWidth = columnWidth;
            }
        }

        /// <summary>
        /// Handles print preview command.
        /// </summary>
        /// <param name="parameter">Parameter object.</param>
        private void OnPrintPreview(object parameter)
        {
            // This dialog is never shown; it is created only to read its printable area, so the
            // preview is sized from the dialog's default settings rather than from a user's
            // choice.
            var printDlg = new PrintDialog();
            printDlg.UserPageRangeEnabled = true;

            // Save current properties.
            var pageHeight = this.FlowDocument.PageHeight;
            var pageWidth = this.FlowDocument.PageWidth;
            var pagePadding = this.FlowDocument.PagePadding;
            var columnGap = this.FlowDocument.ColumnGap;
            var columnWidth = this.FlowDocument.ColumnWidth;

            // Adjust the document properties to fit them on the paper properly.
            this.FlowDocument.PageHeight = printDlg.PrintableAreaHeight;
            this.FlowDocument.PageWidth = printDlg.PrintableAreaWidth;
            this.FlowDocument.PagePadding = new Thickness(50);
            this.FlowDocument.ColumnGap = 0;
            // This is the same single-column sizing as OnPrint, so the preview paginates as a
            // print to the same printable area would.
            this.FlowDocument.ColumnWidth = this.FlowDocument.PageWidth - this.FlowDocument.ColumnGap - this.FlowDocument.PagePadding.Left - this.FlowDocument.PagePadding.Right;

            // Get document paginator.
            var paginator = (this.FlowDocument as IDocumentPaginatorSource).DocumentPaginator;

            // Create memory stream and paginator and convert flowDocument to fixedDocument.
            MemoryStream lMemoryStream = new MemoryStream();
            // The XPS package is built on a memory stream, so the conversion writes nothing to
            // disk.
            Package package = Package.Open(lMemoryStream, FileMode.Create, FileAccess.ReadWrite);
            var packageUri = new Uri("pack://temp.xps");
            // PackageStore is shared across the process, and AddPackage rejects a URI that is
            // already registered, so the entry from an earlier preview is removed first. The
            // XpsDocument is opened against this URI, so its parts resolve through the store.
            PackageStore.RemovePackage(packageUri);
            PackageStore.AddPackage(packageUri, package);
            var doc = new XpsDocument(package, CompressionOption.NotCompressed, packageUri.ToString());
            try
            {
                // Writing the paginator lays the flow document out into fixed pages inside the
                // in-memory package.
                XpsDocument.CreateXpsDocumentWriter(doc).Write(paginator);
                // Takes the first document of the sequence written from the single paginator;
                // passing true to GetDocument forces a fresh load instead of a cached copy. The
                // assignment raises the FixedDocument change notification.
                this.FixedDocument = doc.GetFixedDocumentSequence().References[0].GetDocument(true);
            }
            finally
            {
                if (doc != null)
                {
                    // The XpsDocument is closed whether or not writing succeeded; the package
                    // store entry stays registered until the next preview removes it.
                    doc.Close();
                }
            }

            // Display print preview.
            var printPreviewView = new PrintPreviewView();
            // The preview window gets this view model as data context, where FixedDocument now
            // holds the converted pages.
            printPreviewView.DataContext = this;
            printPreviewView.Owner = this._mainWindow;
            // ShowDialog is modal, so the restore below waits until the preview window closes.
            printPreviewView.ShowDialog();

            // Restore the original settings.
            this.FlowDocument.PageHeight = pageHeight;
            // Until this point the flow document keeps the printer sizing, for as long as the
            // preview is open.
            this.FlowDocument.PageWidth = pageWidth;
            this.FlowDocument.PagePadding = pagePadding;
            this.FlowDocument.ColumnGap = columnGap;
            this.FlowDocument.ColumnWidth = columnWidth;
        }

        /// <summary>
        /// Handles about command.
        /// </summary>
        /// <param name="parameter">Parameter object.</param>
        private void OnAbout(object parameter)
        {
            // The about dialog is given the main window and shown modally.
            var aboutDialog = new AboutDialog(this._mainWindow);
            aboutDialog.ShowDialog();
        }

        /// <summary>
        /// Creates the document.
        /// </summary>
        /// <param name="shopInfo">Shop info object.</param>
        /// <param name="inputFile">Input file containing codes data.</param>
        private void CreateFlowDocument(ShopInfo shopInfo, string inputFile)
        {
            VDoc vDoc = null;

            // A new document replaces any earlier one. Its page size of 816 by 1056
            // device-independent units is 8.5 by 11 inches at 96 units per inch, and printing
            // overrides it temporarily.
            this.FlowDocument = new FlowDocument()
            {
                FontFamily = new FontFamily("Arial"),
                PageWidth = 816,
                PageHeight = 1056
            };
            
            // A missing file and a null VDoc each throw, so the constructor's catch shows the
            // bad-codes-file message.
            if (File.Exists(inputFile))
            {
                vDoc = DeserializeCodesFile(inputFile);

                if (vDoc != null)
                {
                    // DataItems is read by position: index 0 holds the vehicle info, 1 the title
                    // bar, 2 the codes. Fewer than three entries throws an index error, which the
                    // constructor also handles.
                    Item[] vehicleInfoSection = vDoc.VDocSection.DataItems[0].Item;
                    Item[] titleBarSection = vDoc.VDocSection.DataItems[1].Item;
                    Item[] codesSection = vDoc.VDocSection.DataItems[2].Item;
                    // Single requires exactly one item named "TitleBar", matched by case; none or
                    // several throws. The same rule applies to "InfoBar" on the next line.
                    string titleBarTitle = titleBarSection.Where(x => x.name.Equals("TitleBar")).Single().value;
                    string infoBarTitle = titleBarSection.Where(x => x.name.Equals("InfoBar")).Single().value;

                    // An empty InfoBar value falls back to the vehicle codes section title from
                    // resources; an empty TitleBar value is used as it is.
                    if (String.IsNullOrEmpty(infoBarTitle))
                    {
                        infoBarTitle = Properties.Resources.Text_MainWindow_SectionTitle_VehicleCodes;
                    }

                    // This call order sets the block order in the document: title, shop header,
                    // vehicle table, then the codes tables.
                    this.CreateDocumentTitle(titleBarTitle);
                    this.CreateShopHeader(shopInfo);
                    this.CreateVehicleInformation(vehicleInfoSection);
                    this.CreateCodesSection(codesSection, infoBarTitle);
                }
                else
                {
                    throw new NullReferenceException("VDoc data reference is null!");
                }
            }
            else
            {
                throw new FileNotFoundException("Input file not found!");
            }
        }

        /// <summary>
        /// Deserialize the VDoc object.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// VDoc object.
        /// </returns>
        private static VDoc DeserializeCodesFile(string filePath)
        {
            VDoc vDocSerialized = null;
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(VDoc));
            // Both read attempts use these settings: DTDs are parsed, but with XmlResolver null no
            // external DTD or entity is fetched.
            var readerSettings = new XmlReaderSettings()
            {
                DtdProcessing = DtdProcessing.Parse,
                XmlResolver = null
            };

            try
            {
                // Opened for reading only, so a read-only file reads as it is.
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (XmlReader reader = XmlReader.Create(fs, readerSettings))
                {
                    // When the first read succeeds, the method returns its result without touching
                    // the encoding fallback.
                    vDocSerialized = (VDoc)serializer.Deserialize(reader);
                }
            }

            // This exception occurs is the file is not encoded to UTF-8.  To fix it we must convert to UTF-8.
            catch (System.InvalidOperationException)
            {
                // XmlSerializer wraps parse errors, including bytes that are invalid for the
                // declared encoding, in InvalidOperationException. Every failure of that kind, not
                // only encoding ones, goes through this fallback, and a failure inside the
                // fallback propagates.
                try
                {
                    // Read the XML file into a temporary string.
                    var xmlFileString = File.ReadAllText(filePath);

                    // Get the software build number using regular expression.
                    string softwareBuildPattern = @"SoftwareBuildNumber=""\d+.\d+.\d+.\d+ ([A-Za-z][A-Za-z])""";
                    // The pattern needs SoftwareBuildNumber="..." holding four digit runs
                    // separated by single characters, a space and two letters; only the two
                    // letters are captured. If nothing matches, buildNumberMatches[0] throws and
                    // the constructor shows the bad-file message.
                    var buildNumberMatches = Regex.Matches(xmlFileString, softwareBuildPattern);
                    
                    // Get the software build number 2 character ISO language code.
                    var langCode = buildNumberMatches[0].Groups[1].ToString().ToUpper().Trim();

                    // Set file encoding.
                    string originalEncodingStr = "UTF-8";
                    string newEncodingStr = String.Empty;
                    if (langCode.Equals("CN"))
                    {
                        newEncodingStr = "GB2312";
                    }
                    else if (langCode.Equals("BR") || langCode.Equals("FR") || langCode.Equals("DE") || langCode.Equals("IT") || langCode.Equals("NL") || langCode.Equals("ES"))
                    {
                        newEncodingStr = "ISO-8859-1";
                    }
                    else if (langCode.Equals("PL"))
                    {
                        newEncodingStr = "ISO-8859-2";
                    }
                    else
                    {
                        newEncodingStr = "ISO-8859-1";
                    }

                    // Read the XML file with new encoding.
                    xmlFileString = File.ReadAllText(filePath, Encoding.GetEncoding(newEncodingStr));

                    // Change the encoding parameter.
                    xmlFileString = xmlFileString.Replace(String.Format("encoding=\"{0}\"", originalEncodingStr), String.Format("encoding=\"{0}\"", newEncodingStr));

                    // Create and write new XML to temp file.
                    var tempFilePath = Path.GetTempFileName();
                    // GetTempFileName creates an empty file in the user's temp folder; it is
                    // overwritten here and removed after the read, whether or not it succeeds.
                    File.WriteAllText(tempFilePath, xmlFileString, Encoding.GetEncoding(newEncodingStr));

                    // The temp file is written without a byte order mark, so the reader decodes it
                    // by its declaration. That is why the declaration is rewritten to the encoding
                    // used for writing; only an exact encoding="UTF-8" is replaced, and any other
                    // spelling keeps its original declaration.
                    try
                    {
                        // Deserialize file.
                        using (FileStream fs = new FileStream(tempFilePath, FileMode.Open))
                        using (XmlReader reader = XmlReader.Create(fs, readerSettings))
                        {
                            vDocSerialized = (VDoc)serializer.Deserialize(reader);
                        }
                    }
                    finally
                    {
                        // Delete the temporary file.
                        if (File.Exists(tempFilePath))
                        {
                            File.Delete(tempFilePath);
                        }
                    }
                }
                catch (Exception)
                {
                    // A bare throw rethrows the original exception with its stack trace, so it
                    // reaches the constructor's handler unchanged.
                    throw;
                }
            }

            // Holds the object from whichever read attempt succeeded.
            return vDocSerialized;
        }

        /// <summary>
        /// Creates the document title.
        /// </summary>
        /// <param name="titleBarTitle">The Title Bar Title from the codes file.</param>
        private void CreateDocumentTitle(string titleBarTitle)
        {
            // Add document title.
            Paragraph p = new Paragraph(new Bold(new Run(titleBarTitle)))
            {
                // The title is one centered bold paragraph; an empty title still adds an empty
                // paragraph.
                TextAlignment = TextAlignment.Center
            };

            this.FlowDocument.Blocks.Add(p);
        }

        /// <summary>
        /// Creates the shop header.
        /// </summary>
        /// <param name="shopInfo">Shop info object.</param>
        private void CreateShopHeader(ShopInfo shopInfo)
        {
            // Nothing is added unless PrintShopHeader is set. After that, each field that is
            // neither null nor empty becomes its own paragraph with zero margin, so the lines
            // stack without gaps.
            if (shopInfo.PrintShopHeader)
            {
                if (!String.IsNullOrEmpty(shopInfo.ShopName))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Bold(new Run(String.Format("{0}", shopInfo.ShopName))));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopAddress1))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopAddress1)));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopAddress2))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopAddress2)));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopCity))
                {
                    // City, state and postal code give "{city}, {state} {zip}", and without a
                    // postal code "{city}, {state}". Without a state only the city prints and the
                    // postal code is dropped. A state or postal code without a city prints
                    // nothing.
                    if (!String.IsNullOrEmpty(shopInfo.ShopStateProvince))
                    {
                        if (!String.IsNullOrEmpty(shopInfo.ShopZipPostalCode))
                        {
                            var p = new Paragraph()
                            {
                                Margin = new Thickness(0)
                            };

                            p.Inlines.Add(new Run(String.Format("{0}, {1} {2}", shopInfo.ShopCity, shopInfo.ShopStateProvince, shopInfo.ShopZipPostalCode)));
                            this.FlowDocument.Blocks.Add(p);
                        }
                        else
                        {
                            var p = new Paragraph()
                            {
                                Margin = new Thickness(0)
                            };

                            p.Inlines.Add(new Run(String.Format("{0}, {1}", shopInfo.ShopCity, shopInfo.ShopStateProvince)));
                            this.FlowDocument.Blocks.Add(p);
                        }
                    }
                    else
                    {
                        var p = new Paragraph()
                        {
                            Margin = new Thickness(0)
                        };

                        p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopCity)));
                        this.FlowDocument.Blocks.Add(p);
                    }
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopPhone1))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopPhone1)));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopPhone2))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopPhone2)));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopMessage1))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopMessage1)));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopMessage2))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopMessage2)));
                    this.FlowDocument.Blocks.Add(p);
                }

                if (!String.IsNullOrEmpty(shopInfo.ShopMessage3))
                {
                    var p = new Paragraph()
                    {
                        Margin = new Thickness(0)
                    };

                    p.Inlines.Add(new Run(String.Format("{0}", shopInfo.ShopMessage3)));
                    this.FlowDocument.Blocks.Add(p);
                }
            }
        }

        /// <summary>
        /// Builds the vehicle information table.
        /// </summary>
        /// <param name="vehicleInfoItems">The vehicle info items.</param>
        private void CreateVehicleInformation(Item[] vehicleInfoItems)
        {
            // Counting starts at 0 because InitializeTable already placed the header row at index
            // 0. Incrementing before each Add keeps tableRowIndex equal to the index of the new
            // row.
            int tableRowIndex = 0;
            // The label column is fixed at 150 and the value column at 300 device-independent
            // units, instead of sizing to content.
            var col1Width = ColumnWidthConverter("150");
            var col2Width = ColumnWidthConverter("300");
            GridLength[] colWidths = new[] { col1Width, col2Width };
            Table table = InitializeTable(2, colWidths, Properties.Resources.Text_MainWindow_SectionTitle_VehicleInfo);

            foreach (var vehicleInfo in vehicleInfoItems)
            {
                // Items whose name is "ben" in any letter case are left out; a null name throws
                // and reaches the constructor's handler.
                if (!vehicleInfo.name.ToLower().Equals("ben"))
                {
                    tableRowIndex++;
                    table.RowGroups[0].Rows.Add(new TableRow());
                    var tableItem = table.RowGroups[0].Rows[tableRowIndex];

                    // Only the name cells get the shared background brush, which is opaque with
                    // red, green and blue all 229, so labels stand apart from values.
                    var tableCell1 = new TableCell()
                    {
                        Background = this._backgroundColor
                    };

                    tableCell1.Blocks.Add(new Paragraph(new Run(vehicleInfo.name)));
                    tableItem.Cells.Add(tableCell1);

                    var tableCell2 = new TableCell();
                    tableCell2.Blocks.Add(new Paragraph(new Run(vehicleInfo.value)));
                    tableItem.Cells.Add(tableCell2);                
                }
            }

            // If every item was skipped, the table holds only its header row, and EndTable still
            // appends it with no bordered rows.
            this.EndTable(table);
        }

        /// <summary>
        /// Builds the codes section.
        /// </summary>
        /// <param name="codeInfoItems">The code info items.</param>
        /// <param name="sectionTitle">The section title.</param>
        private void CreateCodesSection(Item[] codeInfoItems, string sectionTitle)
        {
            // tableRowIndex counts data rows in the current table and is reset whenever a new
            // table starts.
            int tableRowIndex = 0;
            Table table = null;
            foreach (var codeInfo in codeInfoItems)
            {
                tableRowIndex++;

                // A value containing "memory codes:" in any letter case starts a new table and
                // gets shaded cells; a null value throws here.
                bool isMemoryCodesSection = codeInfo.value.ToLower().Contains("memory codes:");

                // Check if this is the memory codes section if it is we do not want to display the table header.
                if (isMemoryCodesSection)
                {
                    // Example with items A, B, M and C, where M is a memory-codes row: A becomes
                    // row 1 of a table under sectionTitle and B becomes row 2. M ends that table,
                    // resets the count to 1 and opens a second table, and C becomes row 2 of that
                    // second table, unshaded.
                    if (tableRowIndex != 1)
                    {
                        this.EndTable(table);
                        tableRowIndex = 1;
                    }

                    // After the reset above this test always holds, so every memory-codes row
                    // opens a new table.
                    if (tableRowIndex == 1)
                    {
                        var col1Width = ColumnWidthConverter("150");
                        var col2Width = GridLength.Auto;
                        GridLength[] colWidths = new[] { col1Width, col2Width };
                        table = InitializeTable(2, colWidths, sectionTitle);
                        // The title is cleared after the first memory-codes table uses it, so
                        // later memory-codes tables get an empty header row. A table opened by a
                        // first item that is not memory codes does not clear it.
                        sectionTitle = null;
                    }
                }
                else if (tableRowIndex == 1)
                {
                    // A first item that is not memory codes opens the table with the section
                    // title; later such items just append rows.
                    var col1Width = ColumnWidthConverter("150");
                    var col2Width = GridLength.Auto;
                    GridLength[] colWidths = new[] { col1Width, col2Width };
                    table = InitializeTable(2, colWidths, sectionTitle);
                }

                // Before this Add the table always holds tableRowIndex rows, counting the header,
                // so the new row lands at index tableRowIndex.
                table.RowGroups[0].Rows.Add(new TableRow());
                var tableItem = table.RowGroups[0].Rows[tableRowIndex];

                var tableCell1 = new TableCell();
                tableCell1.Blocks.Add(new Paragraph(new Run(codeInfo.name)));
                if (isMemoryCodesSection) { tableCell1.Background = this._backgroundColor; }
                tableItem.Cells.Add(tableCell1);

                var tableCell2 = new TableCell();
                tableCell2.Blocks.Add(new Paragraph(new Run(codeInfo.value)));
                if (isMemoryCodesSection) { tableCell2.Background = this._backgroundColor; }
                tableItem.Cells.Add(tableCell2);
            }

            // Closes the last open table; with no items the table is still null, and EndTable adds
            // nothing.
            this.EndTable(table);
        }

        /// <summary>
        /// Initializes the table.
        /// </summary>
        /// <param name="numberOfColumns">Number of columns the table should have.</param>
        /// <param name="columnWidths">Array of column widths, setting to null will default to auto.</param>
        /// <param name="tableHeader">Table title string, setting to null will hide this.</param>
        /// <returns>
        /// Table object.
        /// </returns>
        private static Table InitializeTable(int numberOfColumns, GridLength[] columnWidths = null, string tableHeader = null)
        {
            Table table = new Table();
            // Zero cell spacing makes the borders of neighboring cells meet, which the half-width
            // inner borders set in EndTable depend on.
            table.CellSpacing = 0;

            // Add columns and set width.
            for (int columnIndex = 0; columnIndex < numberOfColumns; columnIndex++)
            {
                // When columnWidths is given, it must have at least numberOfColumns entries, or
                // the indexing throws.
                if (columnWidths != null)
                {
                    table.Columns.Add(new TableColumn() { Width = columnWidths[columnIndex] });
                }
                else
                {
                    table.Columns.Add(new TableColumn() { Width = GridLength.Auto });
                }
            }

            // Create and add header row group.
            table.RowGroups.Add(new TableRowGroup());

            // Create and add header row.
            table.RowGroups[0].Rows.Add(new TableRow());

            // Row 0 is added even without a header, so data rows always start at index 1. A header
            // gets one bold, uppercased cell that spans every column.
            if (!String.IsNullOrEmpty(tableHeader))
            {
                // Add section header to first row.
                var headerRow = table.RowGroups[0].Rows[0];
                headerRow.Cells.Add(new TableCell(new Paragraph(new Bold(new Run(tableHeader.ToUpper())))));
                headerRow.Cells[0].ColumnSpan = numberOfColumns;
            }

            return table;
        }

        /// <summary>
        /// Ends the table.
        /// </summary>
        /// <param name="table">The table.</param>
        private void EndTable(Table table)
        {
            // A null table means none was started, so nothing is appended.
            if (table != null)
            {
                var columnCount = table.Columns.Count;

                // Sets the border for all cells in each row added, except the header cells.
                for (int tableRow = 1; tableRow < table.RowGroups[0].Rows.Count; tableRow++)
                {
                    // Row 0 is skipped because it holds at most the one spanning header cell;
                    // every data row must have columnCount cells for the indexing below.
                    var currentRow = table.RowGroups[0].Rows[tableRow];

                    // Apply border to all cells.
                    for (int tableColumn = 0; tableColumn < columnCount; tableColumn++)
                    {
                        currentRow.Cells[tableColumn].BorderBrush = Brushes.Black;
                    }

                    // Set the line widths inside the table.
                    if (tableRow.Equals(1))
                    {
                        // A lone data row is also the last, so its bottom is an outer edge.
                        var bottom = tableRow.Equals(table.RowGroups[0].Rows.Count - 1) ? 1.0 : 0.5;
                        // Thickness takes left, top, right and bottom. Outer edges get 1.0 and
                        // inner edges 0.5 on each side, so with zero cell spacing two neighbors
                        // add up to 1.0 and inner lines match the outline. In a two-column table
                        // with three data rows, row 1's first cell gets (1, 1, 0.5, 0.5), row 2's
                        // second cell (0.5, 0.5, 1, 0.5), and row 3's second cell (0.5, 0.5, 1,
                        // 1).
                        for (int tableColumn = 0; tableColumn < columnCount; tableColumn++)
                        {
                            if (tableColumn.Equals(0))
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(1.0, 1.0, 0.5, bottom);
                            }
                            else if (tableColumn.Equals(columnCount - 1))
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(0.5, 1.0, 1.0, bottom);
                            }
                            else
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(0.5, 1.0, 0.5, bottom);
                            }
                        }
                    }
                    else if (tableRow.Equals(table.RowGroups[0].Rows.Count - 1))
                    {
                        for (int tableColumn = 0; tableColumn < columnCount; tableColumn++)
                        {
                            if (tableColumn.Equals(0))
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(1.0, 0.5, 0.5, 1.0);
                            }
                            else if (tableColumn.Equals(columnCount - 1))
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(0.5, 0.5, 1.0, 1.0);
                            }
                            else
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(0.5, 0.5, 0.5, 1.0);
                            }
                        }
                    }
                    else
                    {
                        for (int tableColumn = 0; tableColumn < columnCount; tableColumn++)
                        {
                            if (tableColumn.Equals(0))
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(1.0, 0.5, 0.5, 0.5);
                            }
                            else if (tableColumn.Equals(columnCount - 1))
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(0.5, 0.5, 1.0, 0.5);
                            }
                            else
                            {
                                currentRow.Cells[tableColumn].BorderThickness = new Thickness(0.5, 0.5, 0.5, 0.5);
                            }
                        }
                    }
                }

                // The table is appended only after its borders are set, and after every block
                // added before it, so the tables appear in the order they were ended.
                this.FlowDocument.Blocks.Add(table);
            }
        }

        /// <summary>
        /// Used to convert string to GridLength width object.
        /// </summary>
        /// <param name="widthString">Width sttring used to convert to GridLength object.</param>
        /// <returns>A GridLength object.</returns>
        private static GridLength ColumnWidthConverter(string widthString)
        {
            // GridLengthConverter reads "150" as 150 pixel units; it also accepts "Auto" and star
            // values such as "2*".
            var converter = new GridLengthConverter();
            return (GridLength)converter.ConvertFromString(widthString);
        }

        /// <summary>
        /// Prints the error message onto the flow document.
        /// </summary>
        /// <param name="message">The message.</param>
        private void PrintErrorMessage(string message)
        {
            // The message is added to the existing document, so it follows any blocks built before
            // the failure.
            Paragraph errorMessage = new Paragraph(new Run(message));
            this.FlowDocument.Blocks.Add(errorMessage);
        }
    }
}
