/*
 * Event payload that carries a single log text string, set at construction and exposed read-only
 * through Text.
 */
using System;

namespace TALTANOR.DeviceManagement.Interface
{
    public class DeviceLogEventArgs : EventArgs
    {
        private string m_text;

        public string Text
        {
            get { return m_text; }
        }

        public DeviceLogEventArgs(string text)
        {
            m_text = text;
        }
    }
}
