/*
 * Declares Win32-style constants, structures and a message callback for window code. ActionMsg
 * mixes app-defined message codes with WM_COPYDATA. The other enums give names to common-control,
 * cursor, dialog, hook and window-position values. The structs have only fields, so their field
 * order is the layout used when they are marshalled to native calls.
 */
using System;
using System.Windows.Forms;
using Helper.Extensions;

namespace Helper
{
    #region 接口
    /// <summary>
    /// A receiver gets the message code together with a string payload.
    /// </summary>
    public interface IReceivedMsgCallback
    {
        void OnReceivedMsg(ActionMsg msg, string strMsg);
    }
    #endregion

    #region 枚举
    /// <summary>
    /// 消息定义
    /// </summary>
    public enum ActionMsg
    {
        // 基础定义
        BriteVo_Begin = 1033,
        /// <summary>
        /// The app-defined codes form two consecutive runs, 1033–1035 and 1133–1139, so a new code
        /// must not collide with these or with WM_COPYDATA.
        /// </summary>
        SHOW_AsChild = 1034,
        ShowNormal = 1035,

        // Windows消息
        WM_COPYDATA = 0x004A,

        // 拓展消息
        AddTask = 1133,
        UpdateTask = 1134,
        DownloadPathChanged = 1135,
        CloseApp = 1136,
        OutSideTask = 1137,
        // 浏览器消息
        OpenNormalBrowser = 1138,
        SetDefaultSavePath = 1139
    }

    public enum BackgroundMode
    {
        TRANSPARENT = 1,
        OPAQUE = 2
    }

    public enum CommonControlInitFlags
    {
        ICC_LISTVIEW_CLASSES = 0x00000001,
        ICC_TREEVIEW_CLASSES = 0x00000002,
        ICC_BAR_CLASSES = 0x00000004,
        ICC_TAB_CLASSES = 0x00000008,
        ICC_UPDOWN_CLASS = 0x00000010,
        ICC_PROGRESS_CLASS = 0x00000020,
        ICC_HOTKEY_CLASS = 0x00000040,
        ICC_ANIMATE_CLASS = 0x00000080,
        /// <summary>
        /// 0xFF is the union of the eight flags above it, 0x01 through 0x80.
        /// </summary>
        ICC_WIN95_CLASSES = 0x000000FF,
        ICC_DATE_CLASSES = 0x00000100,
        ICC_USEREX_CLASSES = 0x00000200,
        ICC_COOL_CLASSES = 0x00000400,
        ICC_INTERNET_CLASSES = 0x00000800,
        ICC_PAGESCROLLER_CLASS = 0x00001000,
        ICC_NATIVEFNTCTL_CLASS = 0x00002000
    }

    public enum CommonControlStyles
    {
        CCS_TOP = 0x00000001,
        CCS_NOMOVEY = 0x00000002,
        /// <summary>
        /// Not every value is an independent bit: CCS_BOTTOM 0x3 is TOP|NOMOVEY, CCS_LEFT 0x81 is
        /// VERT|TOP, CCS_RIGHT 0x83 is VERT|BOTTOM and CCS_NOMOVEX 0x82 is VERT|NOMOVEY. A
        /// HasFlag(CCS_TOP) test therefore also matches CCS_BOTTOM and CCS_LEFT.
        /// </summary>
        CCS_BOTTOM = 0x00000003,
        CCS_NORESIZE = 0x00000004,
        CCS_NOPARENTALIGN = 0x00000008,
        CCS_ADJUSTABLE = 0x00000020,
        CCS_NODIVIDER = 0x00000040,
        CCS_VERT = 0x00000080,
        CCS_LEFT = 0x00000081,
        CCS_RIGHT = 0x00000083,
        CCS_NOMOVEX = 0x00000082
    }

    /// <summary>
    /// Backed by uint to match the unsigned resource ids; the sequence skips 32517–32639 and 32647.
    /// </summary>
    public enum CursorType : uint
    {
        IDC_ARROW = 32512U,
        IDC_IBEAM = 32513U,
        IDC_WAIT = 32514U,
        IDC_CROSS = 32515U,
        IDC_UPARROW = 32516U,
        IDC_SIZE = 32640U,
        IDC_ICON = 32641U,
        IDC_SIZENWSE = 32642U,
        IDC_SIZENESW = 32643U,
        IDC_SIZEWE = 32644U,
        IDC_SIZENS = 32645U,
        IDC_SIZEALL = 32646U,
        IDC_NO = 32648U,
        IDC_HAND = 32649U,
        IDC_APPSTARTING = 32650U,
        IDC_HELP = 32651U
    }

