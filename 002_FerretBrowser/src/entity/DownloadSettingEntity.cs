/*
 * Stored download preferences: the chosen download tool and its name, whether to reuse
 * LastSavePath, and three flags for task behavior.
 */
using System;

namespace FerretBrowser.entity
{
    public class DownloadSettingEntity
    {
        /// <summary>
        /// entity对应表的主键
        /// </summary>
        public long ID;
        public String DownloadTool;
        public String DownloadToolName;
        public bool UseLastPath;
        public string LastSavePath;
        public bool QuietTask;
        public bool AutoStartTask;
        public bool AutoOpenManager;
    }
}
