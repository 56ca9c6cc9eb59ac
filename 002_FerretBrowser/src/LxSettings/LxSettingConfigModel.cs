using System.Collections.Generic;

namespace FerretBrowser.LxSettings
{
    #region 外观布局

    /// <summary>
    /// 收藏夹栏
    /// </summary>
    public class BookmarkBarStateSign
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 收藏夹栏状态值
        /// 0代表隐藏
        /// 1代表仅新标签页显示
        /// 2代表总是显示
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 标签栏
    /// </summary>
    public class EnableMaxTablayout
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 标签栏状态值
        /// false代表显示
        /// true代表隐藏
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 标签栏最大宽度
    /// </summary>
    public class MaxTablayout
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 标签栏宽度值
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 扩展工具栏登录
    /// </summary>
    public class QBShowRebarLoginButton
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 扩展工具栏登录
        /// false企业版隐藏，白标版显示
        /// true企业版显示，白标版隐藏
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 浏览器左上角的搜索栏
    /// </summary>
    public class SearchBarShowSign
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 开始浏览器左上角的搜索栏
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 分享按钮
    /// </summary>
    public class ShareButtonShowSign
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否显示分享按钮
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 视频入口
    /// </summary>
    public class ShowGamebarView
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 显示视频入口
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 使用阅读模式功能
    /// </summary>
    public class ShowReadingModelButton
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 使用阅读模式功能
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 右键显示存为图片按钮
    /// </summary>
    public class ShowStorePicButton
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 右键显示存为图片按钮
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 皮肤设置按钮
    /// </summary>
    public class SkinButtonShowSign
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 皮肤设置按钮
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 使用UI设计的标签样式
    /// </summary>
    public class TabUp
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 使用UI设计的标签样式
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 是否显示工具栏主页按钮
    /// </summary>
    public class ToolBarHomeBtnShowSign
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否显示工具栏主页按钮
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 外观布局
    /// </summary>
    public class Layout
    {
        /// <summary>
        /// 收藏夹栏
        /// </summary>
        public BookmarkBarStateSign BookmarkBarStateSign { get; set; }
        /// <summary>
        /// 标签栏
        /// </summary>
        public EnableMaxTablayout EnableMaxTablayout { get; set; }
        /// <summary>
        /// 标签栏最大宽度
        /// </summary>
        public MaxTablayout MaxTablayout { get; set; }
        /// <summary>
        /// 扩展工具栏登录
        /// </summary>
        public QBShowRebarLoginButton QBShowRebarLoginButton { get; set; }
        /// <summary>
        /// 浏览器左上角的搜索栏
        /// </summary>
        public SearchBarShowSign SearchBarShowSign { get; set; }
        /// <summary>
        /// 分享按钮
        /// </summary>
        public ShareButtonShowSign ShareButtonShowSign { get; set; }
        /// <summary>
        /// 视频入口
        /// </summary>
        public ShowGamebarView ShowGamebarView { get; set; }
        /// <summary>
        /// 使用阅读模式功能
        /// </summary>
        public ShowReadingModelButton ShowReadingModelButton { get; set; }
        /// <summary>
        /// 右键显示存为图片按钮
        /// </summary>
        public ShowStorePicButton ShowStorePicButton { get; set; }
        /// <summary>
        /// 皮肤设置按钮
        /// </summary>
        public SkinButtonShowSign SkinButtonShowSign { get; set; }
        /// <summary>
        /// 使用UI设计的标签样式
        /// </summary>
        public TabUp TabUp { get; set; }
        /// <summary>
        /// 是否显示工具栏主页按钮
        /// </summary>
        public ToolBarHomeBtnShowSign ToolBarHomeBtnShowSign { get; set; }
    }

    #endregion

    #region 浏览器更新

    /// <summary>
    /// 自动检查更新
    /// </summary>
    public class UserCheckAutoUpdate
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否自动检查更新
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 浏览器更新
    /// </summary>
    public class Liveup
    {
        /// <summary>
        /// 自动检查更新
        /// </summary>
        public UserCheckAutoUpdate UserCheckAutoUpdate { get; set; }
    }

