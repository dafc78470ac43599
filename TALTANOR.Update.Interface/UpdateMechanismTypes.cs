using System;

namespace TALTANOR.Update.Interface
{

    /// <summary>
    /// Enum for possible update mechanisms. 
    /// </summary>
    public enum UpdateMechanismTypes
    {
        /// <summary> Customer update. </summary>
        Customer,
        /// <summary> Engineering update. </summary>
        Engineering,
        /// <summary> Development update. </summary>
        Development
    }
}