    public enum DialogCodes
    {
        DLGC_WANTARROWS = 0x0001,
        DLGC_WANTTAB = 0x0002,
        DLGC_WANTALLKEYS = 0x0004,
        /// <summary>
        /// DLGC_WANTALLKEYS and DLGC_WANTMESSAGE share 0x0004, so ToString on that value can give
        /// either name.
        /// </summary>
        DLGC_WANTMESSAGE = 0x0004,
        DLGC_HASSETSEL = 0x0008,
        DLGC_DEFPUSHBUTTON = 0x0010,
        /// <summary>
        /// Being zero, HasFlag(DLGC_UNDEFPUSHBUTTON) is true for every value, so it must be
        /// compared with == instead.
        /// </summary>
        DLGC_UNDEFPUSHBUTTON = 0x0000
    }

    public enum HeaderControlHitTestFlags : uint
    {
        HHT_NOWHERE = 0x0001,
        HHT_ONHEADER = 0x0002,
        HHT_ONDIVIDER = 0x0004,
        HHT_ONDIVOPEN = 0x0008,
        /// <summary>
        /// The low bits mark positions on the header and 0x0100 upward mark positions outside it;
        /// each is a separate bit, so results are tested with a mask.
        /// </summary>
        HHT_ABOVE = 0x0100,
        HHT_BELOW = 0x0200,
        HHT_TORIGHT = 0x0400,
        HHT_TOLEFT = 0x0800
    }

    public enum HeaderControlMessages
    {
        HDM_FIRST = 0x1200,
        /// <summary>
        /// Offsets are added to 0x1200, e.g. HDM_GETITEMRECT is 0x1207. The members are not in
        /// numeric order.
        /// </summary>
        HDM_GETITEMRECT = HDM_FIRST + 7,
        HDM_HITTEST = HDM_FIRST + 6,
        HDM_SETIMAGELIST = HDM_FIRST + 8,
        HDM_GETITEMW = HDM_FIRST + 11,
        HDM_ORDERTOINDEX = HDM_FIRST + 15
    }

    public enum HeaderControlNotifications
    {
        HDN_FIRST = -300,
        /// <summary>
        /// Codes count down from -300, e.g. HDN_BEGINTRACKW is -326 and HDN_ITEMCLICKW is -322.
        /// They compare directly with the int NMHDR.code.
        /// </summary>
        HDN_BEGINTRACKW = HDN_FIRST - 26,
        HDN_ENDTRACKW = HDN_FIRST - 27,
        HDN_ITEMCLICKW = HDN_FIRST - 22
    }

    public enum ListViewMessages
    {
        LVM_FIRST = 0x1000,
        LVM_GETSUBITEMRECT = LVM_FIRST + 56,
        LVM_GETITEMSTATE = LVM_FIRST + 44,
        /// <summary>
        /// 0x1000 + 115 gives 0x1073.
        /// </summary>
        LVM_GETITEMTEXTW = LVM_FIRST + 115
    }

    public enum MenuCharReturnValues
    {
        MNC_IGNORE = 0,
        MNC_CLOSE = 1,
        MNC_EXECUTE = 2,
        MNC_SELECT = 3
    }

    public enum MouseActivateFlags
    {
        MA_ACTIVATE = 1,
        MA_ACTIVATEANDEAT = 2,
        MA_NOACTIVATE = 3,
        MA_NOACTIVATEANDEAT = 4
    }

    public enum MouseHookFilters
    {
        MSGF_DIALOGBOX = 0,
        MSGF_MESSAGEBOX = 1,
        MSGF_MENU = 2,
        MSGF_SCROLLBAR = 5,
        MSGF_NEXTWINDOW = 6
    }

    public enum NotificationMessages
    {
        NM_FIRST = 0,
        /// <summary>
        /// Counted down from zero: NM_CUSTOMDRAW is -12 and NM_NCHITTEST is -14.
        /// </summary>
        NM_CUSTOMDRAW = NM_FIRST - 12,
        NM_NCHITTEST = NM_FIRST - 14
    }

    public enum OsType
    {
        WinXP = 5,
        Win7 = 6
    }

    public enum PeekMessageFlags
    {
        PM_NOREMOVE = 0,
        PM_REMOVE = 1,
        PM_NOYIELD = 2
    }

    public enum RebarInfoMask
    {
        RBBIM_STYLE = 0x00000001,
        RBBIM_COLORS = 0x00000002,
        RBBIM_TEXT = 0x00000004,
        RBBIM_IMAGE = 0x00000008,
        RBBIM_CHILD = 0x00000010,
        RBBIM_CHILDSIZE = 0x00000020,
        RBBIM_SIZE = 0x00000040,
        RBBIM_BACKGROUND = 0x00000080,
        RBBIM_ID = 0x00000100,
        RBBIM_IDEALSIZE = 0x00000200,
        RBBIM_LPARAM = 0x00000400,
        BBIM_HEADERSIZE = 0x00000800
    }