    #endregion

    #region 安全与隐私


    /// <summary>
    /// 默认浏览器保护
    /// </summary>
    public class DefaultBrowserProtect
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否开启默认浏览器保护功能
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 云安全下载中心
    /// </summary>
    public class DownloadCloudSecurity
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否开启云安全下载中心
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 钓鱼网址拦截功能
    /// </summary>
    public class EvilURLIntercept
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 钓鱼网址拦截功能
        /// </summary>
        public bool value { get; set; }
    }


    /// <summary>
    /// 高危插件沙箱
    /// </summary>
    public class HighDangerPluginIsolation
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 高危插件沙箱
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 按键精灵拦截
    /// </summary>
    public class LeakIntercept
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 按键精灵拦截
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 拓展程序主动防御
    /// </summary>
    public class ProactiveDefense
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否开启拓展程序主动防御
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 系统文件保护
    /// </summary>
    public class SystemFileProtect
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否开启系统文件保护
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 网站安全验证
    /// </summary>
    public class WebSiteRecordCloudCheck
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 网站安全验证
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 恶意网站拦截
    /// </summary>
    public class WebSiteSecurityCloudCheck
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 恶意网站拦截
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// Security switches. Every group in this file works the same way: each member is its own small
    /// class with a disabled flag and a value, so the property name, not the type, tells two
    /// settings apart. No member has an initializer, so a newly constructed Security holds nine
    /// nulls. A reader has to check a member for null before touching its value. Once a member
    /// exists, its bool value starts at false, so a member that is present but never set reads as
    /// off. A missing member and a member whose value is false can only be told apart by that null
    /// check.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// Default browser protection. Nothing in this file maps property names explicitly, so each
        /// property name, with its exact casing, is the name a name-based serializer reads and
        /// writes for that setting. Renaming a property here changes that name. In this group and
        /// in Layout, Tabs and Liveup, every property is named exactly like its class. The groups
        /// further down use lower-case names with underscores instead. Each group keeps its own
        /// convention, so copy the style of the group you are editing.
        /// </summary>
        public DefaultBrowserProtect DefaultBrowserProtect { get; set; }
        /// <summary>
        /// 云安全下载中心
        /// </summary>
        public DownloadCloudSecurity DownloadCloudSecurity { get; set; }
        /// <summary>
        /// 钓鱼网址拦截功能
        /// </summary>
        public EvilURLIntercept EvilURLIntercept { get; set; }
        /// <summary>
        /// 高危插件沙箱
        /// </summary>
        public HighDangerPluginIsolation HighDangerPluginIsolation { get; set; }
        /// <summary>
        /// 按键精灵拦截
        /// </summary>
        public LeakIntercept LeakIntercept { get; set; }
        /// <summary>
        /// 拓展程序主动防御
        /// </summary>
        public ProactiveDefense ProactiveDefense { get; set; }

        /// <summary>
        /// 系统文件保护
        /// </summary>
        public SystemFileProtect SystemFileProtect { get; set; }
        /// <summary>
        /// 网站安全验证
        /// </summary>
        public WebSiteRecordCloudCheck WebSiteRecordCloudCheck { get; set; }
        /// <summary>
        /// 恶意网站拦截
        /// </summary>
        public WebSiteSecurityCloudCheck WebSiteSecurityCloudCheck { get; set; }

    }


    #endregion

    #region 截图与录屏
    /// <summary>
    /// 允许截图工具保存历史截图
    /// </summary>
    public class AutoSave
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 允许截图工具保存历史截图
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 自动保存图片类型
    /// 1,jpg
    /// 2,png
    /// </summary>
    public class AutoSaveFormat
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        ///  1,jpg
        ///  2,png
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 图片保存位置
    /// </summary>
    public class PictureSavePath
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 图片保存位置
        /// </summary>
        public string value { get; set; }
    }

    /// <summary>
    /// 截图录屏
    /// </summary>
    public class Snap
    {
        /// <summary>
        /// 允许截图工具保存历史截图
        /// </summary>
        public AutoSave AutoSave { get; set; }
        /// <summary>
        /// 自动保存图片类型
        /// </summary>
        public AutoSaveFormat AutoSaveFormat { get; set; }
        /// <summary>
        /// 图片保存位置
        /// </summary>
        public PictureSavePath PictureSavePath { get; set; }
    }


    #endregion

    #region 标签页设置

    /// <summary>
    /// 关闭标签页后
    /// </summary>
    public class ActivateAfterCloseTab
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 关闭标签页后
        /// 0总是激活左侧的页面
        /// 1激活左侧的页面，如果左侧没有则激活右侧的页面
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 在地址栏输入关键词时，智能提示频繁访问的网页
    /// </summary>
    public class AddressBarIntellisenseShowFrequentlyVisited
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        ///在地址栏输入关键词时，智能提示频繁访问的网页
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 个人收藏夹的网址搜索候选  
    /// </summary>
    public class AddressbarOpenShowPersonalCollections
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 地址栏下拉菜单中是否显示个人收藏夹的网址
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 地址栏下拉菜单中是否显示您曾经访问过的网址
    /// </summary>
    public class AddressbarOpenShowVisitedUrls
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 地址栏下拉菜单中是否显示您曾经访问过的网址
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 地址栏下拉菜单中是否按顺序显示最近访问记录  
    /// </summary>
    public class AddressbarOpenShowfavoriteUrls
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 地址栏下拉菜单中是否按顺序显示最近访问记录
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 关闭最后一个标签页时
    /// </summary>
    public class CloseLastTabThenOpen
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 关闭最后一个标签页时
        /// 0关闭标签页
        /// 1打开主页
        /// 2打开内置网址
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 双击标签是否关闭标签
    /// </summary>
    public class DoubleClickCloseTab
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 双击标签是否关闭标签
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 拖动文字是否快速搜索
    /// </summary>
    public class DragWordsToSearchDisabled
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 拖动文字快速搜索
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 新建和打开标签的位置
    /// </summary>
    public class LocationOfOpenedTab
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 新建和打开标签的位置
        /// 0当前标签右侧
        /// 1最末尾
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 鼠标滑动标签页后是否自动切换
    /// </summary>
    public class MouseHoverSwitchActive
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标滑动标签页后是否自动切换
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 滑动鼠标切换标签页时长
    /// </summary>
    public class MouseHoverTime
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 滑动鼠标切换标签页时长
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 鼠标滚轮滚动切换标签
    /// </summary>
    public class MouseWheelSwitchActive
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标滚轮滚动切换标签
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 自定义新增标签URL
    /// </summary>
    public class NewTabCustomURL
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 自定义新增标签URL
        /// </summary>
        public string value { get; set; }
    }
    /// <summary>
    /// 自定义新增标签URL  加密
    /// </summary>
    public class NewTabCustomURLForEncrypt
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 自定义新增标签URL  加密
        /// </summary>
        public string value { get; set; }
    }
    /// <summary>
    /// 打开新标签页时的默认打开方式
    /// </summary>    
    public class OpenAddressBarOrKeywordOnNewTab
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 打开新标签页时的默认打开方式
        /// 0地址栏
        /// 1虚拟键盘
        /// 2主页
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 在新标签页打开链接
    /// </summary>
    public class OpenLinkOnBackground
    {
        /// <summary>
        /// Whether the user may change this setting, the same flag every sibling class carries. The
        /// two fields are independent, and neither constrains the other in this class. Code that
        /// applies or displays the setting therefore has to read both the flag and the value, not
        /// infer one from the other.
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 在新标签页打开链接 
        /// false直接跳转
        /// true在新的结果页打开
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 右键关闭标签页
    /// </summary>
    public class RightClickCloseTab
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 右键关闭标签页
        /// </summary>
        public bool value { get; set; }

    }
    /// <summary>
    /// 显示标签页关闭按钮
    /// </summary>
    public class ShowCloseBtn
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 显示标签页关闭按钮
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 新增标签后
    /// </summary>
    public class ShowOnCreateNewTab
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }

        /// <summary>
        /// 新增标签后
        /// 0直接跳转
        /// 1未发生跳转则展示地址栏
        /// 2展示虚拟键盘
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 关闭浏览器时显示提示
    /// </summary>
    public class ShowTipsOnCloseWindow
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 关闭浏览器时显示提示
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 点击收藏夹URL
    /// </summary>
    public class WhenClickBookmark
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 点击收藏夹URL
        /// 0总是新开标签页
        /// 1原标签页打开
        /// 2使用新标签页打开
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 地址栏/新标签页输入URL
    /// </summary>
    public class WhenSuperDragDrop
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 地址栏/新标签页输入URL
        /// 0直接跳转
        /// 1新标签页中打开
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 标签
    /// </summary>
    public class Tabs
    {
        /// <summary>
        /// 关闭标签页后
        /// </summary>
        public ActivateAfterCloseTab ActivateAfterCloseTab { get; set; }
        /// <summary>
        /// 在地址栏输入关键词时，智能提示频繁访问的网页
        /// </summary>
        public AddressBarIntellisenseShowFrequentlyVisited AddressBarIntellisenseShowFrequentlyVisited { get; set; }
        /// <summary>
        /// 个人收藏夹的网址搜索候选
        /// </summary>
        public AddressbarOpenShowPersonalCollections AddressbarOpenShowPersonalCollections { get; set; }
        /// <summary>
        /// 地址栏下拉菜单中是否显示您曾经访问过的网址
        /// </summary>
        public AddressbarOpenShowVisitedUrls AddressbarOpenShowVisitedUrls { get; set; }
        /// <summary>
        /// 地址栏下拉菜单中是否按顺序显示最近访问记录  
        /// </summary>
        public AddressbarOpenShowfavoriteUrls AddressbarOpenShowfavoriteUrls { get; set; }
        /// <summary>
        /// 关闭最后一个标签页时
        /// </summary>
        public CloseLastTabThenOpen CloseLastTabThenOpen { get; set; }
        /// <summary>
        /// 双击标签是否关闭标签
        /// </summary>
        public DoubleClickCloseTab DoubleClickCloseTab { get; set; }
        /// <summary>
        /// 拖动文字是否快速搜索
        /// </summary>
        public DragWordsToSearchDisabled DragWordsToSearchDisabled { get; set; }
        /// <summary>
        /// 新建和打开标签的位置
        /// </summary>
        public LocationOfOpenedTab LocationOfOpenedTab { get; set; }
        /// <summary>
        /// 鼠标滑动标签页后是否自动切换
        /// </summary>
        public MouseHoverSwitchActive MouseHoverSwitchActive { get; set; }
        /// <summary>
        /// 滑动鼠标切换标签页时长
        /// </summary>
        public MouseHoverTime MouseHoverTime { get; set; }
        /// <summary>
        /// 鼠标滚轮滚动切换标签
        /// </summary>
        public MouseWheelSwitchActive MouseWheelSwitchActive { get; set; }
        /// <summary>
        /// 自定义新增标签URL
        /// </summary>
        public NewTabCustomURL NewTabCustomURL { get; set; }
        /// <summary>
        /// 自定义新增标签URL  加密
        /// </summary>
        public NewTabCustomURLForEncrypt NewTabCustomURLForEncrypt { get; set; }
        /// <summary>
        /// 打开新标签页时的默认打开方式
        /// </summary>
        public OpenAddressBarOrKeywordOnNewTab OpenAddressBarOrKeywordOnNewTab { get; set; }
        /// <summary>
        /// 在新标签页打开链接
        /// </summary>
        public OpenLinkOnBackground OpenLinkOnBackground { get; set; }

        /// <summary>
        /// 右键关闭标签页
        /// </summary>
        public RightClickCloseTab RightClickCloseTab { get; set; }
        /// <summary>
        /// 显示标签页关闭按钮
        /// </summary>
        public ShowCloseBtn ShowCloseBtn { get; set; }
        /// <summary>
        /// 新增标签后
        /// </summary>
        public ShowOnCreateNewTab ShowOnCreateNewTab { get; set; }
        /// <summary>
        /// 关闭浏览器时显示提示
        /// </summary>
        public ShowTipsOnCloseWindow ShowTipsOnCloseWindow { get; set; }
        /// <summary>
        /// 点击收藏夹URL
        /// </summary>
        public WhenClickBookmark WhenClickBookmark { get; set; }
        /// <summary>
        /// 地址栏/新标签页输入URL
        /// </summary>
        public WhenSuperDragDrop WhenSuperDragDrop { get; set; }
    }
    #endregion

    #region 自动填充

    /// <summary>
    /// A generic on/off setting. It is the one setting class shared by two groups: Autofill and
    /// Background_mode both hold an Enabled. Adding or renaming a field here changes both shapes at
    /// once. If the two ever need different fields, they need separate classes. On both groups the
    /// property is named enabled, which differs from the class name only in case. A new Enabled has
    /// value false and disabled false.
    /// </summary>
    public class Enabled
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 自动填充
    /// </summary>
    public class Autofill
    {
        /// <summary>
        /// 自动填充
        /// </summary>
        public Enabled enabled { get; set; }
    }

    /// <summary>
    /// 快速标签模式
    /// </summary>
    public class Background_mode
    {
        /// <summary>
        /// 高速模式
        /// </summary>
        public Enabled enabled { get; set; }
    }

    /// <summary>
    /// 功能设置
    /// chrome浏览器中国核
    /// </summary>
    public class Switch_core_mode
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// chrome浏览器中国核
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 功能设置
    /// </summary>
    public class Core
    {
        /// <summary>
        /// chrome浏览器中国核
        /// </summary>
        public Switch_core_mode switch_core_mode { get; set; }
    }
    /// <summary>
    /// 发送“请勿追踪”请求
    /// </summary>
    public class Enable_do_not_track
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 发送“请勿追踪”请求
        /// </summary>

        public bool value { get; set; }
    }
    /// <summary>
    /// 是否将主页设置成新标签页
    /// </summary>   
    public class Homepage_is_newtabpage
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否将主页设置成新标签页
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 默认的编码
    /// </summary>   
    public class Charset_default
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 默认的编码
        /// </summary>
        public string value { get; set; }

    }

    /// <summary>
    /// Holds the default text encoding setting. Its value is a free-form string, and nothing in
    /// this type restricts which encoding names are accepted. The value stays null until assigned,
    /// so a reader has to handle null separately from any real encoding name. The property
    /// charset_default keeps its lower-case, underscored form, in line with the other lower-case
    /// groups after the Tabs region.
    /// </summary>
    public class Intl
    {
        /// <summary>
        /// 默认的编码
        /// </summary>   
        public Charset_default charset_default { get; set; }
    }
    /// <summary>
    /// 下
    /// </summary>
    public class Down
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 下-左
    /// </summary>
    public class Down_left
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 下-右
    /// </summary>
    public class Down_right
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 下-上
    /// </summary>
    public class Down_up
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 左
    /// </summary>
    public class Left
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 左-下
    /// </summary>
    public class Left_down
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 左-右
    /// </summary>
    public class Left_right
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 左-上
    /// </summary>
    public class Left_up
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 右
    /// </summary>
    public class Right
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 右-下
    /// </summary>
    public class Right_down
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 右-左
    /// </summary>
    public class Right_left
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 右-上
    /// </summary>
    public class Right_up
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 是否显示鼠标运动轨迹
    /// </summary>
    public class Show_mouse_gesture_trail
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否显示鼠标运动轨迹
        /// </summary>
        public bool value { get; set; }
    }
    /// <summary>
    /// 上
    /// </summary>
    public class Up
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 上-下
    /// </summary>
    public class Up_down
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 上-左
    /// </summary>
    public class Up_left
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 上-右
    /// </summary>
    public class Up_right
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 鼠标手势快捷键
        /// </summary>
        public int value { get; set; }
    }
    /// <summary>
    /// 是否使用鼠标手势
    /// </summary>
    public class Use_mouse_gesture
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否使用鼠标手势
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 使用鼠标手势提示
    /// </summary>
    public class Use_mouse_gesture_tip
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 使用鼠标手势提示
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 鼠标手势
    /// </summary>
    public class Mousegesture
    {
        /// <summary>
        /// 下
        /// </summary>
        public Down down { get; set; }
        /// <summary>
        /// 下-左
        /// </summary>
        public Down_left down_left { get; set; }
        /// <summary>
        /// 下-右
        /// </summary>
        public Down_right down_right { get; set; }
        /// <summary>
        /// 下-上
        /// </summary>
        public Down_up down_up { get; set; }
        /// <summary>
        /// 左
        /// </summary>
        public Left left { get; set; }
        /// <summary>
        /// 左-下
        /// </summary>
        public Left_down left_down { get; set; }
        /// <summary>
        /// 左-右
        /// </summary>
        public Left_right left_right { get; set; }
        /// <summary>
        /// 左-上
        /// </summary>
        public Left_up left_up { get; set; }
        /// <summary>
        /// 右
        /// </summary>
        public Right right { get; set; }
        /// <summary>
        /// 右-下
        /// </summary>
        public Right_down right_down { get; set; }
        /// <summary>
        /// 右-左
        /// </summary>
        public Right_left right_left { get; set; }
        /// <summary>
        /// 右-上
        /// </summary>
        public Right_up right_up { get; set; }
        /// <summary>
        /// 是否显示鼠标运动轨迹
        /// </summary>
        public Show_mouse_gesture_trail show_mouse_gesture_trail { get; set; }
        /// <summary>
        /// 上
        /// </summary>
        public Up up { get; set; }
        /// <summary>
        /// 上-下
        /// </summary>
        public Up_down up_down { get; set; }
        /// <summary>
        /// 上-左
        /// </summary>
        public Up_left up_left { get; set; }
        /// <summary>
        /// 上-右
        /// </summary>
        public Up_right up_right { get; set; }
        /// <summary>
        /// 是否使用鼠标手势
        /// </summary>
        public Use_mouse_gesture use_mouse_gesture { get; set; }
        /// <summary>
        /// 使用鼠标手势提示
        /// </summary>
        public Use_mouse_gesture_tip use_mouse_gesture_tip { get; set; }
    }


    #endregion

    #region 插件

    /// <summary>
    /// 始终用外部PDF打开
    /// </summary>
    public class Always_open_pdf_externally
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }

        /// <summary>
        /// 始终用外部PDF打开
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 插件
    /// </summary>
    public class Plugins
    {
        /// <summary>
        /// 始终用外部PDF打开
        /// </summary>
        public Always_open_pdf_externally always_open_pdf_externally { get; set; }
    }

    #endregion

    #region 隐私与安全

    /// <summary>
    /// 开启阻止第三方Cookie
    /// </summary>
    public class Block_third_party_cookies
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 开启阻止第三方Cookie
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// 隐私与安全
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// 开启阻止第三方Cookie
        /// </summary>
        public Block_third_party_cookies block_third_party_cookies { get; set; }
    }

    #endregion

    #region DRM内容

    /// <summary>
    /// 启动时打开的网址
    /// </summary>
    public class Startup_urls
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 启动时打开的网址列表
        /// </summary>
        public List<string> value { get; set; }
    }

    /// <summary>
    /// Startup pages. The list inside startup_urls is null until assigned, and a null list is
    /// distinct from an assigned list with no entries, so readers need to handle both.
    /// List&lt;string&gt; keeps insertion order, so pages come back in the order they were stored.
    /// The type does not reject duplicate or repeated URLs. As elsewhere, startup_urls itself is
    /// null on a newly constructed Session.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// 启动时打开的网址
        /// </summary>
        public Startup_urls startup_urls { get; set; }
    }

    /// <summary>
    /// 启用DRM内容
    /// </summary>
    public class Drm_enabled
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 是否启用DRM内容
        /// </summary>
        public bool value { get; set; }
    }

    /// <summary>
    /// DRM内容
    /// </summary>
    public class Privacy
    {
        /// <summary>
        /// 启用DRM内容
        /// </summary>
        public Drm_enabled drm_enabled { get; set; }
    }

    #endregion

    #region 网页

    /// <summary>
    /// 设置
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// DRM内容
        /// </summary>
        public Privacy privacy { get; set; }
    }

    /// <summary>
    /// 标准字号
    /// </summary>
    public class Default_font_size
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 标准字号
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// 通用文字的字体
    /// </summary>
    public class Zyyy
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 字体名称
        /// </summary>
        public string value { get; set; }
    }

    /// <summary>
    /// 等宽字体
    /// </summary>
    public class Fixed
    {
        /// <summary>
        /// 通用文字的字体
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }

    /// <summary>
    /// 非衬线字体
    /// </summary>
    public class Sansserif
    {
        /// <summary>
        /// 通用文字的字体
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }

    /// <summary>
    /// 衬线字体
    /// </summary>
    public class Serif
    {
        /// <summary>
        /// 通用文字的字体
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }

    /// <summary>
    /// 标准字体
    /// </summary>
    public class Standard
    {
        /// <summary>
        /// 通用文字的字体
        /// </summary>
        public Zyyy Zyyy { get; set; }
    }

    /// <summary>
    /// Font families for page rendering. All four properties wrap the same Zyyy class, so adding or
    /// renaming a field in Zyyy changes fixed, sans-serif, serif and standard fonts together. Fixed
    /// is the only capitalised property here, and the other three are lower case. Keep each as it
    /// stands if names are matched with exact casing.
    /// </summary>
    public class Fonts
    {
        /// <summary>
        /// 等宽字体
        /// </summary>
        public Fixed Fixed { get; set; }

        /// <summary>
        /// 非衬线字体
        /// </summary>
        public Sansserif sansserif { get; set; }

        /// <summary>
        /// 衬线字体
        /// </summary>
        public Serif serif { get; set; }

        /// <summary>
        /// 标准字体
        /// </summary>
        public Standard standard { get; set; }
    }

    /// <summary>
    /// 最小字号
    /// </summary>
    public class Minimum_font_size
    {
        /// <summary>
        /// 是否可以被修改
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// 最小字号
        /// </summary>
        public int value { get; set; }
    }

    /// <summary>
    /// Page font preferences. Both sizes are plain ints that default to 0 when a member exists but
    /// is unset. This type applies no bounds and no check that the minimum stays at or below the
    /// standard size. For example, a minimum of 12 with a standard size of 10 is representable, so
    /// any such rule has to live in the code that uses these values.
    /// </summary>
    public class Webprefs
    {
        /// <summary>
        /// 标准字号
        /// </summary>
        public Default_font_size default_font_size { get; set; }

        /// <summary>
        /// 字体库
        /// </summary>
        public Fonts fonts { get; set; }

        /// <summary>
        /// 最小字号
        /// </summary>
        public Minimum_font_size minimum_font_size { get; set; }

    }

    /// <summary>
    /// webkit
    /// </summary>
    public class Webkit
    {
        /// <summary>
        /// 网页偏好设置
        /// </summary>
        public Webprefs webprefs { get; set; }

    }

    #endregion
}
