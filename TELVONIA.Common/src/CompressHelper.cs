/*
 * Creates and extracts zip archives with DotNetZip. Three Compress overloads take a list of
 * file/folder items, an array of paths, or one folder; they validate their inputs and return a
 * CompressResultEnum rather than throwing. UnCompress checks every entry's target path before
 * extracting, and on one specific error it falls back to System.IO.Compression. Failures store
 * their message in the static lastError through DoException, and GetLastError returns it, so a
 * caller must read it right after the failing call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using Ionic.Zlib;

namespace TELVONIA.Common
{
    /// <summary>
    /// 压缩类
    /// </summary>
    public class CompressHelper
    {
        /// <summary>
        /// Shared by all calls and threads. Only failures write it, so after a success it still
        /// holds the previous failure's text.
        /// </summary>
        private static string lastError;

        /// <summary>
        /// UnCompress matches this as a substring of the exception message to choose the
        /// UnCompressFZB fallback. It matches only when the runtime reports that error in exactly
        /// this text.
        /// </summary>
        private const string HAS_FILE_ERROR_MESSAGE =
            "当文件已存在时，无法创建该文件。";

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="fileOrDirectoryList">要压缩的文件或文件夹</param>
        /// <param name="targetFile">压缩后的文件（包括路径）</param>
        /// <param name="password">压缩密码</param>
        /// <returns></returns>
        public static CompressResultEnum Compress(List<ZipFileOrDirectoryInfo> fileOrDirectoryList, string targetFile,
            string password)
        {
            #region 入参判断

            // All items are checked before the archive is opened, so one missing path returns
            // FileNotFound and nothing is written.
            if (fileOrDirectoryList == null || fileOrDirectoryList.Count == 0 ||
                string.IsNullOrWhiteSpace(targetFile))
            {
                return CompressResultEnum.ParameterError;
            }

            foreach (var item in fileOrDirectoryList)
            {
                if (item.isDirectory)
                {
                    if (!Directory.Exists(item.path))
                    {
                        return CompressResultEnum.FileNotFound;
                    }
                }
                else if (!File.Exists(item.path))
                {
                    return CompressResultEnum.FileNotFound;
                }
            }

            #endregion

            try
            {
                // Entry names are stored as UTF-8. A password applies to entries added after it is
                // set, which is why it is assigned before any AddFile or AddDirectory call.
                using (ZipFile zip = new ZipFile(System.Text.Encoding.UTF8))
                {
                    if (!string.IsNullOrWhiteSpace(password))
                    {
                        zip.Password = password;
                    }

                    zip.CompressionLevel = CompressionLevel.BestSpeed;
                    foreach (ZipFileOrDirectoryInfo item in fileOrDirectoryList)
                    {
                        if (item.isDirectory)
                        {
                            // Each item's directoryPathInArchive names the folder inside the
                            // archive where that item is placed.
                            zip.AddDirectory(item.path, item.directoryPathInArchive);
                        }
                        else
                        {
                            zip.AddFile(item.path, item.directoryPathInArchive);
                        }
                    }

                    zip.Save(targetFile);
                }

                return CompressResultEnum.Success;
            }
            catch (Exception err)
            {
                DoException(err);
                return CompressResultEnum.Error;
            }
        }
        
        
        /// <summary>
        /// Each path for which StringHelper.isDirectoryPath is true is added as a folder under
        /// directoryPathInArchive\Resources; every other path is added as a file directly under
        /// directoryPathInArchive. Example: with Doc, a folder's contents land in Doc\Resources and
        /// the files land in Doc.
        /// </summary>
        public static CompressResultEnum Compress(string[] filePaths, string targetFile, string directoryPathInArchive,
            string password)
        {
            #region 入参判断

            if (filePaths == null || filePaths.Length == 0 || string.IsNullOrWhiteSpace(targetFile))
            {
                return CompressResultEnum.ParameterError;
            }

            foreach (var item in filePaths)
            {
                if (StringHelper.isDirectoryPath(item))
                {
                    if (!Directory.Exists(item))
                    {
                        return CompressResultEnum.FileNotFound;
                    }
                }
                else if (!File.Exists(item))
                {
                    return CompressResultEnum.FileNotFound;
                }
            }

            #endregion

            try
            {
                using (ZipFile zip = new ZipFile(System.Text.Encoding.UTF8))
                {
                    if (!string.IsNullOrWhiteSpace(password))
                    {
                        zip.Password = password;
                    }

                    zip.CompressionLevel = CompressionLevel.BestSpeed;
                    foreach (string item in filePaths)
                    {
                        if (StringHelper.isDirectoryPath(item))
                        {
                            zip.AddDirectory(item, directoryPathInArchive + "\\Resources");
                        }
                        else
                        {
                            zip.AddFile(item, directoryPathInArchive);
                        }
                    }

                    zip.Save(targetFile);
                }

                return CompressResultEnum.Success;
            }
            catch (Exception err)
            {
                DoException(err);
                return CompressResultEnum.Error;
            }
        }

        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="foldPath">压缩的文件夹的路径</param>
        /// <param name="targetFile">要生成的压缩文件的路径（包括压缩文件的名称）</param>
        /// <param name="isFuGai">压缩的时候是否覆盖压缩文件</param>
        /// <param name="password">压缩密码（如没有传入为null）</param>
        /// <param name="directoryPathInArchive">文件压缩根目录（默认是为空）</param>
        /// <param name="isYaSuo">是否压缩（为false时只打包不压缩）</param>
        public static CompressResultEnum Compress(string foldPath, string targetFile, bool isFuGai, string password,
            string directoryPathInArchive = "", bool isYaSuo = true)
        {
            if (string.IsNullOrWhiteSpace(foldPath) || string.IsNullOrWhiteSpace(targetFile))
            {
                return CompressResultEnum.ParameterError;
            }

            // With isFuGai false, an existing targetFile returns ZipHasExist before anything is
            // touched. With true, the method goes on to Save at the same path.
            if (!isFuGai && File.Exists(targetFile))
            {
                return CompressResultEnum.ZipHasExist;
            }

            try
            {
                // A missing source folder is created, so the call produces an archive of an empty
                // folder instead of returning FileNotFound.
                if (!Directory.Exists(foldPath))
                {
                    Directory.CreateDirectory(foldPath);
                }

                using (ZipFile zip = new ZipFile(System.Text.Encoding.UTF8))
                {
                    if (!string.IsNullOrWhiteSpace(password))
                    {
                        zip.Password = password;
                    }

                    // With isYaSuo false, files are stored without compression.
                    zip.CompressionLevel = !isYaSuo ? CompressionLevel.None : CompressionLevel.BestSpeed;

                    // A blank directoryPathInArchive puts the folder's contents at the archive
                    // root.
                    if (string.IsNullOrWhiteSpace(directoryPathInArchive))
                    {
                        zip.AddDirectory(foldPath);
                    }
                    else
                    {
                        zip.AddDirectory(foldPath, directoryPathInArchive);
                    }

                    zip.Save(targetFile);
                }

                return CompressResultEnum.Success;
            }
            catch (Exception err)
            {
                DoException(err);
                return CompressResultEnum.Error;
            }
        }

        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="sourceFile">待解压的压缩文件</param>
        /// <param name="targetPath">解压缩的目标文件夹</param>
        /// <param name="password">压缩密码</param>
        /// <returns></returns>
        public static CompressResultEnum UnCompress(string sourceFile, string targetPath, string password)
        {
            #region 入参判断

            if (string.IsNullOrWhiteSpace(sourceFile) || string.IsNullOrWhiteSpace(targetPath)
            )
            {
                return CompressResultEnum.ParameterError;
            }

            if (!File.Exists(sourceFile))
            {
                return CompressResultEnum.FileNotFound;
            }

            #endregion

            try
            {
                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }

                // Entry names are decoded with the system's default ANSI code page.
                ReadOptions options = new ReadOptions();
                options.Encoding = System.Text.Encoding.Default;
                using (var zip = ZipFile.Read(sourceFile, options))
                {
                    // Set before extraction so that encrypted entries can be read. A null or wrong
                    // password makes extracting those entries throw, which lands in the catch as
                    // Error.
                    zip.Password = password;
                    string basePath = Path.GetFullPath(targetPath);
                    // Every entry is checked before anything is written, so a single entry that
                    // resolves outside targetPath aborts the whole extraction with an IOException,
                    // reported as Error.
                    foreach (ZipEntry entry in zip)
                    {
                        if (!IsInsideFolder(basePath, entry.FileName))
                        {
                            throw new IOException("压缩包条目路径超出解压目录:" + entry.FileName);
                        }
                    }
                    // Existing files in targetPath are overwritten without any prompt.
                    zip.ExtractAll(targetPath, ExtractExistingFileAction.OverwriteSilently);
                }

                return CompressResultEnum.Success;
            }
            catch (Exception err)
            {
                // Only an error whose message contains HAS_FILE_ERROR_MESSAGE is retried with
                // UnCompressFZB, and that retry takes no password.
                if (err.Message.IndexOf(HAS_FILE_ERROR_MESSAGE) >= 0)
                {
                    return UnCompressFZB(sourceFile, targetPath);
                }
                DoException(err);
                return CompressResultEnum.Error;
            }
        }

        /// <summary>
        /// 获取错误文本
        /// </summary>
        /// <returns>错误文本描述信息</returns>
        public static string GetLastError()
        {
            return lastError;
        }

        /// <summary>
        /// Resolves the entry against the root and accepts it only if the result is the root itself
        /// or starts with the root plus a separator. The appended separator stops a sibling such as
        /// D:\out2 from matching root D:\out. Example: ..\x.txt under D:\out resolves to D:\x.txt
        /// and is rejected. The comparison ignores case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string entryName)
        {
            string root = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(Path.Combine(root + Path.DirectorySeparatorChar, entryName))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return fullPath.Equals(root, StringComparison.OrdinalIgnoreCase) ||
                   fullPath.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private static void DoException(Exception ex)
        {
            // Prefers the inner exception's message when one is present.
            if (ex.InnerException != null)
            {
                lastError = ex.InnerException.Message;
            }
            else
            {
                lastError = ex.Message;
            }
        }

        private static CompressResultEnum UnCompressFZB(string sourceFile, string targetPath)
        {
            try
            {
                // Uses System.IO.Compression with the default code page for entry names. This API
                // takes no password and throws an IOException if a file to be extracted already
                // exists.
                System.IO.Compression.ZipFile.ExtractToDirectory(sourceFile, targetPath, System.Text.Encoding.Default);
                return CompressResultEnum.Success;
            }
            catch (Exception err)
            {
                DoException(err);
                return CompressResultEnum.Error;
            }
        }
    }
}
