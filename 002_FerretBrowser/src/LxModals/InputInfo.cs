/*
 * Defines a record for the "InputInfo" table: one form input captured on a page, keyed by the
 * required string Guid, with its page address, field identity, entered value and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FerretBrowser.LxModals
{
    /// <summary>
    /// 用户表单信息
    /// </summary>
    [Table("InputInfo")]
    public class InputInfo
    {
        /// <summary>
        /// guid md5(url-frameUrl_formId_inputId_formSelector-inputSelector)
        /// </summary>
        [Key]
        [Required]
        public string Guid { get; set; }

        public string UserId { get; set; }
        
        public string Url { get; set; }
        /// <summary>
        /// 原始的 带 # 的 url
        /// </summary>
        public string OriginalUrl { get; set; }

        /// <summary>
        /// None of the field-identity strings are marked Required, so any of them may be null.
        /// </summary>
        public string InputId { get; set; }
        public string InputName { get; set; }
        public string InputVal { get; set; }
        public string Selector { get; set; }
       
        /// <summary>
        /// Both timestamps are nullable, so a row can be stored without either one.
        /// </summary>
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        /// <summary>
        /// 是否是密码框
        /// </summary>
        public bool isPwd { get; set; }
    }
}
