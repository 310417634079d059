/*
 * Stores files for the current client in an Azure file share named after the client code, under a
 * directory tree of branch, module and a middle path fixed at construction. The connection string
 * is built once in the constructor, while client code and branch are read from the current user on
 * every use. Every public call resolves its folder through GetFolder or GetFolderNotAsync, which
 * first creates the whole directory chain. Files are then created, uploaded, read, copied or
 * deleted through the Azure Files SDK clients, with async and blocking variants of the same steps.
 */
using Azure.Storage.Files.Shares;
using Azure.Storage.Files.Shares.Models;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static Models.WorkFlow.WorkFlowMapping;

namespace ERPWeb.Helper
{
    public class AzureStorageManagement
    {
        private string _module;
        private string _middlePath;
        private string _azureServicePlanConnectionStringPlan;

        /// <summary>
        /// Format string that left-pads the client code with zeros to six digits.
        /// </summary>
        private string _clientCodeStringFormat
        {
            get
            {
                return "000000";
            }
        }

        /// <summary>
        /// Share name derived from the client code, e.g. client code 42 gives "000042", and a
        /// missing code (0) gives "000000".
        /// </summary>
        private string _clientCodeShareName
        {
            get
            {
                return _clientCode.ToString(_clientCodeStringFormat) ?? "";
            }
        }

        /// <summary>
        /// Root directory inside the share that every folder and file of this instance lives under,
        /// e.g. branch 3, module "Sales" and middle path "Orders" give "3/Sales/Orders".
        /// </summary>
        private string _baseUserPath
        {
            get
            {
                return $"{_branchId}/{_module}/{_middlePath}";
            }
        }

        /// <summary>
        /// Read from the current user on each access rather than cached, so share and paths follow
        /// whoever is current at call time.
        /// </summary>
        private int _clientCode
        {
            get
            {
                return CommonHelper.CurrentUser.Client.ClientCode ?? 0;
            }
        }

        private int _branchId
        {
            get
            {
                return CommonHelper.CurrentUser.SelectedBranchId;
            }
        }

        /// <summary>
        /// Module and middle path are fixed for the life of the instance and form the second and
        /// third levels of every path.
        /// </summary>
        public AzureStorageManagement(AzureServicePlanEnum azureServicePlanEnum, string module, string middlePath)
        {
            _azureServicePlanConnectionStringPlan = GetPlanConnectionString(azureServicePlanEnum);
            _module = module;
            _middlePath = middlePath;
        }

        /// <summary>
        /// Builds an account-key connection string for the chosen plan over https on the public
        /// Azure storage endpoint suffix.
        /// </summary>
        private string GetPlanConnectionString(AzureServicePlanEnum azureServicePlanEnum)
        {
            string protocol = "https";
            string endpointSuffix = "core.windows.net";
            string accountName;
            string accountKey;

            if (azureServicePlanEnum == AzureServicePlanEnum.Plan1)
            {
                accountName = "<storage-account-name>";
                accountKey = "<storage-account-key>";
            }
            else
            {
                accountName = "";
                accountKey = "";
            }

            return $"defaultEndpointsProtocol={protocol};accountName={accountName};accountKey={accountKey};endpointSuffix={endpointSuffix}";
        }

