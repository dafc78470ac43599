/*
 * Carries the DortatroFile that FilesListBase passes to FileActivated handlers when a row holding
 * it is double-clicked.
 */
using System;
using TALTANOR.DataManagement.VisualComponents;

namespace TALTANOR.DataManagement.VisualComponents
{
    public class FileListEventArgs : EventArgs
    {
        private TALTANOR.Common.DortatroFile m_file;
        public TALTANOR.Common.DortatroFile File { get { return this.m_file; } }

        public FileListEventArgs(TALTANOR.Common.DortatroFile file)
        {
            this.m_file = file;
        }
    }
}
