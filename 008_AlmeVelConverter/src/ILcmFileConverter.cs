namespace AlmeVel.Converter
{
    using System.IO;

    /// <summary>
    /// Converts an .LCM recording into an SCM image in memory.
    /// </summary>
    public interface ILcmFileConverter
    {
        MemoryStream ConvertLcmFileToScmMemoryStream(string filePath);
    }
}