        /// <summary>
        /// Creates branch, then branch/module, then the full base path, one level at a time,
        /// because the file service does not create missing parent directories; the order must stay
        /// parent first.
        /// </summary>
        private async Task InitializeAsync()
        {
            await new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, _branchId.ToString()).CreateIfNotExistsAsync();
            await new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, $"{_branchId}/{_module}").CreateIfNotExistsAsync();
            await new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, _baseUserPath).CreateIfNotExistsAsync();
        }

        /// <summary>
        /// Rejects any segment that is ".." after trimming, splitting on both slash kinds, e.g.
        /// "a/../b" or "a\ ..\b" throw while "a..b" passes; null passes unchecked, and callers
        /// ignore the return value.
        /// </summary>
        private static string CheckRelativePath(string path)
        {
            if (path != null && path.Split('/', '\\').Any(p => p.Trim() == ".."))
            {
                throw new ArgumentException("The path must not contain parent directory segments.", nameof(path));
            }

            return path;
        }

        /// <summary>
        /// Checks the name, builds the directory chain, then creates the requested subfolder, so
        /// even lookups and deletes leave the folder in place on the share.
        /// </summary>
        private async Task<ShareDirectoryClient> GetFolder(string directoryName)
        {
            CheckRelativePath(directoryName);

            await InitializeAsync();


            var dir = new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, $"{_baseUserPath}/{directoryName}");

            await dir.CreateIfNotExistsAsync();

            return dir;
        }

        /// <summary>
        /// Removes the top-level files one by one before deleting the directory, because the file
        /// service only deletes empty directories.
        /// </summary>
        public async Task DeleteFolder(string directoryName)
        {
            var dir = await GetFolder(directoryName);

         
            if (await dir.ExistsAsync())
            {
                foreach (var p in dir.GetFilesAndDirectories().ToList())
                {
                    if (!p.IsDirectory)
                    {
                        await dir.GetFileClient(p.Name).DeleteIfExistsAsync();
                    }
                }
            }

            await dir.DeleteIfExistsAsync();
        }

        public async Task CreateFolder(string directoryName)
        {
            var dir = await GetFolder(directoryName);


            await dir.CreateIfNotExistsAsync();
        }

        // FILE //////////////////////////////////////////////////////////////////////////////////////

        private async Task<ShareFileClient> GetFile(string directoryName, string fileName)
        {
            CheckRelativePath(fileName);

            var folder = await GetFolder(directoryName);


            return folder.GetFileClient(fileName);
        }

        /// <summary>
        /// Rewinds the stream first, so it must be seekable, then creates the file at the full
        /// stream length and fills it with ranges.
        /// </summary>
        public async Task CreateFile(string directoryName, string fileName, Stream stream)
        {
            try
            {
                stream.Seek(0, SeekOrigin.Begin);

                CheckRelativePath(fileName);
                var folder = await GetFolder(directoryName);




                var fileClient = await folder.CreateFileAsync(fileName, stream.Length);
                // 4 MiB is the largest range the file service accepts in one upload request, so
                // anything up to that goes in a single call.
                if (stream.Length <= 4194304)//4 mb
                {
                    await fileClient.Value.UploadRangeAsync(new Azure.HttpRange(0, stream.Length), stream);
                }
                else
                {
                    long index = 0;
                    // Larger streams are sent in 4 MiB chunks at increasing offsets, e.g. 10 MiB
                    // becomes ranges at 0, 4 MiB and 8 MiB, the last 2 MiB long.
                    var buffer = new byte[4194304];//4 mb

                    int bytesRead;

                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // The MemoryStream wraps the shared buffer without copying it, which works
                        // only because each upload is awaited before the next Read overwrites the
                        // buffer.
                        var ms = new MemoryStream(buffer, 0, bytesRead);
                        await fileClient.Value.UploadRangeAsync(new Azure.HttpRange(index, ms.Length), ms);
                        index += ms.Length;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Blocking counterpart of InitializeAsync with the same parent-first order.
        /// </summary>
        private void InitializeNotAsync()
        {
            new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, _branchId.ToString()).CreateIfNotExists();
            new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, $"{_branchId}/{_module}").CreateIfNotExists();
            new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, _baseUserPath).CreateIfNotExists();
        }

        private ShareDirectoryClient GetFolderNotAsync(string directoryName)
        {
            CheckRelativePath(directoryName);

            InitializeNotAsync();



            var dir = new ShareDirectoryClient(_azureServicePlanConnectionStringPlan, _clientCodeShareName, $"{_baseUserPath}/{directoryName}");

            dir.CreateIfNotExists();

            return dir;
        }

        /// <summary>
        /// Public so callers can work with the file client directly; calling it still creates the
        /// folder chain.
        /// </summary>
        public ShareFileClient GetFileNotAsync(string directoryName, string fileName)
        {
            CheckRelativePath(fileName);

            return GetFolderNotAsync(directoryName).GetFileClient(fileName);
        }

        /// <summary>
        /// Unlike CreateFile, the stream is not rewound and is sent as one range of its full length
        /// in a single request.
        /// </summary>
        public void UploadFile(string directoryName, string fileName, Stream stream)
        {
            var file = GetFileNotAsync(directoryName, fileName);

            file.Create(stream.Length);
            file.UploadRange(new Azure.HttpRange(0, stream.Length), stream);
        }

        public void DeleteFolderNotAsync(string directoryName)
        {
            var dir = GetFolderNotAsync(directoryName);


            if (dir.Exists())
            {
                dir.GetFilesAndDirectories().ToList().ForEach(p =>
                {
                    if (!p.IsDirectory)
                    {
                        dir.GetFileClient(p.Name).DeleteIfExists();
                    }
                });
            }

            dir.DeleteIfExists();
        }

        /// <summary>
        /// Copies the download into memory in 1 KiB blocks until a read returns nothing; any
        /// exception, including a missing file, yields null, so callers must check for null.
        /// </summary>
        public async Task<byte[]> ReadFile(string directoryName, string fileName)
        {
            try
            {
                var fileClient = await GetFile(directoryName, fileName);

                var downloadFileInfo = (await fileClient.DownloadAsync()).Value;
                Stream stream = downloadFileInfo.Content;

                using (var memoryStream = new System.IO.MemoryStream())
                {
                    int read;

                    do
                    {
                        var buffer = new byte[1024];
                        read = stream.Read(buffer, 0, 1024);
                        memoryStream.Write(buffer, 0, read);

                    } while (stream.CanRead && read > 0);

                    return memoryStream.ToArray();
                }


            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Copies to the same file name in the destination folder, then deletes the source only
        /// when the service reports the copy already finished; a copy that is still pending leaves
        /// both files.
        /// </summary>
        public async Task MoveFile(string sourceFolderName, string fileName, string destFolderName)
        {
            var sourceFile = await GetFile(sourceFolderName, fileName);
            var destFile = await GetFile(destFolderName, fileName);

            var copyResult = await destFile.StartCopyAsync(sourceFile.Uri);

            if (copyResult.Value.CopyStatus == CopyStatus.Success)
            {
                await sourceFile.DeleteIfExistsAsync();
            }
        }

        /// <summary>
        /// Same copy-then-delete pattern as MoveFile, within one folder under a new name.
        /// </summary>
        public async Task RenameFile(string folderName, string oldFileName, string newFileName)
        {
            var oldFile = await GetFile(folderName, oldFileName);
            var newFile = await GetFile(folderName, newFileName);

            var copyResult = await newFile.StartCopyAsync(oldFile.Uri);

            if (copyResult.Value.CopyStatus == CopyStatus.Success)
            {
                await oldFile.DeleteIfExistsAsync();
            }
        }

        /// <summary>
        /// A missing file is not an error because DeleteIfExistsAsync is used, though the folder
        /// chain is still created first.
        /// </summary>
        public async Task DeleteFile(string directoryName, string fileName)
        {
            var fileClient = await GetFile(directoryName, fileName);

            await fileClient.DeleteIfExistsAsync();
        }
    }
}
