namespace FerretBrowser.LxSettings
{
    /// <summary>
    /// Object form of Preferences.prefsFetchedCallback.json. The page addresses entries by the same
    /// paths, as in "Common.DownloadDefaultDirectory". send loads this entity, changes one value
    /// and writes the whole entity back, so afterwards the file holds what these properties hold.
    /// </summary>
    public class SettingEntity
    {
        public Advanced Advanced { get; set; }
        public Aio Aio { get; set; }
        public Common Common { get; set; }
        public Layout Layout { get; set; }
        public Liveup Liveup { get; set; }
        public Security Security { get; set; }
        public Snap Snap { get; set; }
        public Tabs Tabs { get; set; }
        public Autofill autofill { get; set; }
        public Background_mode background_mode { get; set; }
        public Core core { get; set; }
        public Enable_do_not_track enable_do_not_track { get; set; }
        public Homepage_is_newtabpage homepage_is_newtabpage { get; set; }
        public Intl intl { get; set; }
        public Mousegesture mousegesture { get; set; }
        public Plugins plugins { get; set; }
        public Profile profile { get; set; }
        public Session session { get; set; }
        public Settings settings { get; set; }
        public Webkit webkit { get; set; }
    }

    /// <summary>
    /// Every entry class pairs disabled with value. Only the type of value differs (bool, int,
    /// string or a list of strings), and it has to match what the file stores under that key.
    /// </summary>
    public class AccountHelperEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AeroEffectEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AeroEffectSupported
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AutoCleanCache
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AutoCreateSubAccountWindow
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AutoPtlogin
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// value holds a folder path. changeCacheDirectory announces a new folder to the page but
    /// leaves this entry as stored.
    /// </summary>
    public class CacheStoreDirectory
    {
        public bool disabled { get; set; }
        public string value { get; set; }
    }

    public class ClearDataOnExitBrowser
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// value is an int rather than a flag, so the stored entry must be a whole number.
    /// </summary>
    public class DirectWriteState
    {
        public bool disabled { get; set; }
        public int value { get; set; }
    }

    public class DisableDpi
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class DisableIEAutoDetectSettings
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class DisplayVideoIndependentPlayButton
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableAccessibility
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableAutoQuickSavePic
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableHiddenScrollbar
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableQuickSavePic
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class FlashBoxEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class GPUAccelerationEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// value is an int rather than a flag, like DirectWriteState.
    /// </summary>
    public class GPUState
    {
        public bool disabled { get; set; }
        public int value { get; set; }
    }

    public class JoinUserExperienceImprovePlan
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class OnlyOneWindow
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class OpenOfficeDocsExternally
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class PreloadEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class PushServiceDisabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class SyncPasswordEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class SyncPrefsEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class TaskBarPreviewEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// Entries here are addressed by the page as "Advanced.&lt;name&gt;", as in
    /// Advanced.CacheStoreDirectory.
    /// </summary>
    public class Advanced
    {
        public AccountHelperEnabled AccountHelperEnabled { get; set; }
        public AeroEffectEnabled AeroEffectEnabled { get; set; }
        public AeroEffectSupported AeroEffectSupported { get; set; }
        public AutoCleanCache AutoCleanCache { get; set; }
        public AutoCreateSubAccountWindow AutoCreateSubAccountWindow { get; set; }
        public AutoPtlogin AutoPtlogin { get; set; }
        public CacheStoreDirectory CacheStoreDirectory { get; set; }
        public ClearDataOnExitBrowser ClearDataOnExitBrowser { get; set; }
        public DirectWriteState DirectWriteState { get; set; }
        public DisableDpi DisableDpi { get; set; }
        public DisableIEAutoDetectSettings DisableIEAutoDetectSettings { get; set; }
        public DisplayVideoIndependentPlayButton DisplayVideoIndependentPlayButton { get; set; }
        public EnableAccessibility EnableAccessibility { get; set; }
        public EnableAutoQuickSavePic EnableAutoQuickSavePic { get; set; }
        public EnableHiddenScrollbar EnableHiddenScrollbar { get; set; }
        public EnableQuickSavePic EnableQuickSavePic { get; set; }
        public FlashBoxEnabled FlashBoxEnabled { get; set; }
        public GPUAccelerationEnabled GPUAccelerationEnabled { get; set; }
        public GPUState GPUState { get; set; }
        public JoinUserExperienceImprovePlan JoinUserExperienceImprovePlan { get; set; }
        public OnlyOneWindow OnlyOneWindow { get; set; }
        public OpenOfficeDocsExternally OpenOfficeDocsExternally { get; set; }
        public PreloadEnabled PreloadEnabled { get; set; }
        public PushServiceDisabled PushServiceDisabled { get; set; }
        public SyncPasswordEnabled SyncPasswordEnabled { get; set; }
        public SyncPrefsEnabled SyncPrefsEnabled { get; set; }
        public TaskBarPreviewEnabled TaskBarPreviewEnabled { get; set; }
    }

