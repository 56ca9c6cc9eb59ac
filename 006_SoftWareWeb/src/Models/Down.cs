/*
 * Entities for the nested parts of a software record: logos, plugin and free flags, snapshots, OS
 * support and subcategory items, along with the chain Edition_info, Default_edition, Down and
 * Default that leads to the download link. Each type carries a soft_id column next to its own id
 * key. Types marked DatabaseGeneratedOption.None take ids that the caller assigns, and a duplicate
 * id fails on insert. The others have a single long key, which EF treats as store-generated by
 * convention.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SoftWareWeb.Models
{
    [Table("Ess_subcateItem")]
    public class Ess_subcateItem
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// sub_id is a plain int column with no mapped relationship.
        /// </summary>
        public int sub_id { get; set; }
    }
    [Table("Logo")]
    public class Logo
    {
        /// <summary>
        /// The key is the soft_id the grabber sets, not store-generated. EF links this entity to
        /// AppInfoDetail through a convention foreign-key column, and soft_id plays no part in that
        /// link.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public string logo32 { get; set; }
        public string logo48 { get; set; }
        public string logo72 { get; set; }
        public string logo48_trans { get; set; }
    }

    [Table("Plugin")]
    public class Plugin
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public int flag { get; set; }
        public string intro { get; set; }
    }

    [Table("Free")]
    public class Free
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public string flag { get; set; }
        public string intro { get; set; }
    }

    [Table("Update_snapItem")]
    public class Update_snapItem
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public string url { get; set; }
        public string brief { get; set; }
    }

    [Table("TheDefault")]
    public class Default
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public string args { get; set; }
        public string name { get; set; }
        public string durl { get; set; }
        public string p2p { get; set; }
        public string md5 { get; set; }
        public string tips { get; set; }
        /// <summary>
        /// size is a long here, while the size on AppInfo is a string.
        /// </summary>
        public long size { get; set; }
    }

    [Table("Down")]
    public class Down
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        /// <summary>
        /// Navigation to Default; EF keeps its foreign key in a convention column on the Down
        /// table.
        /// </summary>
        public Default Default { get; set; }
    }

    [Table("Os")]
    public class Os
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        /// <summary>
        /// ver and bit are lists of primitives, which EF6 does not map, so they are not saved to
        /// the Os table.
        /// </summary>
        public List<int> ver { get; set; }
        public List<string> bit { get; set; }
    }

    [Table("Default_edition")]
    public class Default_edition
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public long edition_id { get; set; }
        public string name { get; set; }
        public string version { get; set; }
        public int stable { get; set; }
        public int important { get; set; }
        public int language { get; set; }
        public int pubtime { get; set; }
        public string simple_brief { get; set; }
        public string brief { get; set; }
        public int update_rate { get; set; }
        public string snap_url { get; set; }
        /// <summary>
        /// Navigation to Down, stored through a convention foreign-key column on Default_edition.
        /// </summary>
        public Down down { get; set; }
        
        public int cleanse_status { get; set; }
    }
    /// <summary>
    /// Without a Table attribute, this entity takes its table name from EF conventions, and its
    /// long id is store-generated.
    /// </summary>
    public class Edition_info
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        /// <summary>
        /// Navigation to Default_edition, which continues the chain down to the download entry.
        /// </summary>
        public Default_edition Default_edition { get; set; }
    }
}
