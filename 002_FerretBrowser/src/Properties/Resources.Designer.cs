using System.Drawing;

namespace FerretBrowser.Properties
{
    // 窗体用到的图片（Resources.resx，缺少的图片都指向同一张空白占位图）
    internal partial class Resources
    {
        internal static Icon App16
        {
            get { return (Icon)ResourceManager.GetObject("App16"); }
        }
        internal static Bitmap CloseButtonHot
        {
            get { return (Bitmap)ResourceManager.GetObject("CloseButtonHot"); }
        }
        internal static Bitmap DevToolsOpen
        {
            get { return (Bitmap)ResourceManager.GetObject("DevToolsOpen"); }
        }
        internal static Bitmap PhotosApp
        {
            get { return (Bitmap)ResourceManager.GetObject("PhotosApp"); }
        }
        internal static Bitmap PhotosAppOpen
        {
            get { return (Bitmap)ResourceManager.GetObject("PhotosAppOpen"); }
        }
        internal static Bitmap PrintScr
        {
            get { return (Bitmap)ResourceManager.GetObject("PrintScr"); }
        }
        internal static Bitmap appcenter
        {
            get { return (Bitmap)ResourceManager.GetObject("appcenter"); }
        }
        internal static Bitmap baidu
        {
            get { return (Bitmap)ResourceManager.GetObject("baidu"); }
        }
        internal static Bitmap bing
        {
            get { return (Bitmap)ResourceManager.GetObject("bing"); }
        }
        internal static Bitmap bookmark_Inable
        {
            get { return (Bitmap)ResourceManager.GetObject("bookmark_Inable"); }
        }
        internal static Bitmap bookmark_empty
        {
            get { return (Bitmap)ResourceManager.GetObject("bookmark_empty"); }
        }
        internal static Bitmap bookmark_full
        {
            get { return (Bitmap)ResourceManager.GetObject("bookmark_full"); }
        }
        internal static Bitmap cb_close
        {
            get { return (Bitmap)ResourceManager.GetObject("cb_close"); }
        }
        internal static Bitmap cb_max
        {
            get { return (Bitmap)ResourceManager.GetObject("cb_max"); }
        }
        internal static Bitmap cb_min
        {
            get { return (Bitmap)ResourceManager.GetObject("cb_min"); }
        }
        internal static Bitmap cb_normal
        {
            get { return (Bitmap)ResourceManager.GetObject("cb_normal"); }
        }
        internal static Bitmap cb_skin
        {
            get { return (Bitmap)ResourceManager.GetObject("cb_skin"); }
        }
        internal static Bitmap close_red
        {
            get { return (Bitmap)ResourceManager.GetObject("close_red"); }
        }
        internal static Bitmap close_white
        {
            get { return (Bitmap)ResourceManager.GetObject("close_white"); }
        }
        internal static Bitmap down
        {
            get { return (Bitmap)ResourceManager.GetObject("down"); }
        }
        internal static Bitmap download
        {
            get { return (Bitmap)ResourceManager.GetObject("download"); }
        }
        internal static Bitmap download30
        {
            get { return (Bitmap)ResourceManager.GetObject("download30"); }
        }
        internal static Bitmap download_dot
        {
            get { return (Bitmap)ResourceManager.GetObject("download_dot"); }
        }
        internal static Bitmap excel
        {
            get { return (Bitmap)ResourceManager.GetObject("excel"); }
        }
        internal static Bitmap find_close
        {
            get { return (Bitmap)ResourceManager.GetObject("find_close"); }
        }
        internal static Bitmap find_down
        {
            get { return (Bitmap)ResourceManager.GetObject("find_down"); }
        }
        internal static Bitmap find_up
        {
            get { return (Bitmap)ResourceManager.GetObject("find_up"); }
        }
        internal static Bitmap go2
        {
            get { return (Bitmap)ResourceManager.GetObject("go2"); }
        }
        internal static Bitmap history
        {
            get { return (Bitmap)ResourceManager.GetObject("history"); }
        }
        internal static Bitmap login_bg
        {
            get { return (Bitmap)ResourceManager.GetObject("login_bg"); }
        }
        internal static Bitmap login_bg_down
        {
            get { return (Bitmap)ResourceManager.GetObject("login_bg_down"); }
        }
        internal static Bitmap login_head
        {
            get { return (Bitmap)ResourceManager.GetObject("login_head"); }
        }
        internal static Bitmap login_phone
        {
            get { return (Bitmap)ResourceManager.GetObject("login_phone"); }
        }
        internal static Bitmap login_pwd
        {
            get { return (Bitmap)ResourceManager.GetObject("login_pwd"); }
        }
        internal static Bitmap logo16
        {
            get { return (Bitmap)ResourceManager.GetObject("logo16"); }
        }
        internal static Bitmap mbox
        {
            get { return (Bitmap)ResourceManager.GetObject("mbox"); }
        }
        internal static Bitmap menu_About
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_About"); }
        }
        internal static Bitmap menu_Account
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_Account"); }
        }
        internal static Bitmap menu_Clear
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_Clear"); }
        }
        internal static Bitmap menu_Download
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_Download"); }
        }
        internal static Bitmap menu_Favorite
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_Favorite"); }
        }
        internal static Bitmap menu_Print
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_Print"); }
        }
        internal static Bitmap menu_history
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_history"); }
        }
        internal static Bitmap menu_logout
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_logout"); }
        }
        internal static Bitmap menu_setting
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_setting"); }
        }
        internal static Bitmap menu_skin
        {
            get { return (Bitmap)ResourceManager.GetObject("menu_skin"); }
        }
        internal static Bitmap nav_back
        {
            get { return (Bitmap)ResourceManager.GetObject("nav_back"); }
        }
        internal static Bitmap nav_menu
        {
            get { return (Bitmap)ResourceManager.GetObject("nav_menu"); }
        }
        internal static Bitmap nav_stop
        {
            get { return (Bitmap)ResourceManager.GetObject("nav_stop"); }
        }
        internal static Bitmap search_inpage
        {
            get { return (Bitmap)ResourceManager.GetObject("search_inpage"); }
        }
        internal static Bitmap tab_plus
        {
            get { return (Bitmap)ResourceManager.GetObject("tab_plus"); }
        }
        internal static Bitmap transparent_bg
        {
            get { return (Bitmap)ResourceManager.GetObject("transparent_bg"); }
        }
        internal static Bitmap waitting
        {
            get { return (Bitmap)ResourceManager.GetObject("waitting"); }
        }
    }
}
