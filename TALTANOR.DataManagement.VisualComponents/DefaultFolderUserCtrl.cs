/*
 * Shows a single-selection list of data folders that Refresh builds from
 * CommonResources.ApplicationDataFolder and from the devices in DeviceSettings, with each item
 * holding its full path in Tag. A mouse click on an item raises FolderSelected with that path.
 * During a drag, the item under the cursor is recorded, and the inner list's DragOver and DragDrop
 * are raised again as this control's own events, so a host handling them can read DragDropTarget.
 * The constructor leaves the list empty, so Initialize or Refresh must be called to fill it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TALTANOR.Common;
using TALTANOR.DataManagement.VisualComponents.Properties;

namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// The side panel of default data folders: the PC data folder and, under it, one folder for
    /// each device in DeviceSettings. Clicking an entry raises FolderSelected with its folder;
    /// files dragged over an entry have that folder as DragDropTarget.
    /// </summary>
    public class DefaultFolderUserCtrl : UserControl
    {
        private ListView m_folderList;
        /// <summary>
        /// Set on each DragOver to the item under the cursor, or to null when the cursor is over
        /// empty space; DragDropTarget reads it.
        /// </summary>
        private ListViewItem m_dragDropTarget;

        public event EventHandler<DefaultFolderSelectedEventArgs> FolderSelected;

        public DefaultFolderUserCtrl()
        {
            this.m_folderList = new ListView();
            this.m_folderList.Dock = DockStyle.Fill;
            this.m_folderList.View = View.List;
            this.m_folderList.MultiSelect = false;
            this.m_folderList.AllowDrop = true;
            this.m_folderList.MouseClick += new MouseEventHandler(m_folderList_MouseClick);
            this.m_folderList.DragOver += new DragEventHandler(m_folderList_DragOver);
            this.m_folderList.DragDrop += new DragEventHandler(m_folderList_DragDrop);
            this.Controls.Add(this.m_folderList);
        }

        public void Initialize()
        {
            Refresh();
        }

        /// <summary>
        /// Lists the folders again, so a changed data folder is shown.
        /// </summary>
        public override void Refresh()
        {
            string dataFolder = CommonResources.ApplicationDataFolder;

            // Clearing first means a second Refresh replaces the items rather than adding every
            // folder twice.
            this.m_folderList.Items.Clear();
            AddFolder(Resources.Text_PCDataFolder, dataFolder);
            if (DeviceSettings.Settings.Devices != null)
            {
                foreach (Device device in DeviceSettings.Settings.Devices)
                {
                    // Path.Combine puts each device's relative path under the data folder, so a
                    // device path of "X" gives dataFolder\X. If a device path is rooted,
                    // Path.Combine returns that path alone.
                    AddFolder(device.name, Path.Combine(dataFolder, device.path));
                }
            }
            base.Refresh();
        }

        /// <summary>
        /// The device's folder relative to the data folder; empty for a device not in the list.
        /// </summary>
        public string GetDeviceFolderPath(string deviceName)
        {
            Device device = DeviceSettings.GetDevice(deviceName);
            return device == null ? string.Empty : device.path;
        }

        public DirectoryInfo DragDropTarget
        {
            get
            {
                if (this.m_dragDropTarget == null)
                {
                    return null;
                }
                // Builds a new DirectoryInfo from the stored path on each read, without checking
                // that the folder exists.
                return new DirectoryInfo((string)this.m_dragDropTarget.Tag);
            }
        }

        private void AddFolder(string text, string path)
        {
            ListViewItem item = new ListViewItem(text);
            item.Tag = path;
            item.ToolTipText = path;
            this.m_folderList.Items.Add(item);
        }

        private void m_folderList_MouseClick(object sender, MouseEventArgs e)
        {
            // GetItemAt returns null for a click on empty space, and such a click raises nothing.
            ListViewItem item = this.m_folderList.GetItemAt(e.X, e.Y);
            if (item != null && FolderSelected != null)
            {
                FolderSelected(this, new DefaultFolderSelectedEventArgs((string)item.Tag));
            }
        }

        private void m_folderList_DragOver(object sender, DragEventArgs e)
        {
            // DragEventArgs carries screen coordinates, but GetItemAt takes client coordinates, so
            // the point is converted first.
            Point point = this.m_folderList.PointToClient(new Point(e.X, e.Y));
            this.m_dragDropTarget = this.m_folderList.GetItemAt(point.X, point.Y);
            // The control's own DragOver is raised only after m_dragDropTarget is set, so the
            // host's handler sees the current DragDropTarget.
            this.OnDragOver(e);
        }

        private void m_folderList_DragDrop(object sender, DragEventArgs e)
        {
            this.OnDragDrop(e);
        }
    }

    public class DefaultFolderSelectedEventArgs : EventArgs
    {
        private string m_path;

        public string Path
        {
            get { return m_path; }
        }

        public DefaultFolderSelectedEventArgs(string path)
        {
            m_path = path;
        }
    }
}
