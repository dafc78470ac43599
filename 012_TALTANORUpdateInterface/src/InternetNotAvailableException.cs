using System;

namespace TALTANOR.Update.Interface
{
    /// <summary>
    /// Derives from ApplicationException, so handlers catching ApplicationException also catch
    /// this.
    /// </summary>
    public class InternetNotAvailableException : ApplicationException
    {
        private string _message;

        /// <summary>
        /// The message is kept in a private field and is not passed to the base constructor.
        /// </summary>
        public InternetNotAvailableException(string message) : base()
        {
            _message = message;
        }
    }
}
