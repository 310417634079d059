/*
 * Handles files on local disk under a per-user folder formed from a module path and the current
 * user's formatted user code. Folder and file names are joined onto that base and passed through
 * EnsureWithinBase, which throws when the resolved path falls outside the user folder. Lookups of
 * existing files go through GetFile, which returns null when nothing matches. MoveSaveFile brings
 * a file from an outside source folder into the user folder.
 */
using DALTATOArchitectureBase.ExtensionMethods;
using System;
using System.IO;
using System.Linq;

namespace ERPWeb.Helper
{
    public class LocalStorageManagement
    {
        private string GetUserBasePath(string modulePath)
        {
            return modulePath + "\\" + CommonHelper.CurrentUser.UserCode.ToString(CommonHelper.UserCodeStringFormat);
        }

        /// <summary>
        /// Normalises both paths and trims trailing separators, then accepts the path only when it
        /// equals the base or starts with base plus a separator; the added separator stops
        /// "C:\m\0000123" from passing for base "C:\m\000012". Comparison ignores case, and the
        /// original path is returned unchanged.
        /// </summary>
        private static string EnsureWithinBase(string basePath, string path)
        {
            var baseFullPath = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            if (!fullPath.Equals(baseFullPath, StringComparison.OrdinalIgnoreCase) &&
                !fullPath.StartsWith(baseFullPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The path is outside the user folder.");
            }

            return path;
        }

        private DirectoryInfo GetFolder(string modulePath, string directoryName)
        {
            var basePath = GetUserBasePath(modulePath);
            var folderPath = EnsureWithinBase(basePath, basePath + "\\" + directoryName);
            return new DirectoryInfo(folderPath);
        }

        public void CreateFolder(string modulePath, string directoryName)
        {
            var folder = GetFolder(modulePath, directoryName);

            if (folder.Exists)
            {
                return;
            }

            Directory.CreateDirectory(folder.FullName);
        }

        public void DeleteFolder(string modulePath, string directoryName)
        {
            var folder = GetFolder(modulePath, directoryName);


            if (folder.Exists)
            {
                folder.GetFiles().ToList().ForEach(p =>
                {
                    p.Delete();
                });

                folder.Delete();
            }
        }

        /// <summary>
        /// The file name acts as a search pattern, so wildcards may match several files and the
        /// first is taken; no match returns null.
        /// </summary>
        private FileInfo GetFile(string modulePath, string directoryName, string fileName)
        {
            var folder = GetFolder(modulePath, directoryName);

            return folder.GetFiles(fileName).FirstOrDefault();
        }



        /// <summary>
        /// FileMode.Create overwrites an existing file, and the directory is not created here, so
        /// it must already exist (see CreateFolder).
        /// </summary>
        public void CreateFile(string modulePath, string directoryName, string fileName, Stream stream)
        {
            var basePath = GetUserBasePath(modulePath);
            var fileClient = new FileStream(EnsureWithinBase(basePath, basePath + "\\" + directoryName + "\\" + fileName), FileMode.Create);
            fileClient.Write(stream.ToArray(), 0, stream.ToArray().Length);
            fileClient.Close();
        }

        public byte[] ReadFile(string modulePath, string directoryName, string fileName)
        {          
            var fileClient = new FileStream(GetFile(modulePath, directoryName, fileName).FullName, FileMode.Open);
            var model= fileClient.ToArray();
            fileClient.Close();
            return model;
        }

        /// <summary>
        /// Reads the path as given, resolved against the process's current directory when it is
        /// relative.
        /// </summary>
        public byte[] ReadFile(string fileName)
        {
            var fileClient = new FileStream(new FileInfo(fileName).FullName, FileMode.Open);
            var model = fileClient.ToArray();
            fileClient.Close();
            return model;
        }


        public void MoveFile(string modulePath, string sourceFolderName, string fileName, string destFolderName)
        {
            var sourceFile = GetFile(modulePath, sourceFolderName, fileName);

            var basePath = GetUserBasePath(modulePath);
            var destFile = new FileInfo(EnsureWithinBase(basePath, basePath + "\\" + destFolderName + "\\" + fileName));

            sourceFile.MoveTo(destFile.FullName);
        }

        public void RenameFile(string modulePath, string folderName, string oldFileName, string newFileName)
        {
            var oldFile = GetFile(modulePath, folderName, oldFileName);

            var basePath = GetUserBasePath(modulePath);
            var newFile = new FileInfo(EnsureWithinBase(basePath, basePath + "\\" + folderName + "\\" + newFileName));

            oldFile.MoveTo(newFile.FullName);
        }

        /// <summary>
        /// Checks for null because GetFile returns null when no file matches.
        /// </summary>
        public void DeleteFile(string modulePath, string directoryName, string fileName)
        {
            var file = GetFile(modulePath, directoryName, fileName);

            if (file != null && file.Exists)
            {
                file.Delete();
            }
        }

        /// <summary>
        /// The source is taken as given and a missing source returns silently; the destination
        /// folder is created when absent, and an existing destination file is deleted first because
        /// File.Move will not overwrite.
        /// </summary>
        public void MoveSaveFile(string modulePath, string sourceFolderName, string fileName, string destFolderName)
        {
            var sourceFile = Path.Combine(sourceFolderName, fileName);
            if (!File.Exists(sourceFile))
                return;

            var employeeCode = CommonHelper.CurrentUser.UserCode.ToString(CommonHelper.UserCodeStringFormat);
            var userBasePath = Path.Combine(modulePath, employeeCode);
            var destFolder = EnsureWithinBase(userBasePath, Path.Combine(modulePath, employeeCode, destFolderName));
            var destFile = EnsureWithinBase(userBasePath, Path.Combine(destFolder, fileName));

            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);

            if (File.Exists(destFile))
                File.Delete(destFile);

            File.Move(sourceFile, destFile);
        }
    }
}
