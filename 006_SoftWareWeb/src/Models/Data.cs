/*
 * Shapes for JSON replies that carry errno, errmsg and a payload: either an app list with a total,
 * or an array of app detail records, which are also stored in the AppInfoDetail table.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace SoftWareWeb.Models
{
    public class Data
    {
        public List<AppInfo> list { get; set; }
        public int total { get; set; }
    }
    public class AppData
    {
        public int errno { get; set; }
        public string errmsg { get; set; }
        public Data data { get; set; }
    }


    //软件内容介绍，软件(应用)信息，显示在适宜用户界面的
    [Table("AppInfoDetail")]
    public class AppInfoDetail
    {
        /// <summary>
        /// Guid is the 32-character key; soft_id is only a plain column here.
        /// </summary>
        [Key, MaxLength(32), Required]
        public string Guid { get; set; }
        public long soft_id { get; set; }
        public int ts { get; set; }
        public string name { get; set; }
        public int status { get; set; }
        public string bname { get; set; }
        public string corp { get; set; }
        /// <summary>
        /// logo and edition_info are navigation properties, so EF adds convention foreign-key
        /// columns for them to the AppInfoDetail table.
        /// </summary>
        public Logo logo { get; set; }
        public string brief { get; set; }
        public string desc { get; set; }
        public int upgrade_flag { get; set; }
        public int related_search_switch { get; set; }
        public string related_search_terms_output { get; set; }
        public Edition_info edition_info { get; set; }
        public string version { get; set; }
    }

    public class AIDRoot
    {
        public int errno { get; set; }
        public string errmsg { get; set; }
        /// <summary>
        /// data is a public field rather than a property, unlike errno and errmsg.
        /// </summary>
        public AppInfoDetail[] data;
    }
}
