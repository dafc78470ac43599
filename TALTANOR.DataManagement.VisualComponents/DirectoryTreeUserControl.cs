using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TALTANOR.Common;
using TALTANOR.DeviceManagement.Interface;

namespace TALTANOR.DataManagement.VisualComponents
{
	/// <summary>
	/// Summary description for DirectoryTreeUserControl.
	/// </summary>
	public class DirectoryTreeUserControl : System.Windows.Forms.UserControl
	{
		#region Members
		
        #region Private Members

        private IDevice _currentlySelectedDevice = null;
        private TreeNode m_dragDropTarget = null;
        private TreeNode m_highlightedNode = null;
        private TreeNode m_rightClickSelectedNode = null;

        private IDevice CurrentlySelectedDevice
        {
            get
            {
                return _currentlySelectedDevice;
            }
            set
            {
                // DeviceChanged fires only when the device actually changes. The field is assigned
                // first, so handlers already see the new value.
                DeviceEventArgs deviceArgs = null;

                if (_currentlySelectedDevice != value)
                {
                    deviceArgs = new DeviceEventArgs(value);
                }
                
                _currentlySelectedDevice = value;

                // Invoke outside of set to prevent recursive calling.
                if (deviceArgs != null && DeviceChanged != null)
                {
                    this.DeviceChanged(this, deviceArgs);
                }
            }
        }
		#endregion
		#endregion

        #region UserControl Methods
        public DirectoryTreeUserControl()
		{			
			InitializeComponent();
			
			Initialize();
		}

		private void Initialize()
		{
		}

        #region event handlers
        private void ucTreeView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // The highlight is cleared before any selection change. Handlers receive the tree's
            // cancel args, so setting Cancel stops the selection.
            ClearHighlightedDirectory();
            if (BeforeSelect != null)
            {
                BeforeSelect(this, e);
            }
        }

        /// <summary>
        /// Selection either clears an unready device or drops the node of a vanished folder. In
        /// both cases it stops without raising AfterSelect.
        /// </summary>
        private void ucTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeNode node = e.Node;

            IDevice device = GetRootDevice(node);
            this.CurrentlySelectedDevice = device;

            if (device != null && device.IsReady == false)
            {
                SetRootNodeToDeviceName(node);
                ClearDisconnectedDriveNode(node);
                return;
            }

            DirectoryInfo dir = GetPathFromTreeNode(node);
            if ((dir != null) && (dir.Exists == false))
            {
                // remove node from tree
                TreeNode rootNode = GetRootNode(node);
                // The root of a device is never removed here, even if its path no longer exists.
                if (rootNode != node)
                {
                    this.ucTreeView.Nodes.Remove(node);
                }
                return;
            }

            ReadDirectoryLevelIntoTree(node);
            // Restores the root label to the device name after the level has been read.
            SetRootNodeToDeviceName(node);

            this.ucTreeView.SelectedNode.EnsureVisible();
            this.ucTreeView.Refresh();

