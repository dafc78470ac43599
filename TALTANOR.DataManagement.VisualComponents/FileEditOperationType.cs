namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// How pasted files reach their target: copied after Copy, moved after Cut.
    /// </summary>
    public enum FileEditOperationType
    {
        CopyNPaste,
        CutNPaste
    }
}
