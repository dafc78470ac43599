using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using TALTANOR.DeviceManagement.Interface;
using TALTANOR.Viewer.Interface;
using TALTANOR.Common;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// Keeps the files in the list view itself. Each row's Tag holds its DortatroFile, and every
    /// collection member reads and writes through the rows, so collection order is the current
    /// display order after any sort.
    /// </summary>
    public class FilesListBase : UserControl, ICollection<TALTANOR.Common.DortatroFile>
    {
        #region EVENTS

        /// <summary>
        /// This event will occur when new item is added to collection.
        /// </summary>
        public event EventHandler FileAdded;

        /// <summary>
        ///  This event will occur when new item is removed from collection.
        /// </summary>
        public event EventHandler FileRemoved;

        /// <summary>
        /// This event is raised whenever selection is updated in listview.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// This event is raised when user double clicks a file in list view. 
        /// </summary>
        public event EventHandler<FileListEventArgs> FileActivated;

        #endregion

        protected ListViewColumnSorter m_listViewColumnSorter = new ListViewColumnSorter();

        /// <summary>
        /// Initiaizes new base class.
        /// </summary>
        public FilesListBase()
        {
            this.InitializeComponent();
            this.CacheMinimumColumnWidths();
            this.ucFilesListView.ListViewItemSorter = this.m_listViewColumnSorter;
            this.ucFilesListView.ColumnClick += new ColumnClickEventHandler(ucFilesListView_ColumnClick);
            this.ucFilesListView.SelectedIndexChanged += new EventHandler(ucFilesListView_SelectedIndexChanged);
        }

        /// <summary>
        /// Override this method to create list view item with custom sub items.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected virtual ListViewItem CreateListViewItem(TALTANOR.Common.DortatroFile file)
        {
            ListViewItem item = new ListViewItem(file.Name);
            item.ToolTipText = file.FileInfo.Name;
            item.Tag = file;

            return item;
        }

        /// <summary>
        /// This function is just to perform UI refresh operation, any changes made in collection will not take effect for this opration. 
        /// </summary>
        public override void Refresh()
        {
            this.ucFilesListView.Refresh();
            base.Refresh();
        }

        /// <summary>
        /// Set/Get file at given index.
        /// </summary>
        public TALTANOR.Common.DortatroFile this[int index]
        {
            get
            {
                try
                {
                    return this.ucFilesListView.Items[index].Tag as TALTANOR.Common.DortatroFile;
                }
                catch (InvalidCastException)
                {
                    throw;
                }
            }
            set
            {
                // Only the Tag is replaced. The row's text and sub items still show the old file.
                this.ucFilesListView.Items[index].Tag = value;
            }
        }

        /// <summary>
        /// List of selected items.
        /// </summary>
        public List<TALTANOR.Common.DortatroFile> SelectedFiles
        {
            // Built fresh on each read, so changing the returned list does not change the
            // selection.
            get
            {
                List<TALTANOR.Common.DortatroFile> selectedFiles = new List<TALTANOR.Common.DortatroFile>();

                foreach (ListViewItem item in this.ucFilesListView.SelectedItems)
                {
                    selectedFiles.Add(item.Tag as TALTANOR.Common.DortatroFile);
                }

                return selectedFiles;
            }
        }

        /// <summary>
        /// Get Set selection indexes in base list view.
        /// </summary>
        public int[] SelectedIndices
        {
            get
            {
                int[] indexes = new int[this.ucFilesListView.SelectedIndices.Count];
                for (int count = 0; count < this.ucFilesListView.SelectedIndices.Count; count++)
                {
                    indexes[count] = this.ucFilesListView.SelectedIndices[count];
                }

                return indexes;
            }
            set
            {
                // Each change to an item's Selected state may raise SelectedIndexChanged, so
                // SelectionChanged can fire several times per assignment. An index outside Items
                // throws.
                this.ucFilesListView.SelectedItems.Clear();

                foreach (int index in value)
                {
                    this.ucFilesListView.Items[index].Selected = true;
                }
            }
        }

        /// <summary>
        /// Find out index of item searched by requested file.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public int Find(TALTANOR.Common.DortatroFile file)
        {
            foreach (ListViewItem item in this.ucFilesListView.Items)
            {
                // The file is matched by its full path, so that a list filled again finds the
                // files of an earlier one.
                if (((TALTANOR.Common.DortatroFile)item.Tag).FullPathName == file.FullPathName)
                    return item.Index;
            }

            return -1;
        }

        /// <summary>
        /// Select list view item at given index.
        /// </summary>
        /// <param name="index"></param>
        public void SelectFile(int index)
        {
            try
            {
                // An index at or beyond Count is ignored.
                if (index < this.ucFilesListView.Items.Count)
                {
                    this.ucFilesListView.Items[index].Selected = true;
                    this.ucFilesListView.Items[index].EnsureVisible();
                }
            }
            catch (Exception)
            {
                Logger.WriteLine("Exception at FileListBase:SelectFile() index=" + index + " ItemsCount=" + this.ucFilesListView.Items.Count);
            }
        }

        /// <summary>
        /// Select list view item.
        /// </summary>
        /// <param name="file"></param>
        public void SelectFile(TALTANOR.Common.DortatroFile file)
        {
            int index = Find(file);
            if (index >= 0)
            {
                SelectFile(index);
            }
        }

        /// <summary>
        /// DeSelect list view item at given index.
        /// </summary>
        /// <param name="index"></param>
        public void DeSelectFile(int index)
        {
            this.ucFilesListView.Items[index].Selected = false;
        }

        /// <summary>
        /// DeSelect list view item.
        /// </summary>
        /// <param name="file"></param>
        public void DeSelectFile(TALTANOR.Common.DortatroFile file)
        {
            int index = Find(file);
            if (index >= 0)
            {
                DeSelectFile(index);
            }
        }

        private void ucFilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, e);
            }
        }

        #region Column handling

        protected int[] m_minimumColumnWidths;
        private IContainer components;
        protected FilesListView ucFilesListView;

        /// <summary>
        /// Needs one cached entry per column. The base constructor runs this before any columns
        /// exist, so subclasses must call it again after adding their columns, and before hooking
        /// ColumnWidthChanged, or the handler indexes past the array.
        /// </summary>
        protected void CacheMinimumColumnWidths()
        {
            this.m_minimumColumnWidths = new int[this.ucFilesListView.Columns.Count];

            for (int current = 0; current < this.ucFilesListView.Columns.Count; current++)
            {
                this.m_minimumColumnWidths[current] = this.ucFilesListView.Columns[current].Width;
            }
        }

        /// <summary>
        /// A column dragged narrower than its cached width snaps back. Setting Width raises this
        /// event again, but then the width equals the minimum, so it stops there.
        /// </summary>
        protected void FilesListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (this.ucFilesListView.Columns[e.ColumnIndex].Width < this.m_minimumColumnWidths[e.ColumnIndex])
            {
                this.ucFilesListView.Columns[e.ColumnIndex].Width = this.m_minimumColumnWidths[e.ColumnIndex];
            }
        }

        private void ucFilesListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.ucFilesListView.BeginUpdate();
                // Clicking the sorted column flips its order, and clicking another column sorts it
                // ascending. With SortColumn 0 and Order None, the first click on column 0 gives
                // Ascending.
                if (e.Column == this.m_listViewColumnSorter.SortColumn)
                {
                    if (m_listViewColumnSorter.Order == SortOrder.Ascending)
                    {
                        m_listViewColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        m_listViewColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    m_listViewColumnSorter.SortColumn = e.Column;
                    m_listViewColumnSorter.Order = SortOrder.Ascending;
                }

                this.ucFilesListView.Sort();
            }
            finally
            {
                this.ucFilesListView.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        #region ICollection<DortatroFile> Members

        /// <summary>
        /// Adds new DortatroFile item to collection.
        /// </summary>
        /// <param name="item"></param>
        public void Add(TALTANOR.Common.DortatroFile item)
        {
            // A subclass returns null for files it does not list. Such a file is not added and
            // FileAdded is not raised.
            ListViewItem newItem = this.CreateListViewItem(item);
            if (newItem == null)
                return;

            // Set again here so the row maps to this file even if an override put something else
            // in Tag.
            newItem.Tag = item;
            this.ucFilesListView.Items.Add(newItem);

            if (this.FileAdded != null)
            {
                this.FileAdded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Removes new DortatroFile item from collection.
        /// </summary>
        /// <param name="item"></param>
        public bool Remove(TALTANOR.Common.DortatroFile item)
        {
            if (Contains(item) == false)
                return false;

            // Add does not stop the same file being added twice. This removes only the first
            // matching row and raises FileRemoved once.
            foreach (ListViewItem lvItem in this.ucFilesListView.Items)
            {
                if (lvItem.Tag == item)
                {
                    try
                    {
                        this.ucFilesListView.Items.Remove(lvItem);

                        if (this.FileRemoved != null)
                        {
                            this.FileRemoved(this, EventArgs.Empty);
                        }
                    }
                    catch (Exception)
                    { }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears all DortatroFile items from collection.
        /// </summary>
        public void Clear()
        {
            // Mono's list view enumerates its live item list, not a copy as .NET's does, so the
            // rows are copied before they are removed.
            foreach (ListViewItem item in new System.Collections.ArrayList(this.ucFilesListView.Items))
            {
                Remove(item.Tag as TALTANOR.Common.DortatroFile);
            }
        }

        /// <summary>
        /// Returns whether collection contains item or not
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(TALTANOR.Common.DortatroFile item)
        {
            foreach (ListViewItem lvItem in this.ucFilesListView.Items)
            {
                if (lvItem.Tag == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies all items from current collection to given array starting from given index.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(TALTANOR.Common.DortatroFile[] array, int arrayIndex)
        {
            // A null array or a negative index copies nothing and raises no error.
            if (array == null || arrayIndex < 0)
                return;

            foreach (ListViewItem lvItem in this.ucFilesListView.Items)
            {
                array[arrayIndex] = lvItem.Tag as TALTANOR.Common.DortatroFile;
                arrayIndex++;
            }
        }

        /// <summary>
        /// Returns total item count in file list.
        /// </summary>
        public int Count
        {
            get { return this.ucFilesListView.Items.Count; }
        }

        /// <summary>
        /// Returns whether item can be added or removed from collection.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        #region IEnumerable<DortatroFile> Members

        /// <summary>
        /// Returns collection enumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TALTANOR.Common.DortatroFile> GetEnumerator()
        {
            // Copies the files into a read-only snapshot, so the list view can change while a
            // caller enumerates.
            List<TALTANOR.Common.DortatroFile> files = new List<TALTANOR.Common.DortatroFile>(this.ucFilesListView.Items.Count);
            
            foreach(ListViewItem lvItem in this.ucFilesListView.Items)
            {
                files.Add(lvItem.Tag as TALTANOR.Common.DortatroFile);
            }

            return files.AsReadOnly().GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Yields the DortatroFile in each row's Tag, as the generic enumerator does.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
        #endregion

        /// <summary>
        /// Suspend control updation.
        /// </summary>
        public void BeginUpdate()
        {
            this.ucFilesListView.BeginUpdate();
        }

        /// <summary>
        /// Resume control updation.
        /// </summary>
        public void EndUpdate()
        {
            this.ucFilesListView.EndUpdate();
        }

        private void ucFilesListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The drag data is a List of DortatroFile, so drop targets must ask for that type. With
            // no selection nothing is dragged.
            List<DortatroFile> selectedFiles = new List<DortatroFile>(this.SelectedFiles);
            if (selectedFiles.Count > 0)
            {
                this.DoDragDrop(selectedFiles, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        private void ucFilesListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes keys pressed in the list on to this control's own KeyDown handlers.
            this.OnKeyDown(e);
        }

        #region Double click
        private void ucFilesListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Both left and right double-clicks activate. A click on empty space hits no row and
            // raises nothing.
            if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ListViewItem selectedItem = ucFilesListView.GetItemAt(e.X, e.Y);
                if (selectedItem != null && selectedItem.Tag is DortatroFile)
                {
                    DortatroFile file = selectedItem.Tag as DortatroFile;

                    if (this.FileActivated != null)
                    {
                        this.FileActivated(this, new FileListEventArgs(file));
                    }
                }
            }
        }
        #endregion


        #region Refresh after scroll
        private void ucFilesListView_Scroll(object sender, EventArgs e)
        {
            this.ucFilesListView.Refresh();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ucFilesListView = new TALTANOR.DataManagement.VisualComponents.FilesListView();
            this.SuspendLayout();
            // 
            // ucFilesListView
            // 
            this.ucFilesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFilesListView.FixedStringForLastItem = null;
            this.ucFilesListView.FullRowSelect = true;
            this.ucFilesListView.GridLines = true;
            this.ucFilesListView.HideSelection = false;
            this.ucFilesListView.Location = new System.Drawing.Point(0, 0);
            this.ucFilesListView.Name = "ucFilesListView";
            this.ucFilesListView.Order = System.Windows.Forms.SortOrder.None;
            this.ucFilesListView.ShowItemToolTips = true;
            this.ucFilesListView.Size = new System.Drawing.Size(859, 444);
            this.ucFilesListView.SortColumn = -1;
            this.ucFilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ucFilesListView.TabIndex = 0;
            this.ucFilesListView.UseCompatibleStateImageBehavior = false;
            this.ucFilesListView.View = System.Windows.Forms.View.Details;
            this.ucFilesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ucFilesListView_MouseDoubleClick);
            this.ucFilesListView.Scroll += new System.EventHandler(this.ucFilesListView_Scroll);
            this.ucFilesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucFilesListView_KeyDown);
            this.ucFilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ucFilesListView_ItemDrag);
            // 
            // FilesListBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucFilesListView);
            this.Name = "FilesListBase";
            this.Size = new System.Drawing.Size(859, 444);
            this.ResumeLayout(false);
        }
    }
}
