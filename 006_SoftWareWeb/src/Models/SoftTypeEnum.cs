/*
 * Windows versions as distinct single-bit values, so several can be OR-ed into one mask.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SoftWareWeb.Models
{
    public enum SoftTypeEnum
    {
        WinXp = 0b_0000_0001,
        Win7 = 0b_0000_0010,
        Win2008 = 0b_0000_0100,
        Win2019 = 0b_0000_1000,
        Win10 = 0b_0001_0000,
        Win11 = 0b_0010_0000,
    }
}
