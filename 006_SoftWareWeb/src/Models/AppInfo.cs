/*
 * Entity mapped to the AppInfo table, one row per software listing, holding names, download links,
 * size, category ids, ranking and local download state.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SoftWareWeb.Models
{
    [Table("AppInfo")]
    public class AppInfo
    {
        /// <summary>
        /// Guid is the primary key, capped at 32 characters, so id below is an ordinary column with
        /// no uniqueness enforced.
        /// </summary>
        [Key, MaxLength(32), Required]
        public string Guid { get; set; }
        public int id { get; set; }
        public string name { get; set; }
        [Display(Name ="图标")]
        public string logo { get; set; }
        [Display(Name = "软件介绍")]
        public string short_description { get; set; }
        public double poll { get; set; }
        /// <summary>
        /// size is a display string limited to 16 characters, kept apart from the numeric AppSize.
        /// </summary>
        [MaxLength(16)]
        public string size { get; set; }
        public string soft_download { get; set; }
        public string safe_download { get; set; }
        public long AppSize { get; set; }
        public string Corp { get; set; }
        public int No { get; set; }
        public int DownloadTimes { get; set; }
        public int Platform { get; set; }
        public int sid { get; set; }

        [Display(Name = "是否是最近更新过")]
        public bool isRecentUpdate { get; set; }

        /// <summary>
        /// cid is an int here, while Categoryinfo.cid is a string key, so EF builds no relationship
        /// between the two.
        /// </summary>
        [Display(Name = "软件大类")]
        public int cid { get; set; }
        [Display(Name = "软件子类")]
        public int ctagid { get; set; }
        public int SoftType { get; set; }
        public string SoftTypeName { get; set; }
        public System.DateTime UpdateTime { get; set; }
        public System.DateTime CreateTime { get; set; }

        [Display(Name="排名")]
        public int sortNo { get; set; }
        [Display(Name = "版本")]
        public string version { get; set; }

        /// <summary>
        /// The Display attributes set the labels that MVC helpers show for these fields.
        /// </summary>
        [Display(Name = "保存的路径")]
        public string SavePath { get; set; }
        [Display(Name = "下载是否完成")]
        public bool DownFinished { get; set; }
        
    }
}
