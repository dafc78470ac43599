using TALTANOR.DeviceManagement.Interface;
using System;
using System.Collections.Generic;

namespace TALTANOR.Update.Interface
{
    /// <summary>
    /// Interface for downloadable update.
    /// </summary>
    public interface IUpdate : IComparable<IUpdate>
    {

        /// <summary>
        /// These properties are mutable, so any holder of the reference can change them after a
        /// check has returned them.
        /// </summary>
        string Type { get; set; }

        Version Version { get; set; }

        /// <summary>
        /// The filename of the update for the product.
        /// </summary>
        string Filename { get; set; }

        /// <summary>
        /// Full description of the update.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Local file path to the file associated with the update.
        /// </summary>
        string FullPath { get; set; }

        /// <summary>
        /// Online location of the file associated with the update.
        /// </summary>
        Uri Uri { get; set; }

        /// <summary>
        /// The update file size.
        /// </summary>
        long Size { get; set; }

        string CountryCode { get; set; }

        string DID { get; set; }
        int OsType { get; set; }

        PayloadType PayloadType { get; set; }

        /// <summary>
        /// List of what the update can be applied to.
        /// </summary>
        List<string> Targets { get; set; }

        /// <summary>
        /// Implementations decide what counts as valid; callers should check the result before
        /// applying the update.
        /// </summary>
        bool Validate();
    }
}
