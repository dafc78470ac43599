/*
 * Identifies a button kind, with None meaning no button.
 */
namespace TALTANOR.Common.Control
{
    public enum ButtonType
    {
        None,
        Ok,
        Cancel,
        Apply
    }
}
