/*
 * Base view model that raises PropertyChanged so WPF bindings refresh; TabHeaderString is virtual
 * so derived view models can override it.
 */
using System.ComponentModel;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region Public (Members)

        #region Properties
        public virtual string TabHeaderString { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The argument must match the bound property's name; with no subscribers the call does
        /// nothing.
        /// </summary>
        internal void RaisePropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }

}
