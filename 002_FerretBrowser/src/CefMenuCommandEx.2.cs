/*
 * Thirty distinct command ids, 220 through 249, one per browser action such as bookmarking,
 * saving, copying or editing. Values are set explicitly and run without gaps, so each new member
 * needs a value no other member uses, such as 250.
 */
namespace FerretBrowser
{
    public enum CefMenuCommandEx {
        AddBookmark = 220,
        SaveAsPdf = 221,
        Code = 222,
        CopyWord = 223,
        SearchWord = 224,
        CopyLinkUrl = 225,
        CopyLinkWord = 226,
        PageSaveAs = 227,
        PageSaveAsAll = 228,
        SaveLinkAs = 229,
        NewPageOpenPic = 230,
        SaveImageAs = 231,
        SaveAllImage = 232,
        CopyPic = 233,
        CopyPicUrl = 234,
        NewPageOpenVideo = 235,
        VideoSaveAs = 236,
        CopyVideoUrl = 237,
        ShowDevTools = 238,
        CloseDevTools = 239,
        OpenLinkInNewTab = 240,
        EditablePaste = 241,
        EditableCut = 242,
        EditableCopy = 243,
        EditableSelectAll = 244,
        EditableDelete = 245,
        EditableRedo = 246,
        EditableUndo = 247,
        Translate = 248,
        AutoCacheFillForm = 249,
    }
}
