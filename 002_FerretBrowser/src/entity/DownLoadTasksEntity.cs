/*
 * One stored download task: the source URL, the file name and save path, bytes received against
 * FileSize, a Finished flag, the creation time, plus IsChromeDownload and ChromeID.
 */
using System;

namespace FerretBrowser.entity
{
    public class DownLoadTasksEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public long TaskID;
        public long DownLoadBytes;
        public string FileName;
        public string FileSavePath;
        public long FileSize;
        public string FileUrl;
        public Boolean Finished;
        public DateTime CreateTime;
        public bool IsChromeDownload;
        public long ChromeID;
    }
}
