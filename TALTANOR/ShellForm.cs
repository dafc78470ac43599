using System;
using System.Drawing;
using System.Windows.Forms;
using DortaTro.XtFramework;
using TALTANOR.DataManagement;

namespace TALTANOR
{
    /// <summary>
    /// The TALTANOR window: hosts the Data Manager module, its menu bar above its control.
    /// </summary>
    internal class ShellForm : Form
    {
        private XtServiceBroker m_broker;
        private DataManagerModule m_module;

        public ShellForm(XtServiceBroker broker)
        {
            m_broker = broker;
            m_module = new DataManagerModule(broker);

            Text = m_module.Title;
            ClientSize = new Size(1000, 700);
            Controls.Add(m_module.Control);
            Controls.Add(m_module.MenuStrip);
            MainMenuStrip = m_module.MenuStrip;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_module.InitializeModule();
        }

        /// <summary>
        /// Disposing the control saves the last folder browsed, so it is done while the tree still
        /// holds its selection; then the providers are disposed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            m_module.Control.Dispose();
            m_broker.Dispose();
        }
    }
}
