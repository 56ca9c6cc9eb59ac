/*
 * Entity for the Baoku_cate table, a named row tied to a software by soft_id and keyed by a long
 * id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SoftWareWeb.Models
{
    [Table("Baoku_cate")]
    public class Baoku_cate
    {
        [Key]
        [Required]
        public long id { get; set; }
        public long soft_id { get; set; }
        public string name { get; set; }
    }
}
