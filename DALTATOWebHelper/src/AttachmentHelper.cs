using System.IO;

namespace DALTATOWeb.Helper
{
    /// <summary>
    /// Puts an uploaded file (kept in a temporary folder) into the folder of the record it belongs to.
    /// </summary>
    public static class AttachmentHelper
    {
        /// <summary>
        /// Moves (or, with copyFile, copies) sourceFile to destinationFolder/fileName, creating the
        /// folder and replacing a file of that name. With deleteUnnecessaryFile the other files of the
        /// folder are deleted, so that it holds this file only. A missing source changes nothing.
        /// Returns the path of the saved file.
        /// </summary>
        public static string SaveRequestFile(string destinationFolder, string sourceFile, string fileName, bool deleteUnnecessaryFile = true, bool copyFile = false)
        {
            var destinationFile = Path.Combine(destinationFolder, Path.GetFileName(fileName));
            if (!File.Exists(sourceFile))
            {
                return destinationFile;
            }

            Directory.CreateDirectory(destinationFolder);
            var sourcePath = Path.GetFullPath(sourceFile);
            if (deleteUnnecessaryFile)
            {
                foreach (var file in Directory.GetFiles(destinationFolder))
                {
                    if (Path.GetFullPath(file) != sourcePath)
                    {
                        File.Delete(file);
                    }
                }
            }

            if (sourcePath == Path.GetFullPath(destinationFile))
            {
                return destinationFile;
            }

            if (copyFile)
            {
                File.Copy(sourceFile, destinationFile, true);
            }
            else
            {
                if (File.Exists(destinationFile))
                {
                    File.Delete(destinationFile);
                }
                File.Move(sourceFile, destinationFile);
            }
            return destinationFile;
        }
    }
}
