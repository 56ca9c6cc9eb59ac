/*
 * JSON reply shapes for category data, plus the SoftWare entity kept in its own table for display.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SoftWareWeb.Models
{
    public class CategoryRoot
    {
        public int errno { get; set; }
        public string errmsg { get; set; }
        /// <summary>
        /// data is a string-to-object dictionary, so the shape of each value is left to whatever
        /// reads it.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> data { get; set; }
    }

    public class CategoryList
    {
        /// <summary>
        /// list holds a single key/value pair, not a collection.
        /// </summary>
        public System.Collections.Generic.KeyValuePair<string, CategoryAndChildcategory> list { get; set; }
    }

    //保存软件基本信息(存入数据库)，主要用于数据显示在程序界面
    [Table("SoftWare")]
    public class SoftWare
    {
        [Key,MaxLength(32),Required]
        public string Guid { get; set; }
        public int SoftType { get; set; }
        public string SoftTypeName { get; set; }
        public System.DateTime UpdateTime { get; set; }
        public System.DateTime CreateTime { get; set; }
        /// <summary>
        /// Icon is stored as raw bytes, whereas AppInfo.logo is a string.
        /// </summary>
        public byte[] Icon { get; set; }
        public string Name { get; set; }
        public int Score { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// AppSize is an int here but a long in AppInfo, so a value such as 3,000,000,000 copied
        /// across would not fit.
        /// </summary>
        public int AppSize { get; set; }
        public string Corp { get; set; }
        public int No { get; set; }
        public int DownloadTimes { get; set; }
        public int Platform { get; set; }
        public int sid { get; set; }
    }
}
