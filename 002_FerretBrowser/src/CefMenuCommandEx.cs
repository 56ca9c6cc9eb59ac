/*
 * Extra context-menu command IDs, numbered one after another from 220 to 251 so that each is
 * distinct. They cover bookmarking, PDF and page saving, link, image and video actions, developer
 * tools, editing in editable fields, translation, form filling and document download. A new
 * command needs a value outside this range to keep every ID unique.
 */
namespace FerretBrowser
{
    public enum CefMenuCommandEx
    {
        AddBookmark = 220,
        SaveAsPdf = 221,
        Code = 222,
        CopyWord = 223,
        SearchWord = 224,
        CopyLinkUrl = 225,// 复制链接地址
        CopyLinkWord = 226,
        PageSaveAs = 227,
        PageSaveAsAll = 228,
        SaveLinkAs = 229,
        NewPageOpenPic = 230,
        SetDeskTopPaper = 231,
        SaveImageAs = 232,
        SaveAllImage = 233,
        CopyPic = 234,
        CopyPicUrl = 235,
        NewPageOpenVideo = 236,
        VideoSaveAs = 237,
        CopyVideoUrl = 238,

        ShowDevTools = 239,
        CloseDevTools = 240,
        OpenLinkInNewTab = 241,

        EditablePaste = 242,
        EditableCut = 243,
        EditableCopy = 244,
        EditableSelectAll = 245,
        EditableDelete = 246,
        EditableRedo = 247,
        EditableUndo = 248,
        Translate = 249,
        AutoCacheFillForm = 250,
        DownLoadDoc = 251
    }
}
