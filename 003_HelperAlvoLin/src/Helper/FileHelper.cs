/*
 * Static helpers for Windows desktop file work: kernel32 short/long path conversion, WinForms
 * pickers, creating, reading, writing and deleting files and folders, encoding detection,
 * application folder locations, process start and kill, and version comparison. Many members catch
 * exceptions and return null, false, 0 or their input, while others let errors reach the caller,
 * so check each before relying on it. AppDataPath is the root most locations build on: it is
 * computed once, cached and created, and the settings, temp, random-file, handle-file and
 * executable paths sit under it. GetFullPath creates folders as a side effect, and text reads and
 * writes take their encoding from GetFileEncodeType.
 */
using Helper.AlvoLin;
using Settings = Helper.Properties.Settings;
using Helper.SimpleHelpers;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Helper
{
    /// <summary>
    /// 提供简化文件操作。
    /// </summary>
    public static class FileHelper
    {
        #region api get short/long path
        /// <summary>
        /// MAX_PATH sizes both StringBuilder buffers below and is passed to the kernel32 calls as
        /// the buffer length.
        /// </summary>
        const int MAX_PATH = 260;
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern uint GetLongPathName(string shortname, StringBuilder longnamebuff, uint buffersize);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(
            [MarshalAs(UnmanagedType.LPTStr)] string path,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath,
            int shortPathLength
            );

        /// <summary>
        /// convert to short path name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetShortPath(string name)
        {
            var sb = new StringBuilder(MAX_PATH);

            // A zero return from GetShortPathName means the call failed, for example when the path
            // does not exist, and the input is handed back unchanged instead of throwing.
            if (GetShortPathName(name, sb, MAX_PATH) == 0)
            {
                return name; //error
            }

            return sb.ToString();
        }
        /// <summary>
        /// convert to long path name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetLongPath(string name)
        {
            var sb = new StringBuilder(MAX_PATH);
            // Same pattern as GetShortPath: GetLongPathName expands short 8.3 components, and a
            // zero return gives back the input unchanged.
            if (GetLongPathName(name, sb, MAX_PATH) == 0)
            {
                return name; //error
            }
            return sb.ToString();
        }
        #endregion

        #region Directory

        /// <summary>
        /// Shows a folder picker owned by the process main form when no owner is given. An OK
        /// result is trimmed and created on disk if missing, while Cancel or any exception yields
        /// null; an empty title falls back to the built-in prompt.
        /// </summary>
        [STAThread]
        public static string GetPathByFolderDialog(string title = null, string initPath = null, IWin32Window owner = null)
        {
            string res_path = null;
            try
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.Description = (title.NoEmpty()) ? title : "请选择保存路径";//设置此次文件选择的弹出窗口提示语  
                folderBrowserDialog.SelectedPath = initPath;
                if (owner == null)
                {
                    owner = GetMainForm();
                }
                if (folderBrowserDialog.ShowDialog(owner) == DialogResult.OK)
                {
                    res_path = folderBrowserDialog.SelectedPath.Trim();
                    if (!Directory.Exists(res_path))
                    {
                        Directory.CreateDirectory(res_path);
                    }
                }
            }
            catch (Exception )
            {

            }
            return res_path;
        }
        /// <summary>
        /// Save dialog with a skin-file filter by default, which a null filter also falls back to.
        /// Returns the chosen path without creating anything, or null on Cancel or any exception.
        /// </summary>
        public static string GetPathBySaveFileDialog(string filter = "皮肤文件|*.skin", string initPath = null, string fileName = null, IWin32Window owner = null)
        {
            string pathname = null;
            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = filter ?? "皮肤文件|*.skin";
                saveDialog.InitialDirectory = initPath;
                saveDialog.FileName = fileName;
                if (owner == null)
                {
                    owner = GetMainForm();
                }
                if (saveDialog.ShowDialog(owner) == DialogResult.OK)
                {
                    pathname = saveDialog.FileName;
                }
            }
            catch (Exception)
            {

            }

            return pathname;
        }
        /// <summary>
        /// Same flow as GetPathBySaveFileDialog but with an open dialog, which by default only
        /// accepts existing files; null on Cancel or error.
        /// </summary>
        public static string GetPathByOpenFileDialog(string filter = "皮肤文件|*.skin", string initPath = null, string fileName = null, IWin32Window owner = null)
        {
            string pathname = null;
            try
            {
                OpenFileDialog saveDialog = new OpenFileDialog();
                saveDialog.Filter = filter ?? "皮肤文件|*.skin";
                saveDialog.InitialDirectory = initPath;
                saveDialog.FileName = fileName;
                if (owner == null)
                {
                    owner = GetMainForm();
                }
                if (saveDialog.ShowDialog(owner) == DialogResult.OK)
                {
                    pathname = saveDialog.FileName;
                }
            }
            catch (Exception)
            {

            }

            return pathname;
        }
        private static IWin32Window GetMainForm()
        {
            // Control.FromHandle gives null when the main window handle is not a control of this
            // process, for example before any window exists, so the dialogs then receive a null
            // owner.
            return (Form)Control.FromHandle(Process.GetCurrentProcess().MainWindowHandle);
        }

        /// <summary>
        /// 返回完整的目录
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="file">文件名</param>
        /// <returns>路径+文件名</returns>
        public static string GetFullPath(string path, string path2 = "", string file = "")
        {
            // Always tries to create path itself first, then joins the parts; the joined parent is
            // created only when both path2 and file are non-empty. Example: GetFullPath(A, "Temp")
            // creates A and returns A\Temp without creating Temp, while GetFullPath(A, "RandFile",
            // "x.tmp") also creates A\RandFile. If creating path fails, including for a null path,
            // the input comes back unchanged.
            string fullpath = path;
            try
            {
                Directory.CreateDirectory(fullpath);
                fullpath = Path.Combine(path, path2, file);
                if (path2.NoEmpty() && file.NoEmpty())
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fullpath));
                }
            }
            catch (Exception)
            { }

            return fullpath;
        }
        public static string ToFullPath(this string path)
        {
            try
            {
                // With RelativeOrAbsolute, drive-letter paths such as C:\x count as absolute and
                // are returned as given; relative ones are joined onto the startup folder through
                // GetFullPath. Strings the Uri constructor rejects also come back unchanged.
                Uri uri = new Uri(path, UriKind.RelativeOrAbsolute);
                if (!uri.IsAbsoluteUri)
                {
                    path = GetFullPath(Application.StartupPath, path, "");
                }
            }
            catch (Exception)
            {

            }
            return path;
        }

        public static bool IsIncludeDir(string fileName)
        {
            // Only the drive-letter form counts: "C:\a" gives true, while relative paths and UNC
            // paths such as \\server\share give false.
            if(fileName!=null)
            return fileName.ToLower().Contains(":\\");
            return false;
        }
        /// <summary>
        /// 判断指定的目录是否存在
        /// </summary>
        /// <param name="directoryPath">指定目录的绝对路径</param>
        /// <returns></returns>
        public static bool IsExistDirectory(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }
        /// <summary>
        /// 判断指定文件是否存在
        /// </summary>
        public static bool IsExistFile(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// 判断目录是否为空
        /// </summary>
        /// <param name="directoryPath">完整目录</param>
        public static bool IsEmptyDirectory(string directoryPath)
        {
            try
            {
                // GetFileNames throws for a missing directory, and the catch turns that into true,
                // so a directory that does not exist is reported as empty.
                string[] fileNames = GetFileNames(directoryPath);
                if (fileNames.Length > 0)
                {
                    return false;
                }
                string[] directoryNames = GetDirectories(directoryPath);
                if (directoryNames.Length > 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// 判断目录是否存在文件
        /// </summary>
        public static bool Contains(string directoryPath, string searchPattern)
        {
            try
            {
                // A missing directory or any search error gives false; searchPattern takes * and ?
                // wildcards, and only the top level is searched.
                string[] fileNames = GetFileNames(directoryPath, searchPattern, false);
                if (fileNames.Length == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断目录是否存在文件
        /// </summary>
        public static bool Contains(string directoryPath, string searchPattern, bool isSearchChild)
        {
            try
            {
                // Same as the two-argument overload, with isSearchChild choosing whether
                // subfolders are searched too.
                string[] fileNames = GetFileNames(directoryPath, searchPattern, isSearchChild);
                if (fileNames.Length == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        public static void CreateDirectory(string directoryPath)
        {
            try
            {
                // Directory.CreateDirectory also builds missing parent folders. Every failure,
                // including a null or invalid path, is ignored, so callers cannot tell from this
                // call whether the folder exists afterwards.
                if (!FileHelper.IsExistDirectory(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
            }
            catch (Exception )
            {
                
            }
        }
        #endregion

        #region File

        /// <summary>
        /// 创建一个文件
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        public static void CreateFile(string filePath)
        {
            try
            {
                // An existing file is left untouched, not truncated. The parent folder must
                // already exist, and errors are rethrown to the caller.
                if (!FileHelper.IsExistFile(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    // Create returns an open stream, which is closed at once so the new empty file
                    // is not held open.
                    fileInfo.Create().Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="filePath">创建文件的路径.</param>
        /// <param name="buffer">二进制流数据</param>
        public static void CreateFile(string filePath, byte[] buffer)
        {
            try
            {
                // Writes buffer only when the file is new: if the file already exists the call
                // does nothing, and a null buffer throws.
                if (!FileHelper.IsExistFile(filePath))
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    Stream stream = fileInfo.Create();
                    stream.Write(buffer, 0, buffer.Length);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 创建文本文件到指定路径
        /// </summary>
        /// <param name="filePath">文件的完整路径.</param>
        /// <param name="s">文件的内容.</param>
        /// <param name="encode">编码方式.</param>
        public static bool CreateFile(string filePath, string s, string encode)
        {
            bool creFile = true;
            // encode is an encoding name such as "utf-8", and an unknown name throws here, before
            // the try. The file is overwritten rather than appended to, and a write error
            // propagates after the writer is closed in finally.
            Encoding enc = Encoding.GetEncoding(encode);
            StreamWriter swSourceFile = null;

            try
            {
                swSourceFile = new StreamWriter(filePath, false, enc);
                swSourceFile.Write(s);
                swSourceFile.Flush();
            }
            catch (Exception ex)
            {
                creFile = false;
                throw ex;
            }
            finally
            {
                swSourceFile?.Close();
            }

            return creFile;
        }


        /// <summary>
        /// 获取指定文件的行数
        /// </summary>
        public static int GetLineCount(string filePath)
        {
            // Reads the whole file into memory just to count lines; a missing file throws.
            return File.ReadAllLines(filePath).Length;
        }

        /// <summary>
        /// 读取文件的大小
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <returns></returns>
        public static int GetFileSize(string filePath)
        {
            try
            {
                // Returns 0 both for a missing file and on any error, so 0 does not prove the file
                // is empty.
                if (FileHelper.IsExistFile(filePath))
                {
                    //文件的绝对路径
                    FileInfo fileInfo = new FileInfo(filePath);
                    return (int)fileInfo.Length;
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 读取文件的大小, 返回以KB为单位的值
        /// </summary>
        public static double GetFileSizeByKB(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // Divides the byte length by 1024 with no rounding: 1536 bytes gives 1.5. A missing
            // file throws from FileInfo.Length.
            return Convert.ToDouble((Convert.ToDouble(fileInfo.Length) / 1024));
        }

        /// <summary>
        /// 读取文件的大小, 返回以MB为单位的值
        /// </summary>
        public static double GetFileSizeByMB(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // Divides by 1024 twice: 3145728 bytes gives 3.0.
            return Convert.ToDouble((Convert.ToDouble(fileInfo.Length) / 1024 / 1024));
        }

        /// <summary>
        /// 返回指定路径中的文件名称
        /// </summary>
        public static string[] GetFileNames(string directoryPath)
        {
            if (!IsExistDirectory(directoryPath))
            {
                // The FileNotFoundException for a missing directory is what IsEmptyDirectory and
                // Contains catch. Entries come back as full paths, not bare names.
                throw new FileNotFoundException();
            }
            return Directory.GetFiles(directoryPath);
        }

        /// <summary>
        /// 获得指定路径下所有文件名称
        /// </summary>
        /// <param name="directoryPath">指定路径.</param>
        /// <param name="searchPattern">模式字符串，*表示0个或多个字符，?代表1个字符。</param>
        /// <param name="isSearchChild">是否搜索子目录</param>
        public static string[] GetFileNames(string directoryPath, string searchPattern, bool isSearchChild)
        {
            if (!IsExistDirectory(directoryPath))
            {
                throw new FileNotFoundException();
            }
            try
            {
                if (isSearchChild)
                {
                    // AllDirectories walks every nested folder, and the pattern is applied to file
                    // names at each level.
                    return Directory.GetFiles(directoryPath, searchPattern, SearchOption.AllDirectories);
                }
	  			return Directory.GetFiles(directoryPath, searchPattern, SearchOption.TopDirectoryOnly);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 返回指定目录中的所有文件夹(子目录)名称,不包含路径
        /// </summary>
        public static string[] GetDirectories(string directoryPath)
        {
            try
            {
                // Directory.GetDirectories returns each subfolder with its directory part, which
                // ClearDirectory relies on when it hands the entries to DeleteDirectory.
                return Directory.GetDirectories(directoryPath);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }
        public static string GetDir(string fullName)
        {
            // dir stays null when FileInfo has no parent folder to report, as for a drive root.
            string dir=null;
            try
            {
                FileInfo fileInfo = new FileInfo(fullName);
                dir = fileInfo.DirectoryName;
            }
            catch (IOException )
            {
               
            }
            return dir;
        }

        /// <summary>
        /// 返回指定目录中的文件夹(子目录)名称。
        /// </summary>
        /// <param name="directoryPath">要搜索的目录路径.</param>
        /// <param name="searchPattern">字符串数组,要与目录名称匹配的搜索字符串。</param>
        /// <param name="isSearchChild">是否递归搜索子目录。</param>
        public static string[] GetDirectories(string directoryPath, string searchPattern, bool isSearchChild)
        {
            try
            {
                // Unlike GetFileNames there is no existence check here, so a missing directory
                // raises DirectoryNotFoundException from Directory.GetDirectories, an IOException
                // that this catch rethrows.
                if (isSearchChild)
                {
                    return Directory.GetDirectories(directoryPath, searchPattern, SearchOption.AllDirectories);
                }
	  			return Directory.GetDirectories(directoryPath, searchPattern, SearchOption.TopDirectoryOnly);
            }
            catch (IOException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 写入字符串到指定文件
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <param name="content">字符串.</param>
        public static void WriteText(string filePath, string content)
        {
            try
            {
                // Parent folders are created first. File.WriteAllText then overwrites the file as
                // UTF-8 without a byte order mark, and every error is ignored.
                FileInfo fileInfo = new FileInfo(filePath);
                //检查文件父目录，创建文件父目录
                CreateDirectory(fileInfo.DirectoryName);
                //写数据
                File.WriteAllText(filePath, content);
            }
            catch (Exception )
            {

            }
        }
        /// <summary>
        /// A call with only two arguments binds to the overload above, because C# prefers the
        /// candidate that needs no default parameter. Encoding detection here therefore runs only
        /// when a third argument, even null, is passed.
        /// </summary>
        public static void WriteText(string filePath, string content, Encoding encoding = null) {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                //检查文件父目录，创建文件父目录
                CreateDirectory(fileInfo.DirectoryName);
                // A null encoding takes whatever GetFileEncodeType reports for the current file
                // (UTF-8 for .json and .xml), so a rewrite follows the detected encoding.
                encoding = (encoding == null) ? GetFileEncodeType(filePath) : encoding;
                File.WriteAllText(filePath, content, encoding);
            }
            catch (Exception )
            {

            }
        }
        public static void WriteTextAsyn(string filePath, string content, Encoding encoding = null, Action<long> onComplete = null)
        {
            // Empty content reports 0 to onComplete at once, on the caller's thread, and leaves
            // the file untouched. Otherwise the write runs on a new thread, which is a foreground
            // thread by default, so the process waits for it before exiting.
            if (content == null || content.Length == 0)
            {
                onComplete?.Invoke(0);
                return;
            }
            Thread t = new Thread(() => {
                try
                {
                    CreateDirectory(GetDir(filePath));
                    if (encoding == null)
                    {
                        encoding = GetFileEncodeType(filePath);
                    }
                    File.WriteAllText(filePath, content, encoding);
                    // onComplete runs on the worker thread with the character count, not the byte
                    // count, and is never called if the write fails.
                    onComplete?.Invoke(content.Length);
                }
                catch (Exception )
                {

                }
            });
            t.Start();
        }
        public static void WriteData(string filePath, byte[]data)
        {
            try
            {
                // Creates the parent folder, then overwrites the file with the raw bytes; failures
                // are ignored.
                CreateDirectory(GetDir(filePath));
                Encoding encoding = GetFileEncodeType(filePath);
                File.WriteAllBytes(filePath, data);
            }
            catch (Exception)
            {

            }
        }
        public static void WriteDataAsync(string filePath, byte[] data, Action<long> onComplete = null)
        {
            // Null or empty data returns without calling onComplete, unlike WriteTextAsyn.
            if (data == null || data.Length == 0)
            {
                return;
            }
            Thread t = new Thread(() => {
                try
                {
                    CreateDirectory(GetDir(filePath));
                    // Never overwrites: an existing name becomes name(1), name(2) and so on. The
                    // chosen path is not passed to onComplete, which only receives the byte count.
                    filePath = GetFileSavaPathAutoPlusOne(filePath);
                    Encoding encoding = GetFileEncodeType(filePath);
                    File.WriteAllBytes(filePath, data);
                    onComplete?.Invoke(data.Length);
                }
                catch (Exception)
                {

                }
            });
            t.Start();
        }

        /// <summary>
        /// 创建一个FileStream
        /// </summary>
        /// <param name="fileName">文件名以及完整路径.</param>
        public static FileStream CreateNewFileStream(string fileName)
        {
            FileStream newFileStream = null;
            try
            {
                // FileMode.Create truncates an existing file. Null comes back on failure, and the
                // caller owns the returned stream and must dispose it.
                newFileStream = new FileStream(fileName, FileMode.Create);
            }
            catch (Exception)
            {

            }
            return newFileStream;
        }

        /// <summary>
        /// 追加文字到文件
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <param name="content">字符串.</param>
        public static void AppendText(string filePath, string content) {
            // The detected encoding keeps appended text consistent with the existing file.
            // File.AppendAllText creates a missing file, but not its folder.
            Encoding encoding = GetFileEncodeType(filePath);
            File.AppendAllText(filePath, content, encoding);
        }

        /// <summary>
        /// 追加文字到文件, 并在之后换行
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <param name="content">字符串.</param>
        public static void AppendTextLine(string filePath, string content)
        {
            Encoding encoding = GetFileEncodeType(filePath);
            // The line break goes before content, not after: appending "b" to a file holding "a"
            // gives "a\r\nb", and appending to an empty file leaves a leading blank line.
            File.AppendAllText(filePath, "\r\n" + content, encoding);
        }
        public static void Copy(string sourceFilePath, string destFilePath)
        {
            // The true flag overwrites an existing destination file.
            File.Copy(sourceFilePath, destFilePath, true);
        }
        public static void Move(string sourceFilePath, string descDirectoryPath)
        {
            // descDirectoryPath is a folder, and the file keeps its name inside it. Nothing
            // happens and nothing is thrown when that folder does not exist. A same-named file
            // there is deleted first; if that delete silently fails, File.Move throws.
            string fileName = GetFileName(sourceFilePath);
            if (IsExistDirectory(descDirectoryPath))
            {
                if (IsExistFile(descDirectoryPath + "\\" + fileName))
                {
                    DeleteFile(descDirectoryPath + "\\" + fileName);
                }
                File.Move(sourceFilePath, descDirectoryPath + "\\" + fileName);
            }
        }


        /// <summary>
        /// 把流转换成字节
        /// </summary>
        public static byte[] StreamToBytes(Stream stream)
        {
            try
            {
                // Reads stream.Length bytes from the current position in one call, so the stream
                // must support Length. It is closed in every case, so the caller cannot use it
                // afterwards.
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, Convert.ToInt32(stream.Length));
                return bytes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// 文件转换为字节数
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        public static byte[] FileToBytes(string filePath) {
            // A missing file gives size 0 from GetFileSize, and then fileInfo.Open throws before
            // the try is entered. Once the file is open, the stream is closed whatever happens
            // inside the try.
            int filesize = GetFileSize(filePath);
            byte[] bytes = new byte[filesize];
            FileInfo fileInfo = new FileInfo(filePath);
            FileStream fileStream = fileInfo.Open(FileMode.Open);
            try
            {
                fileStream.Read(bytes, 0, filesize);
                return bytes;
            }
            catch (IOException ex)
            {
                throw ex;
            }
            finally
            {
                fileStream.Close();
            }
        }


        /// <summary>
        /// 将Text文件的所有行读到字符串中
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        public static string FileToString(string filePath) {
            // Relative paths are resolved against the startup folder first, and the encoding is
            // detected from the file rather than assumed.
            filePath= ToFullPath(filePath);
            Encoding encoding = GetFileEncodeType(filePath);
            return FileToString(filePath, encoding);
        }
        public static T FileToObject<T>(string filePath) {
            T obj = default(T);
            // Always read as UTF-8. An unreadable or empty file leaves default(T), so reference
            // types come back as null.
            string text = FileToString(filePath, Encoding.UTF8);
            if (text.NoEmpty())
            {
                obj = text.JSONToObject<T>();
            }
            return obj;
        }
        public static string EncrypFileToString(string filePath)
        {
          
            // Read with Encoding.Default rather than by detection. A missing or empty file gives
            // null without calling EncrypHelper.Decrypt.
            string result = FileToString(filePath, Encoding.Default);
            string res = null;
            if (!string.IsNullOrEmpty(result)) {
                res = EncrypHelper.Decrypt(result);
            }
            return res;
        }

        /// <summary>
        /// 将Text文件的所有行读到字符串中
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <param name="encoding">编码方式.</param>
        public static string FileToString(string filePath, Encoding encoding)
        {
            string result = null;
            try
            {
                // new FileInfo throws for malformed paths, and the catch turns that into null; a
                // missing file gives null the same way.
                FileInfo fileInfo = new FileInfo(filePath);
                // Only paths starting with .\ or ./ are joined to the startup folder; other
                // relative paths resolve against the current directory. The dot segment stays in
                // the joined path, which Windows accepts.
                if (filePath.StartsWith(@".\") || filePath.StartsWith("./"))
                {
                    filePath = GetFullPath(Application.StartupPath, filePath);
                }
                result = File.ReadAllText(filePath, encoding);
            }
            catch (Exception)
            {
                
            }
            return result;
        }
        #region operate path
        /// <summary>
        /// 返回指定路径的文件名
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <returns></returns>
        public static string GetFileName(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // Name is the last path segment with its extension: C:\d\a.txt gives a.txt.
            return fileInfo.Name;
        }

        /// <summary>
        /// 返回不带后缀的文件名.
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        /// <returns></returns>
        public static string GetFileNameNoExtension(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // Only the last extension is cut: "archive.tar.gz" gives "archive.tar", and
            // ".gitignore" gives "".
            return Path.GetFileNameWithoutExtension(fileInfo.Name);
        }

        /// <summary>
        /// 返回指定文件的扩展名
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        public static string GetExt(this string filePath,bool withDot=true)
        {
            string ext="";
            try
            {
                // FileInfo.Extension keeps the dot: "a.txt" gives ".txt", and withDot false strips
                // it to "txt". A name without an extension, or a path FileInfo rejects, leaves ext
                // empty.
                FileInfo fileInfo = new FileInfo(filePath);
                ext = fileInfo.Extension;
                
            }
            catch (Exception)
            {

            }
            if (withDot || ext.isEmpty())
            {
                return ext;
            }
            return ext.Substring(1);
        }

        /// <summary>
        /// 返回绝对路径所对应的不带后缀的目录名.比如[C:\a.data]返回[C:\]
        /// </summary>
        public static string GetPath(string fileFullPath)
        {
            // Same result as GetDir, but exceptions from FileInfo reach the caller.
            FileInfo fileInfo = new FileInfo(fileFullPath);
            return fileInfo.DirectoryName;
        }
        #endregion
        #region delete
        /// <summary>
        /// 清空目录下的所有文件和子目录
        /// </summary>
        /// <param name="directoryPath">完整目录</param>
        public static void ClearDirectory(string directoryPath)
        {
            // Empties the folder but keeps it: files go first, and any that cannot be deleted are
            // skipped, then each subfolder is deleted recursively. A missing folder is a no-op,
            // while errors from DeleteDirectory propagate.
            if (IsExistDirectory(directoryPath))
            {
                //删除目录中所有的文件
                string[] fileNames = GetFileNames(directoryPath);
                foreach (string fileName in fileNames)
                {
                    DeleteFile(fileName);
                }
                //删除目录中所有的子目录
                string[] directoryNames = GetDirectories(directoryPath);
                foreach (string directoryName in directoryNames)
                {
                    DeleteDirectory(directoryName);
                }
            }
        }

        /// <summary>
        /// 清空文件内容
        /// </summary>
        /// <param name="filePath">绝对路径</param>
        public static void ClearFile(string filePath)
        {
            // File.Delete does not throw for a missing file, so this call also creates the file
            // when it was absent. The result is a new empty file rather than a truncated one.
            System.IO.File.Delete(filePath);
            FileHelper.CreateFile(filePath);
        }

        /// <summary>
        /// 删除指定名称的文件
        /// </summary>
        /// <param name="filePath">文件的绝对路径</param>
        public static void DeleteFile(string filePath)
        {
            //判断要删除的文件是否存在
            if (System.IO.File.Exists(filePath))
            {
                // Locked or read-only files are silently left in place; TryDeleteFile reports
                // whether the file is really gone.
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch (Exception)
                {
                   
                }
            }
        }

        /// <summary>
        /// 删除指定的目录
        /// </summary>
        public static void DeleteDirectory(string directoryPath)
        {
            // Deletes recursively; a locked file inside makes Directory.Delete throw to the
            // caller.
            if (IsExistDirectory(directoryPath))
            {
                //删除目录中所有的文件和子目录
                Directory.Delete(directoryPath, true);
            }
        }
        #endregion

        /// <summary>
        /// 检测指定文件的编码类型
        /// </summary>
        public static Encoding GetFileEncodeType(string filename,Encoding defaultIfNotDetected=null) {
            // The fallback encoding is UTF-8 unless the caller gives one. Names ending in .json or
            // .xml, matched case-insensitively, are taken as UTF-8 without reading the file; other
            // files go to FileEncoding.DetectFileEncoding with the fallback. A null filename
            // throws.
            Encoding res = (defaultIfNotDetected == null) ? Encoding.UTF8 : defaultIfNotDetected;
            string extern_name = filename.ToLower();
            if (extern_name.EndsWith(".json")|| extern_name.EndsWith(".xml"))
            {
                res = Encoding.UTF8;
            }
            else {
                res = SimpleHelpers.FileEncoding.DetectFileEncoding(filename, res);
            }            
            return res;
        }


        /// <summary>
        /// Cached folder paths, each filled on the first read of its property below.
        /// </summary>
        private static string mAppDataPath = null;

        private static string mSettingsPath = null;
        private static string mCommonAppDataPath = null;
        /// <summary>
        /// AppData存储路径
        /// C:\Users\Administrator\AppData\Local\FerretBrowser
        /// </summary>
        public static string AppDataPath
        {
            get
            {
                try
                {
                    // Computed once and cached. The cache is set before CreateDirectory, which
                    // ignores failures, so the path is kept even if the folder could not be made.
                    // Only an exception before caching returns the relative .\data, which is not
                    // cached, so the next read tries again.
                    if (!string.IsNullOrEmpty(mAppDataPath)) {
                        return mAppDataPath;
                    }
                    string l_appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    string app_path = "FerretBrowser";
                    string res = Path.Combine(l_appDataPath, app_path);
                    mAppDataPath = res;
                    CreateDirectory(mAppDataPath);
                    return res;
                }
                catch (Exception )
                {
                    return @".\data";
                }
            }
        }
        public static string SettingsPath
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(mSettingsPath))
                    {
                        return mSettingsPath;
                    }
                    // The Settings folder sits under AppDataPath and uses the same
                    // cache-then-create pattern. If AppDataPath fell back to .\data, this path is
                    // built on that relative value.
                    string res = Path.Combine(AppDataPath, "Settings");
                    mSettingsPath = res;
                    CreateDirectory(mSettingsPath);
                    return res;
                }
                catch (Exception )
                {
                    return @".\Settings";
                }
            }
        }
        /// <summary>
        /// AppData存储路径
        /// C:\Users\Administrator\AppData\Roaming\FerretBrowser
        /// </summary>
        public static string CommonAppDataPath
        {
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(mCommonAppDataPath))
                    {
                        return mCommonAppDataPath;
                    }
                    // Same as AppDataPath, but under the roaming ApplicationData folder instead of
                    // the local one.
                    string l_appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    string app_path = "FerretBrowser";
                    string res = Path.Combine(l_appDataPath, app_path);
                    mCommonAppDataPath = res;
                    CreateDirectory(mCommonAppDataPath);
                    return res;
                }
                catch (Exception)
                {
                    return @".\data";
                }
            }
        }
        static string mTempPath = null;
        public static string TempPath {
            get {
                if (mTempPath != null) {
                    return mTempPath;
                }
                // Because file is empty, GetFullPath creates only AppDataPath here, so the Temp
                // folder itself needs the explicit CreateDirectory below.
                mTempPath = GetFullPath(AppDataPath, "Temp");
                CreateDirectory(mTempPath);
                return mTempPath;
            }
        }
        public static void ClearTempFile() {
            // Deletes the contents of TempPath but keeps the folder.
            ClearDirectory(TempPath);
        }
        /// <summary>
        /// PathTemp/example.tmp
        /// </summary>
        public static string TempFileName
        {
            get
            {
                // Every read yields a new 32-hex-digit name. Only the path is built and no file is
                // created, so store the value rather than reading the property twice.
                string fileName = Guid.NewGuid().ToString("N") + ".tmp";
                string path = GetFullPath(TempPath, fileName);
                return path;
            }
        }
        public static string TempFile
        {
            // Forwards to TempFileName, so each read is also a new path.
            get { return TempFileName; }
        }
        /// <summary>
        /// 读入图片后不占用文件(随后可删); width、height 大于 0 时缩放; 读不出时为 null
        /// </summary>
        public static Image FileToImage(string filePath, int width = 0, int height = 0)
        {
            try
            {
                return ImgHelper.BytesToImage(File.ReadAllBytes(filePath), width, height);
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static bool TryDeleteFile(string filePath)
        {
            // True also when the file never existed; false means it is still there after the
            // attempt.
            DeleteFile(filePath);
            return !File.Exists(filePath);
        }
        public static string RandFileName
        {
            get
            {
                string fileName = Guid.NewGuid().ToString("N") + ".tmp";
                // With both path2 and file given, GetFullPath creates the RandFile folder, so the
                // returned path can be written to at once; the file itself is not created.
                string path = GetFullPath(AppDataPath, "RandFile", fileName);
                return path;
            }
        }
        public static void CreateOrDelHandleFile(bool isBrowser,IntPtr handle,bool del = false) {
            try
            {
                // The file-name setting chosen by isBrowser must match the one GetMainHandle uses
                // to read it back. The handle is stored as decimal text from IntPtr.ToString; del
                // removes the file instead, and errors are ignored.
                string fileName = isBrowser ? Settings.Default.FerretMainWinHandle : Settings.Default.BriteVoMainWinHandle;
                string path = GetFullPath(AppDataPath, fileName);
                if (!del)
                {
                    WriteText(path, handle.ToString());
                }
                else {
                    DeleteFile(path);
                }
            }
            catch (Exception)
            {

            }
        }
        public static IntPtr GetMainHandle(bool isBrowser=true) {
            IntPtr res = IntPtr.Zero;
            try
            {
                string fileName = isBrowser ? Settings.Default.FerretMainWinHandle : Settings.Default.BriteVoMainWinHandle;
                string path = GetFullPath(AppDataPath, fileName);
                string txt = FileHelper.FileToString(path);
                // A missing file makes FileToString return null, so txt?.toInt() is null and
                // .Value throws; the catch then leaves IntPtr.Zero.
                res = (IntPtr)(txt?.toInt()).Value;
            }
            catch (Exception)
            {

            }
            return res;
        }

        public static Process OpenOrExecute(string filePath, string args = null)
        {
            Process process = null;
            try
            {
		  		// URLs, explorer.exe commands and rooted paths are started as given; any other
		  		// name is taken as relative to AppDataPath. Null comes back on failure, and also
		  		// when Process.Start reuses an existing process instead of starting one.
		  		if(filePath.isUrl() || filePath.StartsWith("explorer.exe", StringComparison.OrdinalIgnoreCase) || Path.IsPathRooted(filePath)){
					process = Process.Start(filePath, args);
		  		}else{
					process = Process.Start(AppDataPath + "\\" + filePath, args);
		  		}
            }
            catch (Exception )
            {
                
            }
            return process;
        }
        
        /// <summary>
        /// 运行<see cref="Process"/>
        /// </summary>
        /// <param name="targetPath">工作目录路径.</param>
        /// <param name="fileName">执行文件名.</param>
        /// <param name="arguments">启动参数.</param>
        /// <returns></returns>
        public static Process ProcessStart(string targetPath, string fileName, string arguments = null)
        {
            Process process = null;

            try
            {
                process = new Process();
                // A null targetPath makes AppDataPath the working directory; fileName is not
                // joined to it. The process is started without waiting, and on failure it is
                // disposed and null is returned.
                if (targetPath == null)
                {
                    //获取小主应用程序路径
                    targetPath = AppDataPath;
                }
                process.StartInfo.WorkingDirectory = targetPath;
                process.StartInfo.FileName = fileName;
                if (arguments.NoEmpty())
                {
                    //设置启动参数
                    process.StartInfo.Arguments = arguments;
                }

                //异步执行
                process.Start();
            }
            catch (Exception)
            {
                process?.Dispose();
                process = null;
            }

            return process;
        }

        /// <summary>
        /// 根据名字杀进程
        /// </summary>
        /// <param name="appName"></param>
        public static void KillProcess(string appName)
        {
            try
            {
                // appName is the process name without .exe, as GetProcessesByName expects. The
                // loop sits inside the try, so the first Kill that throws leaves the remaining
                // processes running.
                Process[] arrProcess = Process.GetProcessesByName(appName);
                if (arrProcess != null && arrProcess.Any())
                {
                    for (int i = 0; i < arrProcess.Length; i++)
                    {
                        arrProcess[i].Kill();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        public static void ShowInExplorer(string filePath) {
            // The /select, argument makes Explorer open the parent folder with the file
            // highlighted.
            OpenOrExecute("explorer.exe", "/select,"+filePath);
        }

        // 判断文件是否是图片
        public static  bool IsImage(this string path)
        {
            try
            {
                // Decodes the whole image and disposes it at once. A missing file, an unsupported
                // format or a decode failure all give false.
                using (Image.FromFile(path))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool CompareVersion(string new_version, string old_version) {
            try
            {
                // System.Version compares numerically by component: ("1.10", "1.9") gives true,
                // and equal versions give true. A missing component counts lower, so "1.2" is less
                // than "1.2.0". Null, empty or unparsable input gives false.
                if (string.IsNullOrEmpty(new_version) || string.IsNullOrEmpty(old_version))
                {
                    return false;
                }
                Version newv = new Version(new_version);
                Version oldv = new Version(old_version);
                return newv >= oldv;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public static bool GreaterThanVersion(string new_version, string old_version)
        {
            try
            {
                if (string.IsNullOrEmpty(new_version) || string.IsNullOrEmpty(old_version))
                {
                    return false;
                }
                Version newv = new Version(new_version);
                Version oldv = new Version(old_version);
                // Strict form of CompareVersion: equal versions give false.
                return newv > oldv;
            }
            catch (Exception)
            {

            }
            return false;
        }
        /// <summary>
        /// Returns the file version of the given file, e.g. "1.0.0.1";
        /// "0.0.0.1" if it cannot be read
        /// </summary>
        /// <param name="fileFull"></param>
        /// <returns></returns>
        public static string GetFileVersion(string fileFull)
        {
            try
            {
                // FileVersion can be null for a file without a version resource, and that null is
                // returned as is. Only an exception, such as a missing file, gives the fixed
                // fallback.
                return FileVersionInfo.GetVersionInfo(fileFull).FileVersion;
            }
            catch (Exception)
            {
            }
            return "0.0.0.1";
        }
        public static string BriteVoVersion {
            get {
                return GetFileVersion(BriteVoFullPath);
            }
        }
        /// <summary>
        /// AppData/BriteVo.exe
        /// </summary>
        public static string BriteVoFullPath {
            get {
                // GetFullPath here creates only AppDataPath; the executable name goes in as path2,
                // and its existence is not checked.
                return GetFullPath(AppDataPath, "BriteVo.exe");
            }
        }
        public static string ZipToolsVersion
        {
            get
            {
                return GetFileVersion(ZipToolsFullPath);
            }
        }
        /// <summary>
        /// AppData/ZipTools.exe
        /// </summary>
        public static string ZipToolsFullPath
        {
            get
            {
                // Built the same way as the path above, with no existence check.
                return GetFullPath(AppDataPath, "ZipTools.exe");
            }
        }
        /// <summary>
        /// test valid "kkm.e3e". invalid "kkm.jj*e3e"
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool IsWellFileName(string FileName)
        {
            if (FileName.isEmpty())
            {
                return false;
            }
            // The name part is any run of characters other than * | : " < > ? / and may contain
            // dots; the \: is an escaped colon, so a backslash is allowed. After the last matched
            // dot, the extension also excludes the CJK range 一-龥. So "kkm.e3e" and "报告.txt" pass,
            // "readme" fails for lack of a dot, and "a.文" fails.
            string strExplain = @"^[^*|\:""<>?/]+\.[^*|\:""<>?/一-龥]+$";
            return Regex.IsMatch(FileName, strExplain);
           
        }
        /// <summary>
        /// 自动加序列号 
        /// </summary>
        /// <param name="fileName">图片文件路径</param>
        /// <returns>返回自动加序列编号后的文件全路径</returns>
        public static string GetFileSavaPathAutoPlusOne(string fileName)
        {
            // An unused name is returned unchanged. Otherwise the loop first rechecks the original
            // name, then tries fn(1)ext, fn(2)ext and so on: if d\a.png and d\a(1).png exist, the
            // result is d\a(2).png. Only files are checked, not folders with the same name.
            if (!IsExistFile(fileName))
            {
                return fileName;
            }
            string filePath = fileName.ToString();
            string dir = System.IO.Path.GetDirectoryName(filePath);
            string fn = System.IO.Path.GetFileNameWithoutExtension(filePath);
            string extName = System.IO.Path.GetExtension(filePath);
            //自动加编号
            int count = 1;
            string imageFileFullPath = string.Format("{0}{1}", fn, extName);
            string fullName = System.IO.Path.Combine(dir, imageFileFullPath);
            while (System.IO.File.Exists(fullName))
            {
                imageFileFullPath = string.Format("{0}({1}){2}", fn, count, extName);
                fullName = System.IO.Path.Combine(dir, imageFileFullPath);
                count++;
            }
            return fullName;
        }

        public static DateTime FileDateTime(string filePath)
        {
            try
            {
                FileInfo fi = new FileInfo(filePath);
                return fi.LastWriteTime;
            }
            catch (Exception)
            {

            }
            // A missing file does not reach this fallback, because FileInfo reports a fixed
            // placeholder time instead of throwing; only paths FileInfo rejects return a time 365
            // days before now.
            return DateTime.Now.AddDays(-365);
        }
        /// <summary>
        /// 转换枚举类型
        /// e.g.
        ///public enum BoolStatus 
        ///{ 
        ///   ACTIVE=1,
        ///   NOACTIVE =0
        ///}
        ///<br>转换：string enumStr = EnumOperationHelper.ConvertEnumToString<BoolStatus>(0);</br>
        ///<br>结果：enumStr 的值为  NOACTIVE </br>
        /// </summary>
        public static string ConvertEnumToString<T>(int itemValue)
        {
            try
            {
                // Enum.Parse accepts the number as text and gives the member name. A number with
                // no member, such as 5 for the example enum, comes back as "5", and a T that is
                // not an enum is caught and also gives the number.
                return Enum.Parse(typeof(T), itemValue.ToString()).ToString();
            }
            catch (Exception)
            {

            }
            return itemValue.ToString();
        }

        /// <summary>
        /// Public and writable, so a change here affects every caller that reads it.
        /// </summary>
        public static string NewLine = "\r\n";

        public static void SetFileTime(string f, DateTime now)
        {
            var fi = new FileInfo(f);
            // A missing file makes the call a no-op; otherwise creation, write and access times
            // all receive the same value.
            if (fi != null && fi.Exists) {
                fi.CreationTime = now;
                fi.LastWriteTime = now;
                fi.LastAccessTime = now;
            }
        }
        #endregion
    }
}
