/*
 * Category entity keyed by a string cid of up to 32 characters, with five parent-id columns, plus
 * a wrapper pairing one category with its children.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SoftWareWeb.Models
{
    [Table("Categoryinfo")]
    public class Categoryinfo
    {
        [Key, MaxLength(32),Required]
        public string cid { get; set; }
        /// <summary>
        /// faid1 to faid5 are plain string columns, and EF defines no relationship on them.
        /// </summary>
        public string faid1 { get; set; }
        public string faid2 { get; set; }
        public string faid3 { get; set; }
        public string faid4 { get; set; }
        public string faid5 { get; set; }
        public string name { get; set; }
        public string cname { get; set; }
        public string icon { get; set; }
        public string desc { get; set; }
    }

    /// <summary>
    /// Not mapped by itself; CategoryList uses it as the value of its key/value pair.
    /// </summary>
    public class CategoryAndChildcategory
    {
        public Categoryinfo categoryinfo { get; set; }
        public Categoryinfo[] childCategory { get; set; }
    }
}
