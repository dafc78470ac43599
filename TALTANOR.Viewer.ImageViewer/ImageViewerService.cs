using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using TALTANOR.Viewer.Interface;

namespace TALTANOR.Viewer.ImageViewer
{
	/// <summary>
	/// Viewer Service to view the manual repair procs images.
	/// </summary>
    public class ImageViewerService : IFileViewerService
	{
        /// <summary>
        /// Upper case, without a leading dot.
        /// </summary>
        static string[] m_supported_File_Extensions = new string[] { "BMP", "GIF", "JPG", "SPS" };
        List<Type> m_supportedServices;

        public ImageViewerService()
        {
            m_supportedServices = new List<Type>(1);
            m_supportedServices.Add(typeof(IFileViewerService));
        }

        public ReadOnlyCollection<string> SupportedFileExtensions
        {
            get
            {
                // Returns a new copy each call, so callers cannot change the shared array.
                return new List<string>(m_supported_File_Extensions).AsReadOnly();
            }
        }

        /// <summary>
        /// Opens the specified image file. 
        /// </summary>
        /// <param name="filePath">The file path to the Image.</param>
        /// <exception cref="Exception">The file cannot be displayed.</exception>
        public void ShowFile(string filePath)
        {
            // Each call opens a separate window, and no reference to it is kept. Load errors from
            // Show reach the caller.
            var form = new ImageViewer();

            try
            {
                form.Show(filePath);
            }
            catch
            {
                // The window is never shown, so it is disposed here.
                form.Dispose();
                throw;
            }
        }

        #region IXtService Members

        public string Name
        {
            get { return "ImageViewerServiceProvider"; }
        }

        public ReadOnlyCollection<Type> RequiredServices
        {
            // This service has no dependencies, which is why Initialize ignores the broker.
            get { return new List<Type>(0).AsReadOnly(); }
        }

        public void Initialize(DortaTro.XtFramework.IXtServiceBroker broker) { /* No initialization needed */ }

        public ReadOnlyCollection<Type> SupportedServices
        {
            get { return m_supportedServices.AsReadOnly(); }
        }

        #endregion

        #region IServiceProvider Members

        public object GetService(Type serviceType)
        {
            object service = null;

            // Only IFileViewerService resolves to this instance. Every other type returns null.
            if (serviceType == typeof(IFileViewerService))
            {
                service = this;
            }

            return service;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            /* No Cleanup Needed */
        }

        #endregion
    }
}