    public enum RebarNotifications
    {
        RBN_FIRST = -831,
        /// <summary>
        /// RBN_HEIGHTCHANGE equals RBN_FIRST (-831) and the list runs to RBN_CHEVRONPUSHED at -841,
        /// skipping offset 9.
        /// </summary>
        RBN_HEIGHTCHANGE = RBN_FIRST - 0,
        RBN_GETOBJECT = RBN_FIRST - 1,
        RBN_LAYOUTCHANGED = RBN_FIRST - 2,
        RBN_AUTOSIZE = RBN_FIRST - 3,
        RBN_BEGINDRAG = RBN_FIRST - 4,
        RBN_ENDDRAG = RBN_FIRST - 5,
        RBN_DELETINGBAND = RBN_FIRST - 6,
        RBN_DELETEDBAND = RBN_FIRST - 7,
        RBN_CHILDSIZE = RBN_FIRST - 8,
        RBN_CHEVRONPUSHED = RBN_FIRST - 10
    }

    public enum RebarStyles
    {
        RBS_TOOLTIPS = 0x0100,
        RBS_VARHEIGHT = 0x0200,
        RBS_BANDBORDERS = 0x0400,
        RBS_FIXEDORDER = 0x0800,
        RBS_REGISTERDROP = 0x1000,
        RBS_AUTOSIZE = 0x2000,
        RBS_VERTICALGRIPPER = 0x4000,
        RBS_DBLCLKTOGGLE = 0x8000
    }

    public enum RebarStylesEx
    {
        RBBS_BREAK = 0x00000001,
        RBBS_CHILDEDGE = 0x00000004,
        RBBS_FIXEDBMP = 0x00000020,
        RBBS_GRIPPERALWAYS = 0x00000080,
        RBBS_USECHEVRON = 0x00000200
    }

    public enum SetWindowPosZOrder
    {
        HWND_TOP = 0,
        HWND_BOTTOM = 1,
        /// <summary>
        /// Unlike the other members, these two values are negative, so the enum is signed.
        /// </summary>
        HWND_TOPMOST = -1,
        HWND_NOTOPMOST = -2
    }

    public enum SubItemPortion
    {
        LVIR_BOUNDS = 0,
        LVIR_ICON = 1,
        LVIR_LABEL = 2
    }
    #endregion

    #region 结构
    public struct BITMAP
    {
        public int bmType;
        public int bmWidth;
        public int bmHeight;
        public int bmWidthBytes;
        public short bmPlanes;
        public short bmBitsPixel;
        /// <summary>
        /// The IntPtr field makes the struct's size depend on the process's pointer width.
        /// </summary>
        public IntPtr bmBits;
    }

    public struct DLLVERSIONINFO
    {
        /// <summary>
        /// cbSize conventionally holds the struct's own size, e.g. from Marshal.SizeOf, set before
        /// the struct is passed to a native call.
        /// </summary>
        public int cbSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformID;
    }

    public struct HD_HITTESTINFO
    {
        public POINT pt;
        public uint flags;
        public int iItem;
    }

    public struct MOUSEHOOKSTRUCT
    {
        public POINT pt;
        public IntPtr hwnd;
        public int wHitTestCode;
        public IntPtr dwExtraInfo;
    }

    public struct NMCUSTOMDRAW
    {
        /// <summary>
        /// NMHDR comes first, so the same memory can be read as NMHDR to check code before it is
        /// read as this larger struct.
        /// </summary>
        public NMHDR hdr;
        public int dwDrawStage;
        public IntPtr hdc;
        public RECT rc;
        public int dwItemSpec;
        public int uItemState;
        public int lItemlParam;
    }

    public struct NMHDR
    {
        public IntPtr hwndFrom;
        public int idFrom;
        public int code;
    }

    public struct NMLVCUSTOMDRAW
    {
        /// <summary>
        /// NMCUSTOMDRAW comes first, so a pointer to this struct can also be read as NMCUSTOMDRAW
        /// or as NMHDR.
        /// </summary>
        public NMCUSTOMDRAW nmcd;
        public uint clrText;
        public uint clrTextBk;
        public int iSubItem;
    }

    public struct NMREBARCHEVRON
    {
        public NMHDR hdr;
        public int uBand;
        public int wID;
        public int lParam;
        public RECT rc;
        public int lParamNM;
    }

    public struct NMTOOLBAR
    {
        public NMHDR hdr;
        public int iItem;
        public TBBUTTON tbButton;
        public int cchText;
        public IntPtr pszText;
        public RECT rcButton;
    }

    public struct NMTVCUSTOMDRAW
    {
        public NMCUSTOMDRAW nmcd;
        public uint clrText;
        public uint clrTextBk;
        public int iLevel;
    }

    public struct PALETTEENTRY
    {
        /// <summary>
        /// The colour order here is red first, while RGBQUAD below stores blue first, so the two
        /// layouts must not be swapped.
        /// </summary>
        public byte peRed;
        public byte peGreen;
        public byte peBlue;
        public byte peFlags;
    }

    public struct POINT
    {
        public int x;
        public int y;
    }

    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }

    public struct SIZE
    {
        public int cx;
        public int cy;
    }
    #endregion
}
