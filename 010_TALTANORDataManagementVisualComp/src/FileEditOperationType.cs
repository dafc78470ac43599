namespace TALTANOR.DataManagement.VisualComponents
{
    /// <summary>
    /// How files reach their target: pasted after Copy, pasted after Cut, or moved.
    /// </summary>
    public enum FileEditOperationType
    {
        CopyNPaste,
        CutNPaste,
        Move
    }
}
