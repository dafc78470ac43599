namespace TALTANOR.Common
{
    /// <summary>
    /// Indexes of the dialog button icons in TALTANORDialogButton's imageListButtons.
    /// </summary>
    public enum ButtonIconList
    {
        applyicon16x16 = 0,
        cancelicon16x16 = 2,
        okicon16x16 = 4
    }
}