    public class Show
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class ShowTip
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class Aio
    {
        public Show Show { get; set; }
        public ShowTip ShowTip { get; set; }
    }

    public class AlwaysUseLastDownloadLocation
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AssociatedOffice
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AssociatedPDF
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AutoShowDownloadDialog
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// value is an int, not a flag.
    /// </summary>
    public class BossKeyAction
    {
        public bool disabled { get; set; }
        public int value { get; set; }
    }

    public class CheckIfDefaultBrowser
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class ContinueUnfinishedTaskOnStartup
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class CustomURL
    {
        public bool disabled { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// value is an int, not a flag.
    /// </summary>
    public class DefaultDownloadTool
    {
        public bool disabled { get; set; }
        public int value { get; set; }
    }

    public class DisableAllShortcuts
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// This is the only entry in this section that send rewrites. A chosen folder goes into value,
    /// then the whole entry, disabled included, is serialized for Preferences.prefsChangedCallback.
    /// The Common section and this entry must both be present in the file for that assignment.
    /// </summary>
    public class DownloadDefaultDirectory
    {
        public bool disabled { get; set; }
        public string value { get; set; }
    }

    public class EnableBossKey
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableDownloadDoneInforbar
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableDownloadSound
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableGlobalZoom
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableHotword
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableInputTip
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class EnableSearchDirectArrival
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// value is an int, not a flag.
    /// </summary>
    public class OpenOnStartup
    {
        public bool disabled { get; set; }
        public int value { get; set; }
    }

    public class QuickSavePicDialogDirectory
    {
        public bool disabled { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// This is the only entry whose value is a list of strings rather than a single value.
    /// </summary>
    public class ReadingModelWhitelist
    {
        public bool disabled { get; set; }
        public System.Collections.Generic.List<string> value { get; set; }
    }

    public class SlienceDownloadEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// value is an int, not a flag.
    /// </summary>
    public class UseOnHomepage
    {
        public bool disabled { get; set; }
        public int value { get; set; }
    }

    /// <summary>
    /// Entries here are addressed by the page as "Common.&lt;name&gt;", matching the property path
    /// that selectDownloadLocation writes.
    /// </summary>
    public class Common
    {
        public AlwaysUseLastDownloadLocation AlwaysUseLastDownloadLocation { get; set; }
        public AssociatedOffice AssociatedOffice { get; set; }
        public AssociatedPDF AssociatedPDF { get; set; }
        public AutoShowDownloadDialog AutoShowDownloadDialog { get; set; }
        public BossKeyAction BossKeyAction { get; set; }
        public CheckIfDefaultBrowser CheckIfDefaultBrowser { get; set; }
        public ContinueUnfinishedTaskOnStartup ContinueUnfinishedTaskOnStartup { get; set; }
        public CustomURL CustomURL { get; set; }
        public DefaultDownloadTool DefaultDownloadTool { get; set; }
        public DisableAllShortcuts DisableAllShortcuts { get; set; }
        public DownloadDefaultDirectory DownloadDefaultDirectory { get; set; }
        public EnableBossKey EnableBossKey { get; set; }
        public EnableDownloadDoneInforbar EnableDownloadDoneInforbar { get; set; }
        public EnableDownloadSound EnableDownloadSound { get; set; }
        public EnableGlobalZoom EnableGlobalZoom { get; set; }
        public EnableHotword EnableHotword { get; set; }
        public EnableInputTip EnableInputTip { get; set; }
        public EnableSearchDirectArrival EnableSearchDirectArrival { get; set; }
        public OpenOnStartup OpenOnStartup { get; set; }
        public QuickSavePicDialogDirectory QuickSavePicDialogDirectory { get; set; }
        public ReadingModelWhitelist ReadingModelWhitelist { get; set; }
        public SlienceDownloadEnabled SlienceDownloadEnabled { get; set; }
        public UseOnHomepage UseOnHomepage { get; set; }
    }

    public class BookmarkBarStateSign
    {
        public bool disabled { get; set; }
        /// <summary>
        /// value is an int, not a flag.
        /// </summary>
        public int value { get; set; }
    }

    public class EnableMaxTablayout
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class MaxTablayout
    {
        public bool disabled { get; set; }
        /// <summary>
        /// value is an int, while EnableMaxTablayout above it is a flag.
        /// </summary>
        public int value { get; set; }
    }

    public class QBShowRebarLoginButton
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class SearchBarShowSign
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class ShareButtonShowSign
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class ShowGamebarView
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class ShowReadingModelButton
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class ShowStorePicButton
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class SkinButtonShowSign
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class TabUp
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }
}