            // Dispatch an after select event.
            if (AfterSelect != null)
            {
                AfterSelect(this, EventArgs.Empty);
            }
        }

        public void ClearDisconnectedDrive(IDevice device)
        {
            TreeNode node = FindDevice(device);
            if (node != null)
            {
                // The root stays in the tree; only its loaded folders are dropped.
                ClearDisconnectedDriveNode(node);
            }
        }

        private  void ClearDisconnectedDriveNode(TreeNode node)
        {
            // Clear any sub-directory nodes
            node.Nodes.Clear();
        }

        private void SetRootNodeToDeviceName(TreeNode node)
        {
            TreeNode rootNode = GetRootNode(node);
            IDevice device = GetRootDevice(node);
            rootNode.Text = device.Name;
        }

        private void ucTreeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            IDevice device = e.Node.Tag as IDevice;

            if (device != null)
            {
                e.Node.ImageIndex = device.UnselectedImageIndex;
                e.Node.SelectedImageIndex = device.SelectedImageIndex;
            }
            else
            {
                e.Node.ImageIndex = 1;
                e.Node.SelectedImageIndex = 1;
            }

            // Children are read before BeforeExpand subscribers run. Cancelling the expansion
            // there does not undo that loading.
            ReadDirectoryLevelIntoTree(e.Node);

            if (BeforeExpand != null)
            {
                this.BeforeExpand(this, e);
            }
        }

        private void ucTreeView_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            IDevice device = e.Node.Tag as IDevice;

            if (device != null)
            {
                e.Node.ImageIndex = device.UnselectedImageIndex;
                e.Node.SelectedImageIndex = device.SelectedImageIndex;
            }
            else
            {
                e.Node.ImageIndex = 0;
                e.Node.SelectedImageIndex = 0;
            }

            if (BeforeCollapse != null)
            {
                this.BeforeCollapse(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Returns null when there is no current drag target.
        /// </summary>
        public DirectoryInfo DragDropTarget
        {
            get
            {
                if (m_dragDropTarget != null)
                {
                    return GetPathFromTreeNode(m_dragDropTarget);
                }
                return null;
            }
        }

        protected override void OnDragOver(DragEventArgs dragEventArgs)
        {
            // Only a List<DortatroFile> payload is accepted as a drop. Any other data is refused.
            if (dragEventArgs.Data.GetDataPresent(typeof(List<DortatroFile>)))
            {
                // Work out what node we are over.
                Point dragPoint = new Point(dragEventArgs.X, dragEventArgs.Y);
                // Drag coordinates are in screen space and must be converted before hit-testing.
                Point targetPoint = this.ucTreeView.PointToClient(dragPoint);
                TreeNode nodeUnderMouse = this.ucTreeView.GetNodeAt(targetPoint);
                if (nodeUnderMouse == null)
                {
                    return;
                }

                if (m_dragDropTarget != null)
                {
                    if (m_dragDropTarget == nodeUnderMouse)
                    {
                        // Returning early here also skips base.OnDragOver. DragOver subscribers
                        // hear from this override only when the target node changes.
                        return;
                    }

                    // The previous target's colour is reset before the new target is marked.
                    m_dragDropTarget.BackColor = SystemColors.Window;
                }

                m_dragDropTarget = nodeUnderMouse;
                
                this.HighlightNode(nodeUnderMouse);
            }
            else
            {
                dragEventArgs.Effect = DragDropEffects.None;
            }

            base.OnDragOver(dragEventArgs);
        }

        /// <summary>
        /// Handles the user dragging a file over the control and out.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnDragLeave(EventArgs e)
        {
           // This also clears the drag target, so DragDropTarget returns null after the pointer
           // leaves.
           this.ClearHighlightedDirectory();
           base.OnDragLeave(e);
        }
        
        /// <summary>
        /// Searches for and returns a reference to the device in the tree.
        /// </summary>
        /// <param name="device">The device to find.</param>
        private TreeNode FindDevice(IDevice device)
        {
            TreeNode result = null;
            // Matches by reference on Tag among roots only. With duplicates, the last match wins.
            foreach (TreeNode node in this.ucTreeView.Nodes)
            {
                if (node.Tag == device)
                {
                    result = node;
                }
            }

            return result;
        }

        /// <summary>
        /// Inserts a device into the nodes collection in the correct alphabetical position.
        /// </summary>
        /// <param name="deviceToAdd">Device reference.</param>
        /// <param name="nodeToAdd">TreeNode reference.</param>
        private void InsertDeviceInCorrectPosition(IDevice deviceToAdd, TreeNode nodeToAdd)
        {
            // Drive letters are compared only from the first root of the same kind onward. For
            // example, in [C:, E:, Dortatro X:], a new D: goes to index 1 and a new Dortatro F: goes
            // to index 2. ReOrderDeviceList applies the full ordering.
            int index = 0;
            bool prefComparisonMade = false;
            foreach (TreeNode node in this.ucTreeView.Nodes)
            {
                IDevice device = node.Tag as IDevice;
                if (device != null)
                {
                    if (device.IsDortatroDevice == deviceToAdd.IsDortatroDevice)
                    {
                        prefComparisonMade = true;
                    }
                    
                    if (prefComparisonMade == true && device.DriveLetter.CompareTo(deviceToAdd.DriveLetter) > 0)
                    {
                        break;
                    }
                }
                index += 1;
            }

            // This happens to be the new last node
            if (index >= this.ucTreeView.Nodes.Count)
            {
                this.ucTreeView.Nodes.Add(nodeToAdd);
            }
                // this is the new first or middle node.
            else
            {
                this.ucTreeView.Nodes.Insert(index, nodeToAdd);
            }
        }

        /// <summary>
        /// Re-orders the top-level drive list.
        /// </summary>
        private void ReOrderDeviceList()
        {
            int noOfNodes = this.ucTreeView.Nodes.Count;
            ArrayList nodeArray = new ArrayList(noOfNodes);

            // copy nodes to array list
            foreach (TreeNode node in this.ucTreeView.Nodes)
            {
                nodeArray.Add(node);
            }

            // sort nodes in array list
            DeviceNodeComparer comparer = new DeviceNodeComparer();
            nodeArray.Sort(comparer);

            // insert sorted array list into tree, one node at a time.
            this.ucTreeView.BeginUpdate();
            this.ucTreeView.Nodes.Clear();
            foreach (TreeNode n in nodeArray)
            {
                this.ucTreeView.Nodes.Add(n);
            }
            this.ucTreeView.EndUpdate();
        }

        public IDevice SelectedDevice
        {
            get
            {
                 // The device is resolved lazily from the selected node. This can raise
                 // DeviceChanged as a side effect of reading the property.
                 if (this.CurrentlySelectedDevice == null)
                 {
                     this.CurrentlySelectedDevice = GetCurrentlySelectedDevice();
                 }
                return this.CurrentlySelectedDevice;
            }
        }

        /// <summary>
        /// Gets the drive map for the file.  Used to determine the drive name on the local system.
        /// </summary>
        /// <param name="node">The node to retrieve the map from.</param>
        /// <returns>The absolute path for the specified tree node.</returns>
        private DirectoryInfo GetPathFromTreeNode(TreeNode node)
        {
            DirectoryInfo result = null;
            
            // get the current root node and determine the path, strip off the existing root label
            TreeNode rootNode = GetRootNode(node);
            // A null node yields null here before GetRootDevice could throw.
            if (rootNode == null)
            {
                return null;
            }

            IDevice device = this.GetRootDevice(node);
            if (device != null)
            {
                // Replace the friendly name of the device with its drive letter.
                string path = node.FullPath.Replace( device.Name, device.DriveLetter);

                // Make sure that the path is terminated with a backslash.
                if (path.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
                {
                    // Without the trailing separator a bare drive such as "C:" would mean the
                    // current directory on that drive rather than its root.
                    path = path + Path.DirectorySeparatorChar; 
                }

                try
                {
                    result = new DirectoryInfo(path);
                }
                catch
                {
                    MessageBox.Show("Illegal characters in path: " + node.FullPath, "ShopStream Connect", MessageBoxButtons.OK);
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the tree to a particular directory structure.
        /// Loads that directory into the tree.
        /// </summary>
        /// <param name="path">The directory structure to set the tree to.</param>
        public void SetTreeToDir(string path)
        {
            this.SetTreeToDir(new DirectoryInfo(path));
        }

        /// <summary>
        /// Sets the tree to a particular directory structure.
        /// Loads that directory into the tree.
        /// </summary>
        /// <param name="path">The directory structure to set the tree to.</param>
        public void SetTreeToDir(DirectoryInfo path)
        {
            try
            {
                ucTreeView.BeginUpdate();

                // get the device from the drive
                TreeNode currentNode = null;

                // The drive is the top-level node whose Name, the device's DriveLetter, starts the
                // path at a separator, the longest such, as a drive may be mounted in a folder of
                // another ("/media/SOLUS" in "/"). For example, "C:\Data\Logs" gives "C:", then
                // the levels "Data" and "Logs".
                string fullName = path.FullName + Path.DirectorySeparatorChar;
                foreach (TreeNode node in ucTreeView.Nodes)
                {
                    if (fullName.StartsWith(node.Name + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)
                        && (currentNode == null || node.Name.Length > currentNode.Name.Length))
                    {
                        currentNode = node;
                    }
                }

                // A path on no drive ends the method without changing the selection.
                if (currentNode != null)
                {
                    IDevice device = currentNode.Tag as IDevice;
                    if (device != null)
                    {
                        this.CurrentlySelectedDevice = device;
                    }
                }
                else
                {
                    // The finally block still runs here, so EndUpdate balances the BeginUpdate
                    // above.
                    return; // drive not found
                }

                // split the path below the drive
                string[] dirs = path.FullName.Substring(currentNode.Name.Length).Split(new char[] {Path.DirectorySeparatorChar});
                for (int i = 1; i < dirs.Length; i++)
                {
                    // read the level specified in the parent node
                    ReadDirectoryLevelIntoTree(currentNode);
                    // find the required directory
                    TreeNode[] nodes = currentNode.Nodes.Find(dirs[i], false);

                    // if found
                    if (nodes.Length == 1)
                    {
                        currentNode = nodes[0];
                    }
                    else
                    { // not found, either the user does not have rights to the directory, 
                        // or it doesnt exist. regardless, break and return.
                        break;
                    }
                }

                // select the resultant node
                ucTreeView.SelectedNode = currentNode;
            }
            catch (Exception)
            {
            }
            finally
            {
                this.ucTreeView.EndUpdate();
                this.ucTreeView.Select();
                this.ucTreeView.Refresh();
                if (this.ucTreeView.SelectedNode != null)
                {
                    this.ucTreeView.SelectedNode.EnsureVisible();
                }
            }
        }

        public void AddDevice(IDevice device)
        {
            TreeNode node = new TreeNode (device.Name, device.UnselectedImageIndex, device.SelectedImageIndex);
            // The drive letter is the key that SelectDevice uses with Nodes.Find and that
            // SetTreeToDir finds at the start of a path.
            node.Name = device.DriveLetter;
            node.Tag = device;
            this.InsertDeviceInCorrectPosition(device, node);

            // Only ready, non-Dortatro fixed or removable drives are read up front. Other roots get
            // no children, and so no expand glyph, until they are selected.
            if (device.IsReady && device.IsDortatroDevice == false)
            {
                if (device.DriveType == DriveType.Fixed || device.DriveType == DriveType.Removable)
                {
                    ReadDirectoryLevelIntoTree(node);
                }
            }
        } 

        /// <summary>
		/// Populates the supplied node with its children one level down.
		/// </summary>
		/// <param name="node">The node to populate.</param>
        private void ReadDirectoryLevelIntoTree(TreeNode node)
        {
			// Only DirectoryNotFoundException is swallowed; the other exceptions thrown here reach
			// the caller. The wait cursor is reset on every path.
			try
			{
                Cursor.Current = Cursors.WaitCursor;

                TreeNode rootNode = GetRootNode(node);
                if (rootNode == null)
                {
                    throw new Exception("Unable to determine the selected folders root");
                }

                IDevice device = rootNode.Tag as IDevice;
                if (device == null)
                {
                    throw new Exception("No device associated with the root node");
                }

                string dir;
                // For Dortatro devices the device's data folder is read instead of the node path.
                // No child nodes are ever added below them.
                if (device.IsDortatroDevice)
                {
                    // The Dortatro device tree is always the whole device.
                    dir = device.DataFolderPath;
                }
                else
                {
                    // TrimStart removes leading characters found anywhere in the character set of
                    // the root label, not the label as a prefix. Any change to root labels or
                    // folder names changes which path is sent to ReadDeviceDirectory.
                    dir = node.FullPath.TrimStart(rootNode.FullPath.ToCharArray());
                }

                // An unready device leaves the node's existing children untouched.
                if (device.IsReady == false)
                {
                    return;
                }

                DirectoryInfo directoryInfo = device.ReadDeviceDirectory(dir);

                if (directoryInfo == null)
                {
                    throw new DirectoryNotFoundException("Root directory not found");
                }
                else if (device.IsDortatroDevice)
                {
                    return;
                }

                DirectoryInfo[] directories = DortatroFileMgmt.GetSubDirectories(directoryInfo);
                foreach (DirectoryInfo dirInfo in directories)
                {
                    TreeNode newNode = new TreeNode(dirInfo.Name);
                    newNode.Name = dirInfo.Name;
                    // remove the blank one from the last time round.
                    node.Nodes.RemoveByKey("<<blank dir>>");

                    // This method runs on every select, expand and SetTreeToDir, so existing
                    // children are kept and only new names are added. Children for folders that
                    // were deleted stay until they are selected.
                    if (node.Nodes.ContainsKey(dirInfo.Name) == false)
                    {
                        DirectoryInfo[] subDirs = DortatroFileMgmt.GetSubDirectories(dirInfo);
                        if (subDirs.Length > 0)
                        {
                            // The placeholder uses the key "<<blank dir>>" and empty text.
                            // RemoveByKey above depends on that key matching exactly.
                            newNode.Nodes.Add("<<blank dir>>", "");
                        }
                        node.Nodes.Add(newNode);
                    }

                }
            }
			catch (DirectoryNotFoundException)
			{
			}
			finally
			{
                Cursor.Current = Cursors.Default;
			}
        }

        public void SelectDevice(IDevice device)
        {
            TreeNode[] nodes = ucTreeView.Nodes.Find(device.DriveLetter, false);
            if (nodes.Length > 0)
            {
                ucTreeView.SelectedNode = nodes[0];
            }
        }

        public void HighlightRightClickSelectedPath()
        {
            if (m_rightClickSelectedNode != null)
            {
                this.HighlightNode(m_rightClickSelectedNode);
            }
            else if (this.ucTreeView.SelectedNode != null)
            {
                this.HighlightNode(this.ucTreeView.SelectedNode);
            }
        }

        public DirectoryInfo HighlightedDirectory
        {
            get
            {
                return GetPathFromTreeNode(m_highlightedNode);
            }
        }

        public IDevice HighlightedDirectoryDevice
        {
            get
            {
                // Returns null when nothing is highlighted.
                TreeNode node = GetRootNode(m_highlightedNode);
                if (node != null && node.Tag is IDevice)
                {
                    return node.Tag as IDevice;
                }
                return null;
            }
        }

        /// <summary>
        /// The node must not be null. An earlier highlight is not reset here.
        /// </summary>
        private void HighlightNode(TreeNode node)
        {
            m_highlightedNode = node;
            node.BackColor = SystemColors.Highlight;
        }

        public void ClearHighlightedDirectory()
        {
            if (m_highlightedNode != null)
            {
                m_highlightedNode.BackColor = SystemColors.Window;
                m_highlightedNode = null;
            }

           if (m_dragDropTarget != null)
           {
               m_dragDropTarget.BackColor = SystemColors.Window;
               m_dragDropTarget = null;
           }
        }

        /// <summary>
		/// Gets the selected path node in the tree.
		/// </summary>
		/// <returns>The selected path.</returns>
		public DirectoryInfo SelectedPath
		{
            get
            {
                return GetPathFromTreeNode(this.ucTreeView.SelectedNode);
            }
        }

		#region Events

        /// <summary>
        /// Captures the node selected from a node right-click.
        /// Required to correctly set the status bar information.
        /// </summary>
        private void ucTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only a right-click writes this field, so a later left-click does not reset it.
                // RightClickSelectedPath falls back to the selection only while it is null.
                m_rightClickSelectedNode = GetRightClickSelectedNode();
            }
        }

        private TreeNode GetRightClickSelectedNode()
		{
			// get the cursor location
			Point controlPoint = ucTreeView.PointToClient(Cursor.Position);
			// set the currently selected node; if none is directly under the cursor,
			// scan across the row to find one.
			TreeNode selectedNode = ucTreeView.GetNodeAt(controlPoint);
            if (selectedNode == null)
            {
                selectedNode = TryGetSelectedNode(controlPoint.Y);
            }
            return selectedNode;
		}

        private TreeNode TryGetSelectedNode(int yCoordinate)
        {
            TreeNode selectedNode = null;
            // Probes at x = 0, 20, 40 and so on across the row. Returns null if no node lies on
            // that row.
            for (int i = 0; i < ucTreeView.Width; i += 20)
            {
                selectedNode = ucTreeView.GetNodeAt(i, yCoordinate);
                if (selectedNode != null)
                {
                    break;
                }
            }
            return selectedNode;
        }

		public DirectoryInfo RightClickSelectedPath
		{
			get 
			{
                DirectoryInfo selectedPath;
                if (m_rightClickSelectedNode != null)
                {
					selectedPath = GetPathFromTreeNode(m_rightClickSelectedNode);
                }
                else
                {
                    selectedPath = GetPathFromTreeNode(this.ucTreeView.SelectedNode);
                }
                return selectedPath;
			}
		}

        private IDevice GetCurrentlySelectedDevice()
        {
            TreeNode node = this.ucTreeView.SelectedNode;
            if (node != null)
            {
                while (node.Parent != null)
                {
                    node = node.Parent;
                }
                return node.Tag as IDevice;
            }
            return null;
        }

        private TreeNode GetRootNode(TreeNode node)
        {
            if (node == null)
            {
                return null;
            }

            int level = node.Level;
            TreeNode rootNode = node;
            // Walks up Level times. A root node returns itself.
            while (level > 0)
            {
                rootNode = rootNode.Parent;
                level--;
            }
            return rootNode;
        }

        private IDevice GetRootDevice(TreeNode node)
        {
            // Throws when the node is null or its root carries no IDevice. Callers such as
            // SetRootNodeToDeviceName rely on that, not on a null check.
            TreeNode rootNode = GetRootNode(node);
            IDevice device = null;
            if (rootNode != null)
            {
                device = rootNode.Tag as IDevice;
            }
            if (device == null)
            {
                throw new Exception("No device associated with the root node");
            }
            return device;
        }

        /// <summary>
        /// Event raised before the selected directory is switched to a new directory.
        /// </summary>
        public event EventHandler<CancelEventArgs> BeforeSelect;

		/// <summary>
		/// Event raised after the selected directory has been switched to a new directory.
		/// </summary>
		public event EventHandler AfterSelect;

		/// <summary>
		/// Event raised before a node expands.
		/// </summary>
		public event EventHandler<CancelEventArgs> BeforeExpand;

		/// <summary>
		/// Event raised before a node collapses.
		/// </summary>
		public event EventHandler<CancelEventArgs> BeforeCollapse;

		/// <summary>
		/// Event raised when the currently selected device has been removed.
		/// </summary>
		public event EventHandler DeviceRemoved;

        /// <summary>
        /// Event which is raised when the selected device changes.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceChanged;

        #endregion

        #region UI customizing methods

        /// <summary>
        /// Refreshes the tree.
        /// </summary>
        public override void Refresh()
        {
            TreeNode node = this.ucTreeView.SelectedNode;
            DirectoryInfo selectedPath = null;
            if (node != null)
            {
                selectedPath = GetPathFromTreeNode(node);
            }
            // The path is captured first because ReOrderDeviceList clears and re-adds every root.
            // SetTreeToDir then restores the selection, calling the inner tree's Refresh, so this
            // method does not run again.
            ReOrderDeviceList();
            if (selectedPath != null && selectedPath.Exists)
            {
                SetTreeToDir(selectedPath);  
            }
            base.Refresh ();
        }

        /// <summary>
        /// Clears the tree.
        /// </summary>
        public void Clear()
        {
            this.ucTreeView.Nodes.Clear();
        }

        /// <summary>
        /// Removes a device from the tree.
        /// </summary>
        /// <param name="device"></param>
        public void RemoveDevice(IDevice device)
        {
            TreeNode node = this.FindDevice(device);
            if (node != null)
            {
                this.RemoveNodeFromTree(node);
                // DeviceRemoved fires only when the device's root node was found and removed.
                if (DeviceRemoved != null)
                {
                    this.DeviceRemoved(this, EventArgs.Empty);
                }
            }
        }

        private void RemoveNodeFromTree(TreeNode node)
        {
            if(node != null)
            {
                ucTreeView.Nodes.Remove(node);
            }
        }

		/// <summary>
		/// Refreshes the contents of a TreeNode.
		/// </summary>
		/// <param name="node">The node to refresh.</param>
		/// <param name="nodePath">The node's path. Only used if node is null.</param>
		private bool RefreshTreeNode (TreeNode node, string nodePath)
		{
			if (node != null)
			{
				nodePath = GetPathFromTreeNode(node).FullName;
			
				if (nodePath == null)
				{
					return false;
				}
			}
			else // no treenode
			{
				if (!Directory.Exists(nodePath))
				{
					return false;
				}
			}
			
			// split the path.
			// eg, "C:\\tempFolder\\myDocs\\MyPictures"
			// res
			// ["C:"][tempFolder]["myDocs][MyPictures]

			// Attempt to refresh at the next level down from the selected.
            string[] pathElements = nodePath.TrimEnd(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);

			if (pathElements.Length >= 2)
			{
				// Takes the parent folder's name; for "C:\tempFolder\myDocs\MyPictures" this is
				// "myDocs".
				string nodeLabel = pathElements[pathElements.Length-2]; //save the name
				TreeNode[] results = null;

				if (nodeLabel != string.Empty)
				{
					// search for matches from the current item down.
					results = ucTreeView.Nodes.Find(nodeLabel, true);
					
					if (results != null)
					{
						if (results.Length == 1)
						{
							ReadDirectoryLevelIntoTree(results[0]);
						}
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}
		#endregion
		#endregion

		private void ucTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Forwards the tree's drop to the control's own DragDrop subscribers.
			this.OnDragDrop (e);
		}

		private void ucTreeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Forwards key presses to the control's own KeyDown subscribers.
			this.OnKeyDown (e);
		}

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView ucTreeView;
        private System.Windows.Forms.ImageList ucTreeViewImages;

        protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoryTreeUserControl));
            this.ucTreeView = new System.Windows.Forms.TreeView();
            this.ucTreeViewImages = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // ucTreeView
            // 
            this.ucTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTreeView.FullRowSelect = true;
            this.ucTreeView.HideSelection = false;
            this.ucTreeView.HotTracking = true;
            this.ucTreeView.ImageIndex = 0;
            this.ucTreeView.ImageList = this.ucTreeViewImages;
            this.ucTreeView.Location = new System.Drawing.Point(0, 0);
            this.ucTreeView.Name = "ucTreeView";
            this.ucTreeView.SelectedImageIndex = 0;
            this.ucTreeView.ShowNodeToolTips = true;
            this.ucTreeView.Size = new System.Drawing.Size(316, 494);
            this.ucTreeView.TabIndex = 3;
            this.ucTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.ucTreeView_BeforeExpand);
            this.ucTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.ucTreeView_BeforeCollapse);
            this.ucTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ucTreeView_DragDrop);
            this.ucTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ucTreeView_AfterSelect);
            this.ucTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucTreeView_MouseDown);
            this.ucTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.ucTreeView_BeforeSelect);
            this.ucTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucTreeView_KeyDown);
            // 
            // ucTreeViewImages
            // 
            this.ucTreeViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ucTreeViewImages.ImageStream")));
            this.ucTreeViewImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ucTreeViewImages.Images.SetKeyName(0, "");
            this.ucTreeViewImages.Images.SetKeyName(1, "");
            this.ucTreeViewImages.Images.SetKeyName(2, "");
            this.ucTreeViewImages.Images.SetKeyName(3, "");
            this.ucTreeViewImages.Images.SetKeyName(4, "");
            this.ucTreeViewImages.Images.SetKeyName(5, "");
            this.ucTreeViewImages.Images.SetKeyName(6, "");
            this.ucTreeViewImages.Images.SetKeyName(7, "");
            this.ucTreeViewImages.Images.SetKeyName(8, "");
            this.ucTreeViewImages.Images.SetKeyName(9, "");
            this.ucTreeViewImages.Images.SetKeyName(10, "");
            this.ucTreeViewImages.Images.SetKeyName(11, "");
            this.ucTreeViewImages.Images.SetKeyName(12, "drv_icon_removableDrive.png");
            this.ucTreeViewImages.Images.SetKeyName(13, "drv_icon_3_5inchfloppy.png");
            this.ucTreeViewImages.Images.SetKeyName(14, "drv_icon_CDRomDrive.png");
            this.ucTreeViewImages.Images.SetKeyName(15, "drv_icon_localHardDisk.png");
            this.ucTreeViewImages.Images.SetKeyName(16, "drv_icon_networkDrive.png");
            this.ucTreeViewImages.Images.SetKeyName(17, "shortcuticon.bmp");
            this.ucTreeViewImages.Images.SetKeyName(18, "Solus_pro_Icon_16x16.png");
            this.ucTreeViewImages.Images.SetKeyName(19, "Solus_pro_24x24.png");
            this.ucTreeViewImages.Images.SetKeyName(20, "Evsalix_folder_24x24.png");
            this.ucTreeViewImages.Images.SetKeyName(21, "Evsalix_folder_open_24x24.png");
            // 
            // DirectoryTreeUserControl
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.ucTreeView);
            this.Name = "DirectoryTreeUserControl";
            this.Size = new System.Drawing.Size(316, 494);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary>
		/// Orders roots with non-Dortatro devices first and Dortatro devices last, each group by
		/// drive letter. Every top-level node must carry an IDevice in Tag, or this throws
		/// NullReferenceException.
		/// </summary>
		internal class DeviceNodeComparer : IComparer
		{
			int IComparer.Compare(Object x, Object y)  
			{
				TreeNode tnx = x as TreeNode;
				TreeNode tny = y as TreeNode;

                IDevice devX = tnx.Tag as IDevice;
                IDevice devY = tny.Tag as IDevice;

                if (devX.IsDortatroDevice && !devY.IsDortatroDevice)
                {
                    return 1;
                }
                else if (!devX.IsDortatroDevice && devY.IsDortatroDevice)
                {
                    return -1;
                }

                return devX.DriveLetter.CompareTo(devY.DriveLetter);
			}
		}
	}
}
