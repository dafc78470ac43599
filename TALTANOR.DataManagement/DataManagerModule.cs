/*
 * Wraps a DataManagerMain control as a host module. The constructor keeps the service broker and
 * builds the control, InitializeModule later hands the broker to the control, and Control and
 * MenuStrip expose the control and its menu to the host.
 */
using System;
using System.Windows.Forms;
using System.Xml;

using DortaTro.XtFramework;
using TALTANOR.DataManagement.Interface;
using TALTANOR.DataManagement.VisualComponents;

namespace TALTANOR.DataManagement {
    public class DataManagerModule : IDataManagerModule, IXtModule, IXtMenuProvider {
       
        private IXtServiceBroker m_broker;
        private DataManagerMain m_moduleControl;

        /// <summary>
        /// Ignores the xml argument and delegates to the broker-only constructor.
        /// </summary>
        [Obsolete("This constructor has been deprecated. Use DataManagerModule(IXtServiceBroker) instead")]
        public DataManagerModule(IXtServiceBroker broker, XmlElement xml) : this(broker) { }

        public DataManagerModule(IXtServiceBroker broker) {
            m_broker = broker;
            m_moduleControl = new DataManagerMain();
        }         
        
        
        #region IXtModule Members

        /// <summary>
        /// Activation and deactivation do nothing, so the same control instance is kept throughout.
        /// </summary>
        public void Activate() {}
        public Control Control { get { return m_moduleControl;} }
        public void Deactivate() {}
        public void InitializeModule() {
            m_moduleControl.Initialize(m_broker);
        }
        public string Title { get { return "Data Manager"; } }

        #endregion

        #region IXtMenuProvider Members
        public MenuStrip MenuStrip { get { return m_moduleControl.MenuStrip; } }

        #endregion
       
    }
}
