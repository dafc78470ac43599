/*
 * Shows every DortatroFile except the two preset types as a details row with type, modified time,
 * size, header fields and an icon. The constructor builds eight columns, replaces their texts with
 * localized strings, then caches their widths as minimums before hooking the base width handler.
 * FilesListBase.Add calls CreateListViewItem, and a null return there makes Add skip the file
 * without raising FileAdded, which keeps preset files out.
 */
using System;
using System.Windows.Forms;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Lists every file type except LSPIPreset and LabscopePreset, which FilesListPresets shows.
    /// </summary>
    public class FilesListDortatroFiles : FilesListBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ImageList m_FileImages;

        #region CONSTRUCTOR

        public FilesListDortatroFiles()
        {
            InitializeComponent();
            // With SortColumn 0 and Order None, the first click on the name column finds Order not
            // Ascending and sorts ascending; a click on any other column also starts ascending.
            this.m_listViewColumnSorter.SortColumn = 0;
            this.m_listViewColumnSorter.Order = SortOrder.None;

            // Column indexes 0 to 7 here follow the AddRange order in InitializeComponent, so the
            // columns must exist before this runs.
            this.UpdateUIText();

            // Caching again is needed because the base constructor cached before these columns
            // were added; the width handler reads this array by column index, so it is attached
            // only afterward.
            this.CacheMinimumColumnWidths();
            this.ucFilesListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(FilesListView_ColumnWidthChanged);
        }

        /// <summary>
        /// Applies localized text to the column headers.
        /// </summary>
        private void UpdateUIText()
        {
            this.ucFilesListView.Columns[0].Text = TALTANOR.Common.CommonStrings.Text_FileName;
            this.ucFilesListView.Columns[1].Text = TALTANOR.Common.CommonStrings.Text_Type;
            this.ucFilesListView.Columns[2].Text = TALTANOR.Common.CommonStrings.Text_Modified;
            this.ucFilesListView.Columns[3].Text = TALTANOR.Common.CommonStrings.Text_FileSize;
            this.ucFilesListView.Columns[4].Text = TALTANOR.Common.CommonStrings.Text_Year;
            this.ucFilesListView.Columns[5].Text = TALTANOR.Common.CommonStrings.Text_Make;
            this.ucFilesListView.Columns[6].Text = TALTANOR.Common.CommonStrings.Text_Component;
            this.ucFilesListView.Columns[7].Text = TALTANOR.Common.CommonStrings.Text_Condition;
        }

        #endregion

        #region OVERRIDES

        /// <summary>
        /// Creates ListViewItem with all applicable sub items.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected override ListViewItem CreateListViewItem(TALTANOR.Common.DortatroFile file)
        {
            if (file.Type == TALTANOR.Common.DortatroFileType.LSPIPreset || file.Type == TALTANOR.Common.DortatroFileType.LabscopePreset)
                return null;

            ListViewItem item = base.CreateListViewItem(file);

            // Sub items are added in column order: extension, modified time, size, then the four
            // header fields.
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, file.FileExtension));
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, file.FileInfo.LastWriteTime.ToString()));
            long fileSize = file.FileInfo.Length;
            // Integer division truncates to whole kilobytes: 1500 bytes shows as 1, and anything
            // under 1024 bytes as 0.
            fileSize /= 1024;
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, fileSize.ToString()));

            ListViewItem.ListViewSubItem yearSubitem = new ListViewItem.ListViewSubItem(item, string.Empty);
            ListViewItem.ListViewSubItem makeSubitem = new ListViewItem.ListViewSubItem(item, string.Empty);
            ListViewItem.ListViewSubItem sensorSubitem = new ListViewItem.ListViewSubItem(item, string.Empty);
            ListViewItem.ListViewSubItem conditionSubItem = new ListViewItem.ListViewSubItem(item, string.Empty);

            // Without header info the four header cells stay empty; a Year of zero or less also
            // leaves its cell empty.
            if (file.ContainsHeaderInfo)
            {
                TALTANOR.Common.IHeaderInfo headerInfo = file.GetHeaderInfo();
                if (headerInfo.Year > 0)
                    yearSubitem.Text = headerInfo.Year.ToString();
                makeSubitem.Text = headerInfo.Make;
                sensorSubitem.Text = headerInfo.TestSensor;
                conditionSubItem.Text = headerInfo.TestConditionResult;
            }

            item.SubItems.Add(yearSubitem);
            item.SubItems.Add(makeSubitem);
            item.SubItems.Add(sensorSubitem);
            item.SubItems.Add(conditionSubItem);
            // The full path is a ninth sub item with no column of its own, so it stays on the row
            // but is not shown as a column.
            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, file.FullPathName));

            // Indexes point into m_FileImages; LSPIScope shares the Labscope image, and any other
            // type keeps the default index of -1, showing no icon.
            switch (file.Type)
            {
                case TALTANOR.Common.DortatroFileType.Scanner:
                    item.ImageIndex = 1;
                    break;
                case TALTANOR.Common.DortatroFileType.Labscope:
                    item.ImageIndex = 0;
                    break;
                case TALTANOR.Common.DortatroFileType.LSPIScope:
                    item.ImageIndex = 0;
                    break;
                case TALTANOR.Common.DortatroFileType.Image:
                    item.ImageIndex = 2;
                    break;
                case TALTANOR.Common.DortatroFileType.Codes:
                    item.ImageIndex = 3;
                    break;
            }

            return item;
        }

        #endregion

        /// <summary>
        /// Disposes this class's own container, which owns m_FileImages, before the base class
        /// disposes its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the image list from this type's resources; the closing SelectedIndices assignment
        /// goes through the base setter and clears any selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilesListDortatroFiles));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.m_FileImages = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // ucFilesListView
            // 
            this.ucFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.ucFilesListView.SmallImageList = this.m_FileImages;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "xFile Name";
            this.columnHeader1.Width = 130;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "xType";
            this.columnHeader2.Width = 67;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "xModified";
            this.columnHeader3.Width = 140;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "xFile Size (KB)";
            this.columnHeader4.Width = 90;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "xYear";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "xMake";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "xComponent";
            this.columnHeader7.Width = 120;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "xCondition";
            this.columnHeader8.Width = 70;
            // 
            // m_FileImages
            // 
            this.m_FileImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_FileImages.ImageStream")));
            this.m_FileImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_FileImages.Images.SetKeyName(0, "file_type_graph.png");
            this.m_FileImages.Images.SetKeyName(1, "file_type_movie.png");
            this.m_FileImages.Images.SetKeyName(2, "type_image.png");
            this.m_FileImages.Images.SetKeyName(3, "type_xml_image.png");
            // 
            // FilesListDortatroFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "FilesListDortatroFiles";
            this.SelectedIndices = new int[0];
            this.ResumeLayout(false);
        }
    }
}
