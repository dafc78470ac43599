// Stand-in for the third-party ComponentAce ZipForge archiver, which no registry serves.
// It keeps only the members that TALTANOR.Common.DeviceSettings calls and hands the work to
// SharpZipLib: entries are stored relative to BaseDir and protected by Password.
using System;
using System.IO;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace ComponentAce.Compression.ZipForge
{
    public class ZipForge : IDisposable
    {
        private ZipFile archive;

        public string FileName { get; set; }

        public string BaseDir { get; set; }

        public string Password { get; set; }

        /// <summary>FileMode.Create starts an empty archive; any other mode opens the existing one.</summary>
        public void OpenArchive(FileMode mode)
        {
            archive = mode == FileMode.Create ? ZipFile.Create(FileName) : new ZipFile(FileName);
        }

        /// <summary>Adds the files that the mask (a path whose file name may hold * and ?) names.</summary>
        public void AddFiles(string fileMask)
        {
            string mask = Path.Combine(BaseDir, fileMask);
            archive.Password = Password;
            archive.BeginUpdate();
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(mask), Path.GetFileName(mask)))
            {
                archive.Add(file, EntryName(file));
            }
            archive.CommitUpdate();
        }

        /// <summary>Extracts the entries whose names fit the mask into BaseDir.</summary>
        public void ExtractFiles(string fileMask)
        {
            Regex pattern = new Regex("^" + Regex.Escape(fileMask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            archive.Password = Password;
            foreach (ZipEntry entry in archive)
            {
                if (!entry.IsFile || !pattern.IsMatch(Path.GetFileName(entry.Name)))
                {
                    continue;
                }
                string target = Path.Combine(BaseDir, entry.Name);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (Stream input = archive.GetInputStream(entry))
                using (FileStream output = File.Create(target))
                {
                    input.CopyTo(output);
                }
            }
        }

        public void CloseArchive()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (archive != null)
            {
                archive.Close();
                archive = null;
            }
        }

        private string EntryName(string file)
        {
            string baseDir = Path.GetFullPath(BaseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullName = Path.GetFullPath(file);
            return fullName.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? fullName.Substring(baseDir.Length) : Path.GetFileName(fullName);
        }
    }
}
