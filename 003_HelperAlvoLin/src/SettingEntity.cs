/*
 * Maps a preferences file into a tree of plain classes that have no behavior of their own.
 * SettingEntity is the root and holds one object per group. A group such as Advanced holds one
 * object per entry, and each entry holds a disabled flag and a value. Property names serve as the
 * path segments, so renaming a property changes the path the page has to use for that entry.
 */
namespace Helper.AlvoLin
{
    /// <summary>
    /// Object form of Preferences.prefsFetchedCallback.json. The page addresses entries by the same
    /// paths, as in "Common.DownloadDefaultDirectory". send loads this entity, changes one value
    /// and writes the whole entity back, so afterwards the file holds what these properties hold.
    /// </summary>
    public class SettingEntity
    {
        /// <summary>
        /// Every group property is null until it is set or filled by loading. A path such as
        /// Advanced.CacheStoreDirectory.value therefore needs both Advanced and its
        /// CacheStoreDirectory to be present before value can be read or written.
        /// </summary>
        public Advanced Advanced { get; set; }
        public Aio Aio { get; set; }
        public Common Common { get; set; }
        public Layout Layout { get; set; }
        public Liveup Liveup { get; set; }
        public Security Security { get; set; }
        public Snap Snap { get; set; }
        public Tabs Tabs { get; set; }
        /// <summary>
        /// From here on the names start in lowercase, while the group names above start in
        /// uppercase. The spelling has to stay as it is because each name is also a path segment,
        /// so an entry in this group is addressed as "autofill.&lt;name&gt;", not
        /// "Autofill.&lt;name&gt;".
        /// </summary>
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
        /// <summary>
        /// disabled and value are separate members, so setting one leaves the other as it was. A
        /// new instance starts with both set to false.
        /// </summary>
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    public class AeroEffectEnabled
    {
        public bool disabled { get; set; }
        public bool value { get; set; }
    }

    /// <summary>
    /// AeroEffectSupported and AeroEffectEnabled are two separate entries, and nothing in these
    /// classes makes one depend on the other.
    /// </summary>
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
        /// <summary>
        /// A new instance holds null here, unlike the bool and int entries, which start at false
        /// and 0.
        /// </summary>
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
        /// <summary>
        /// A new instance holds 0 here until a value is loaded or set.
        /// </summary>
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

    /// <summary>
    /// Despite the name, disabled and value are still two separate members here. Writing value
    /// leaves the pair's disabled flag unchanged, and the reverse also holds.
    /// </summary>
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
        /// <summary>
        /// CacheStoreDirectory is the only string entry in Advanced. DirectWriteState and GPUState
        /// hold ints, and the other 24 entries hold bools.
        /// </summary>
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
        /// <summary>
        /// GPUState sits beside GPUAccelerationEnabled, but the two are separate entries, and
        /// changing one does not alter the other.
        /// </summary>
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

    /// <summary>
    /// Show and ShowTip follow the same disabled and value shape, with a bool value.
    /// </summary>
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

}
