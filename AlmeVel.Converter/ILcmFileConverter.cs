using System.IO;

namespace AlmeVel.Converter
{
    /// <summary>
    /// Converts an .LCM recording into the SCM form that ScannerDataViewer's SCM loader reads.
    /// </summary>
    public interface ILcmFileConverter
    {
        MemoryStream ConvertLcmFileToScmMemoryStream(string filePath);
    }
}
