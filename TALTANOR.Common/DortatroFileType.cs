namespace TALTANOR.Common
{
    /// <summary>
    /// Unknown is the last member; values follow declaration order starting at 0.
    /// </summary>
    public enum DortatroFileType
    {
        // Button(Dortatro) Scanner file.
        Scanner,
        // JPG or BMP file.
        Image,
        // LSPI Scope file.
        LSPIScope,
        //LSPI Scope preset file
        LSPIPreset,
        // Labscope preset file, whose extension is ".lsp".
        Labscope,
        // Labscope Preset file, whose extension if ".cph"
        LabscopePreset,
        // Tire defect codes file
        Codes,
       
        Unknown
    }
}
