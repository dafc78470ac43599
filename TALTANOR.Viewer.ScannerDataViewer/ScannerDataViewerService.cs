/*
 * Registers a viewer for six scanner-data file extensions and hands each file to ScannerViewer,
 * which opens it in an external program. The service keeps no state beyond its fixed extension
 * list and its one-entry list of offered service types. Initialize and Dispose do nothing, so its
 * members can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using DortaTro.XtFramework;

using TALTANOR.Viewer.Interface;
using System.Windows.Forms;

namespace TALTANOR.Viewer.ScannerDataViewer
{
    public class ScannerDataViewerService : IFileViewerService
    {

        #region member variables...


        private List<Type> m_supportedServices;

        /// <summary>
        /// Extensions are upper case with no leading dot. SupportedFileExtensions copies this
        /// static array on every read, so callers cannot change it.
        /// </summary>
        private static string[] m_supported_File_Extensions = new string[] 
        {
            "SCM",  
            "SCP",  
            "SCS",  
            "SPM",      
            "PIDS",
            "LCM"
        };

        #endregion


        public ScannerDataViewerService()
        {
            this.m_supportedServices = new List<Type>(1);
            this.m_supportedServices.Add(typeof(IFileViewerService));
        }


        #region IFileViewerService Members...

        public ReadOnlyCollection<string> SupportedFileExtensions
        {
            get { return new List<string>(m_supported_File_Extensions).AsReadOnly(); }
        }

        public void ShowFile(string filePath)
        {
            // Each call creates a fresh ScannerViewer, and Show returns once the process is
            // started, without waiting for the viewer to close.
            new ScannerViewer().Show(filePath);
        }

        #endregion

        #region IXtServiceProvider Members...

        public void Initialize(IXtServiceBroker broker)
        {
            // do nothing, since this service doesn't require any other services
        }

        public String Name
        {
            get { return "ScannerDataViewerServiceProvider"; }
        }

        public ReadOnlyCollection<Type> RequiredServices
        {
            get 
            {
                // this service doesn't require any other services, so return empty collection
                return new List<Type>(0).AsReadOnly();
            }
        }

        public ReadOnlyCollection<Type> SupportedServices
        {
            get 
            {
                return this.m_supportedServices.AsReadOnly();
            }
        }

        #endregion

        #region IServiceProvider Members...

        public object GetService(Type serviceType)
        {
            // Only an exact IFileViewerService type matches and returns this instance. Any other
            // type, including a derived one, gets null, which agrees with SupportedServices.
            if (serviceType == typeof(IFileViewerService))
            {
                return this;
            }
            return null;
        }

        #endregion

        #region IDisposable Members...

        public void Dispose()
        {
            // we don't have anything that needs to be disposed of
        }

        #endregion

    }
}
