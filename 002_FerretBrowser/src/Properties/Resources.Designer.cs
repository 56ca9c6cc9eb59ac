using System.Drawing;

namespace FerretBrowser.Properties
{
    // 窗体用到的图片（Resources.resx，缺少的图片都指向同一张空白占位图）
    internal partial class Resources
    {
        internal static Icon App16 => (Icon)ResourceManager.GetObject("App16");
        internal static Bitmap CloseButtonHot => (Bitmap)ResourceManager.GetObject("CloseButtonHot");
        internal static Bitmap DevToolsOpen => (Bitmap)ResourceManager.GetObject("DevToolsOpen");
        internal static Bitmap PhotosApp => (Bitmap)ResourceManager.GetObject("PhotosApp");
        internal static Bitmap PhotosAppOpen => (Bitmap)ResourceManager.GetObject("PhotosAppOpen");
        internal static Bitmap PrintScr => (Bitmap)ResourceManager.GetObject("PrintScr");
        internal static Bitmap appcenter => (Bitmap)ResourceManager.GetObject("appcenter");
        internal static Bitmap baidu => (Bitmap)ResourceManager.GetObject("baidu");
        internal static Bitmap bing => (Bitmap)ResourceManager.GetObject("bing");
        internal static Bitmap bookmark_Inable => (Bitmap)ResourceManager.GetObject("bookmark_Inable");
        internal static Bitmap bookmark_empty => (Bitmap)ResourceManager.GetObject("bookmark_empty");
        internal static Bitmap bookmark_full => (Bitmap)ResourceManager.GetObject("bookmark_full");
        internal static Bitmap cb_close => (Bitmap)ResourceManager.GetObject("cb_close");
        internal static Bitmap cb_max => (Bitmap)ResourceManager.GetObject("cb_max");
        internal static Bitmap cb_min => (Bitmap)ResourceManager.GetObject("cb_min");
        internal static Bitmap cb_normal => (Bitmap)ResourceManager.GetObject("cb_normal");
        internal static Bitmap cb_skin => (Bitmap)ResourceManager.GetObject("cb_skin");
        internal static Bitmap close_red => (Bitmap)ResourceManager.GetObject("close_red");
        internal static Bitmap close_white => (Bitmap)ResourceManager.GetObject("close_white");
        internal static Bitmap down => (Bitmap)ResourceManager.GetObject("down");
        internal static Bitmap download => (Bitmap)ResourceManager.GetObject("download");
        internal static Bitmap download30 => (Bitmap)ResourceManager.GetObject("download30");
        internal static Bitmap download_dot => (Bitmap)ResourceManager.GetObject("download_dot");
        internal static Bitmap excel => (Bitmap)ResourceManager.GetObject("excel");
        internal static Bitmap find_close => (Bitmap)ResourceManager.GetObject("find_close");
        internal static Bitmap find_down => (Bitmap)ResourceManager.GetObject("find_down");
        internal static Bitmap find_up => (Bitmap)ResourceManager.GetObject("find_up");
        internal static Bitmap go2 => (Bitmap)ResourceManager.GetObject("go2");
        internal static Bitmap history => (Bitmap)ResourceManager.GetObject("history");
        internal static Bitmap login_bg => (Bitmap)ResourceManager.GetObject("login_bg");
        internal static Bitmap login_bg_down => (Bitmap)ResourceManager.GetObject("login_bg_down");
        internal static Bitmap login_head => (Bitmap)ResourceManager.GetObject("login_head");
        internal static Bitmap login_phone => (Bitmap)ResourceManager.GetObject("login_phone");
        internal static Bitmap login_pwd => (Bitmap)ResourceManager.GetObject("login_pwd");
        internal static Bitmap logo16 => (Bitmap)ResourceManager.GetObject("logo16");
        internal static Bitmap mbox => (Bitmap)ResourceManager.GetObject("mbox");
        internal static Bitmap menu_About => (Bitmap)ResourceManager.GetObject("menu_About");
        internal static Bitmap menu_Account => (Bitmap)ResourceManager.GetObject("menu_Account");
        internal static Bitmap menu_Clear => (Bitmap)ResourceManager.GetObject("menu_Clear");
        internal static Bitmap menu_Download => (Bitmap)ResourceManager.GetObject("menu_Download");
        internal static Bitmap menu_Favorite => (Bitmap)ResourceManager.GetObject("menu_Favorite");
        internal static Bitmap menu_Print => (Bitmap)ResourceManager.GetObject("menu_Print");
        internal static Bitmap menu_history => (Bitmap)ResourceManager.GetObject("menu_history");
        internal static Bitmap menu_logout => (Bitmap)ResourceManager.GetObject("menu_logout");
        internal static Bitmap menu_setting => (Bitmap)ResourceManager.GetObject("menu_setting");
        internal static Bitmap menu_skin => (Bitmap)ResourceManager.GetObject("menu_skin");
        internal static Bitmap nav_back => (Bitmap)ResourceManager.GetObject("nav_back");
        internal static Bitmap nav_menu => (Bitmap)ResourceManager.GetObject("nav_menu");
        internal static Bitmap nav_stop => (Bitmap)ResourceManager.GetObject("nav_stop");
        internal static Bitmap search_inpage => (Bitmap)ResourceManager.GetObject("search_inpage");
        internal static Bitmap tab_plus => (Bitmap)ResourceManager.GetObject("tab_plus");
        internal static Bitmap transparent_bg => (Bitmap)ResourceManager.GetObject("transparent_bg");
        internal static Bitmap waitting => (Bitmap)ResourceManager.GetObject("waitting");
    }
}
