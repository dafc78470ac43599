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
        /// The message is passed to the base constructor, so Message returns it.
        /// </summary>
        public InternetNotAvailableException(string message) : base(message)
        {
            _message = message;
        }
    }
}
