/*
 * Defines the chat-message element kinds and the static pool that hands them out. Each kind's
 * static MakeElement takes an instance from ChatElementPool.Load for its ChatElementType and
 * overwrites that instance's fields. MakeClone copies an element by calling MakeElement again with
 * the element's own values, so every copy is also a pooled instance. GetString gives the raw text
 * or data-sheet key, GetLocalizeString turns it into display text, and GetDefaultColor picks the
 * color. Elements go back through ChatElementPool.Unload, which routes them by the elementType
 * each constructor passes to the base class.
 */
using UnityEngine;

public sealed partial class ChatElement_User : ChatElement {
    /// <summary>
    /// Pooled instances are reused, and MakeElement writes all six of these fields on every call,
    /// so no value carries over from an element's earlier use.
    /// </summary>
    public ulong accountID;
    public string nickName;
    public int level;
    public string guildName;

    public int profileActorID;
    public int pvpGrade;

    /// <summary>
    /// The type passed to the base constructor is what ChatElementPool.Unload switches on, so it
    /// must name this class's own pool.
    /// </summary>
    public ChatElement_User() : base(ChatElementType.User) { }

    /// <summary>
    /// The nickname is returned as is and never goes through LocalizeMgr, because a player name is
    /// not a localization key.
    /// </summary>
    public override string GetString() {
        return nickName;
    }

    public override string GetLocalizeString() {
        return nickName;
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_USER;
    }

    /// <summary>
    /// The clone is a new pooled element with the same account, names, level, actor and grade, but
    /// opponent and guild-event are passed as false, so those two flags are not copied.
    /// </summary>
    protected override ChatElement MakeClone() {
        return MakeElement(accountID, nickName, guildName, level, profileActorID, pvpGrade, true, false, false);
    }

    /// <summary>
    /// Takes an element from the User pool and overwrites the user and both flags. _is_link is
    /// not kept: every user element is a link.
    /// </summary>
    public static ChatElement_User MakeElement(ulong _account_id, string _nick_name, string _guild_name, int _level, int _profile_actor_id, int _pvp_grade,
                                               bool _is_link, bool _is_opponent, bool _is_guild_event) {
        // When the pool gives back null, the field writes are skipped and null is returned, so
        // callers must check the result.
        ChatElement_User _e = ChatElementPool.Load(ChatElementType.User) as ChatElement_User;
        if (_e != null) {
            _e.accountID = _account_id;
            _e.nickName = _nick_name;
            _e.guildName = _guild_name;
            _e.level = _level;
            _e.profileActorID = _profile_actor_id;
            _e.pvpGrade = _pvp_grade;
            _e.SetUserOpponent(_is_opponent);
            _e.SetUserGuildEventMsg(_is_guild_event);
        }

        return _e;
    }
}

/// <summary>
/// Guild link element. It carries only an id and a name, and both text methods return the name
/// without localization.
/// </summary>
public sealed class ChatElement_Guild : ChatElement {

    public ulong guildID;
    public string guildName;

    public ChatElement_Guild() : base(ChatElementType.Guild) { }

    public override string GetString() {
        return guildName;
    }

    public override string GetLocalizeString() {
        return guildName;
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_GUILD;
    }

    protected override ChatElement MakeClone() {
        // Cloning copies the id and name into a fresh pooled element.
        return MakeElement(guildID, guildName);
    }

    public static ChatElement_Guild MakeElement( ulong _guild_id,  string _guild_name) {
        ChatElement_Guild _e = ChatElementPool.Load(ChatElementType.Guild) as ChatElement_Guild;
        if (_e != null) {
            _e.guildID = _guild_id;
            _e.guildName = _guild_name;
        }

        return _e;
    }
}

public sealed partial class ChatElement_Actor : ChatElement {

    /// <summary>
    /// Backing field. It is written only through the actorID setter, so actorScript always matches
    /// it.
    /// </summary>
    int _actorID;
    public int actorID {
        get {
            return _actorID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _actorID = value;
            actorScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(value);
        }
    }

    /// <summary>
    /// This is null when the data sheet has no row for the id, and GetString then falls back to a
    /// generated key.
    /// </summary>
    public GDS_ClientDefine.GDS_Actor actorScript { get; private set; }

    public ChatElement_Actor() : base(ChatElementType.Actor) { }

    public override string GetString() {
        if (actorScript != null) {
            return actorScript.InName;
        } else {
            // For example, id 1203 with no sheet row gives "actor_1203", which GetLocalizeString
            // still passes to LocalizeMgr as a key.
            return "actor_" + _actorID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_ACTOR;
    }

    /// <summary>
    /// The clone goes through the actorID setter, so it looks up its own data-sheet row again
    /// instead of copying actorScript.
    /// </summary>
    protected override ChatElement MakeClone() {
        return MakeElement(_actorID);
    }

    public static ChatElement_Actor MakeElement( int _actor_id) {
        ChatElement_Actor _e = ChatElementPool.Load(ChatElementType.Actor) as ChatElement_Actor;
        if (_e != null) {
            // Assigning through the property also replaces the actorScript the pooled instance
            // held before.
            _e.actorID = _actor_id;
        }

        return _e;
    }
}

public sealed partial class ChatElement_Rune : ChatElement {

    int _runeID;
    public int runeID {
        get {
            return _runeID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _runeID = value;
            runeScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(value);
        }
    }

    /// <summary>
    /// The RuneDefAbilities setter reads this value when it builds _RuneAbilityInfo, so it must be
    /// set first.
    /// </summary>
    public int RuneEnchantLevel { get; set;}

    private System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities;
    public System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> RuneDefAbilities { 
        get { return _abilities; }
        set
        {
            // The info is rebuilt only when a different list reference is assigned. Assigning the
            // same list again, or changing runeID or RuneEnchantLevel later, leaves
            // _RuneAbilityInfo as it was built.
            if(_abilities != value) { 
                _abilities = value; 
                // The info uses runeID and RuneEnchantLevel as they are at this moment, together
                // with the new list, which may be null.
                _RuneAbilityInfo = new RuneAbilityInfo(runeID, RuneEnchantLevel, value);
            }
        }
    }
    
    public GDS_ClientDefine.GDS_Rune runeScript { get; private set; }
    /// <summary>
    /// This is never assigned directly in the code shown; only the RuneDefAbilities setter writes
    /// it.
    /// </summary>
    public RuneAbilityInfo _RuneAbilityInfo;
    
    
    public ChatElement_Rune() : base(ChatElementType.Rune) { }

    public override string GetString() {
        if (runeScript != null) {
            return runeScript.InName;
        } else {
            // With no sheet row, id 42 gives the key "rune_42".
            return "rune_" + _runeID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_RUNE;
    }

    protected override ChatElement MakeClone() {
        // The clone receives the same list instance, so the original and the copy share one
        // ability list.
        return MakeElement(_runeID, RuneEnchantLevel, _abilities);
    }

    public static ChatElement_Rune MakeElement(int _rune_id, int enchantlevel, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities) {
        ChatElement_Rune _e = ChatElementPool.Load(ChatElementType.Rune) as ChatElement_Rune;
        if (_e != null) {
            // Order matters here. For example, a pooled element that last held rune 10 at level 3
            // gets id 20 and level 5 before the list is assigned, so the setter builds the info
            // from 20 and 5, not from 10 and 3.
            _e.runeID = _rune_id;
            _e.RuneEnchantLevel = enchantlevel;
            _e.RuneDefAbilities = _abilities;
        }

        return _e;
    }
}

public sealed partial class ChatElement_Accessory : ChatElement {
    
    int _accessoryID;
    public int accessoryID {
        get {
            return _accessoryID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _accessoryID = value;
            accessoryScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(value);
        }
    }
    
    /// <summary>
    /// As with runes, set this before AccessoryDefAbilities, because that setter reads it when it
    /// builds _AccessoryAbilityInfo.
    /// </summary>
    public int AccessoryEnchanyLevel { get; set;}

    private System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities;
    public System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> AccessoryDefAbilities {
        get { return _abilities; }
        set
        {
            // The info is rebuilt only when the list reference changes; a later change to the id
            // or enchant level alone does not refresh it.
            if(_abilities != value) { 
                _abilities = value;
                _AccessoryAbilityInfo = new AccessoryAbilityInfo(accessoryID, AccessoryEnchanyLevel, value);
            }
        }
    }
    
    public GDS_ClientDefine.GDS_Accessory accessoryScript { get; private set; }
    public AccessoryAbilityInfo _AccessoryAbilityInfo;
    
    public ChatElement_Accessory() : base(ChatElementType.Accessory) { }
    
    public override string GetString() {
        if (accessoryScript != null) {
            return accessoryScript.InName;
        } else {
            // With no sheet row, id 5 gives "Accessory_5", with a capital A, unlike the other
            // fallback keys.
            return "Accessory_" + _accessoryID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }
    
    public override Color GetDefaultColor() {
        // Accessories share the rune color.
        return DEF_COLOR_RUNE;
    }
    
    protected override ChatElement MakeClone() {
        // The clone shares this element's ability list instance.
        return MakeElement(_accessoryID, AccessoryEnchanyLevel, _abilities);
    }
    
    public static ChatElement_Accessory MakeElement(int _accessory_id, int _enchant_level, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities) {
        ChatElement_Accessory _e = ChatElementPool.Load(ChatElementType.Accessory) as ChatElement_Accessory;
        if (_e != null) {
            // The id and enchant level are written before the list, so the setter builds the info
            // from this element's new values.
            _e.accessoryID = _accessory_id;
            _e.AccessoryEnchanyLevel = _enchant_level;
            _e.AccessoryDefAbilities = _abilities;
        }
        
        return _e;
    }
}

public sealed class ChatElement_GuildRaid : ChatElement {
    /// <summary>
    /// One info object carries both the boss name and the damage text. An empty name marks a
    /// damage-only line.
    /// </summary>
    public GuildRaidInfo GuildRaidInfo;

    public ChatElement_GuildRaid() : base(ChatElementType.GuildRaid) { }

    public override string GetString() {
        // A damage-only element returns its empty name here; only GetLocalizeString falls back to
        // the damage text.
        return GuildRaidInfo.EnemyName;
    }

    /// <summary>
    /// A damage-only line shows its damage; a named line shows the boss name.
    /// </summary>
    public override string GetLocalizeString() {
        if (string.IsNullOrEmpty(GuildRaidInfo.EnemyName))
            return GuildRaidInfo.EnemyDamage;

        // A named line localizes the boss name as a key.
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public string GetRaidDamage()
    {
        return GuildRaidInfo.EnemyDamage;
    }

    public override Color GetDefaultColor() {
        // This uses the same empty-name test as GetLocalizeString, so a damage-only line gets the
        // damage color and a named line gets the guild-event color.
        if (string.IsNullOrEmpty(GuildRaidInfo.EnemyName))
        return DEF_COLOR_GUILD_RAID_DAMAGE;
        
        return DEF_COLOR_GUILDEVENT;
    }

    protected override ChatElement MakeClone() {
        // Cloning always uses the two-argument overload. A damage-only element passes its empty
        // name, so the copy is still damage-only.
        return MakeElement(GuildRaidInfo.EnemyName, GuildRaidInfo.EnemyDamage);
    }

    public static ChatElement_GuildRaid MakeElement(string boosName, string damage)
    {
        ChatElement_GuildRaid _e = ChatElementPool.Load(ChatElementType.GuildRaid) as ChatElement_GuildRaid;
        if (_e != null)
        {
            // These writes go into the pooled element's existing GuildRaidInfo; no new info object
            // is created.
            _e.GuildRaidInfo.EnemyDamage = damage;
            _e.GuildRaidInfo.EnemyName = boosName;
        }

        return _e;
    }

    /// <summary>
    /// The damage-only overload. It sets an empty name, which is the case GetLocalizeString and
    /// GetDefaultColor test for.
    /// </summary>
    public static ChatElement_GuildRaid MakeElement(string damage)
    {
        ChatElement_GuildRaid _e = ChatElementPool.Load(ChatElementType.GuildRaid) as ChatElement_GuildRaid;
        if (_e != null)
        {
            _e.GuildRaidInfo.EnemyDamage = damage;
            _e.GuildRaidInfo.EnemyName = string.Empty;
        }

        return _e;
    }
}

public sealed partial class ChatElement_Item : ChatElement {

    int _itemID;
    public int itemID {
        get {
            return _itemID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _itemID = value;
            // Item elements look up the item data sheet.
            itemScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(value);
        }
    }

    public GDS_ClientDefine.GDS_Item itemScript { get; private set; }

    public ChatElement_Item() : base(ChatElementType.Item) { }

    public override string GetString() {
        if (itemScript != null) {
            return itemScript.InName;
        } else {
            // With no sheet row, id 3001 gives the key "item_3001".
            return "item_" + _itemID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_ITEM;
    }

    protected override ChatElement MakeClone() {
        return MakeElement( _itemID);
    }

    public static ChatElement_Item MakeElement( int _item_id) {
        ChatElement_Item _e = ChatElementPool.Load(ChatElementType.Item) as ChatElement_Item;
        if (_e != null) {
            _e.itemID = _item_id;
        }
        
        return _e;
    }
}

public sealed partial class ChatElement_ShopItem : ChatElement {

    int _shopItemID;
    public int shopItemID {
        get {
            return _shopItemID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _shopItemID = value;
            // Shop elements look their id up in the shop sheet, not the item sheet, so the same
            // number can name a different row than in ChatElement_Item.
            shopItemScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(value);
        }
    }

    public GDS_ClientDefine.GDS_Shop shopItemScript { get; private set; }

    public ChatElement_ShopItem() : base(ChatElementType.ShopItem) { }

    public override string GetString() {
        if (shopItemScript != null) {
            return shopItemScript.InName;
        } else {
            return "shopItem_" + _shopItemID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_SHOPITEM;
    }

    protected override ChatElement MakeClone() {
        return MakeElement(_shopItemID);
    }

    public static ChatElement_ShopItem MakeElement( int _shop_item_id) {
        ChatElement_ShopItem _e = ChatElementPool.Load(ChatElementType.ShopItem) as ChatElement_ShopItem;
        if (_e != null) {
            _e.shopItemID = _shop_item_id;
        }

        return _e;
    }
}

public sealed partial class ChatElement_UseItem : ChatElement {

    /// <summary>
    /// This reads the same item sheet and uses the same "item_" fallback as ChatElement_Item. It
    /// differs only in its pool type and its shop-item color.
    /// </summary>
    int _itemID;
    public int itemID {
        get {
            return _itemID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _itemID = value;
            itemScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(value);
        }
    }

    public GDS_ClientDefine.GDS_Item itemScript { get; private set; }

    public ChatElement_UseItem() : base(ChatElementType.UseItem) { }

    public override string GetString() {
        if (itemScript != null) {
            return itemScript.InName;
        } else {
            return "item_" + _itemID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_SHOPITEM;
    }

    protected override ChatElement MakeClone() {
        return MakeElement(_itemID);
    }

    public static ChatElement_UseItem MakeElement(int itemID ) {
        ChatElement_UseItem _e = ChatElementPool.Load(ChatElementType.UseItem) as ChatElement_UseItem;
        if (_e != null) {
            _e.itemID = itemID;
        }
        
        return _e;
    }
}

/// <summary>
/// A fixed-text element with no fields. Its text is always the same localization key.
/// </summary>
public sealed class ChatElement_HeroFragment : ChatElement {

    public ChatElement_HeroFragment() : base(ChatElementType.HeroFragment) { }

    public override Color GetDefaultColor() {
        return DEF_COLOR_SHOPITEM;
    }

    public override string GetString() {
        return "ui_temple_select_summonhero";
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    protected override ChatElement MakeClone() {
        // With no state to copy, cloning just takes another instance from the pool.
        return MakeElement();
    }

    public static ChatElement_HeroFragment MakeElement() {
        return ChatElementPool.Load(ChatElementType.HeroFragment) as ChatElement_HeroFragment;
    }
}

/// <summary>
/// Like ChatElement_HeroFragment, this element has no fields and a fixed key.
/// </summary>
public sealed class ChatElement_HeroCombine : ChatElement {

    public ChatElement_HeroCombine() : base(ChatElementType.HeroCombine) { }

    public override Color GetDefaultColor() {
        return DEF_COLOR_SHOPITEM;
    }

    public override string GetString() {
        return "ui_temple_herocombine";
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    protected override ChatElement MakeClone() {
        return MakeElement();
    }
    
    public static ChatElement_HeroCombine MakeElement() {
        return ChatElementPool.Load(ChatElementType.HeroCombine) as ChatElement_HeroCombine;
    }
}

public sealed partial class ChatElement_Map : ChatElement {

    int _mapID;
    public int mapID {
        get {
            return _mapID;
        }
        // 스크립트는 아이디를 따른다
        set {
            _mapID = value;
            mapScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(value);
        }
    }

    public GDS_ClientDefine.GDS_Map mapScript { get; private set; }

    public ChatElement_Map() : base(ChatElementType.Map) { }

    public override string GetString() {
        if (mapScript != null) {
            return mapScript.InName;
        } else {
            // With no sheet row, id 7 gives "map_7".
            return "map_" + _mapID.ToString();
        }
    }

    public override string GetLocalizeString() {
        return LocalizeMgr.GetLocalizeString(GetString());
    }

    public override Color GetDefaultColor() {
        return DEF_COLOR_MAP;
    }

    protected override ChatElement MakeClone() {
        return MakeElement(_mapID);
    }

    public static ChatElement_Map MakeElement( int _map_id) {
        ChatElement_Map _e = ChatElementPool.Load(ChatElementType.Map) as ChatElement_Map;
        if (_e != null) {
            _e.mapID = _map_id;
        }

        return _e;
    }
}

public sealed class ChatElement_Image : ChatElement {

    /// <summary>
    /// The bundle type tells where imagePath is found. Both are needed to rebuild the element in
    /// MakeClone.
    /// </summary>
    public AssetBundleType imageBundleType;
    public string imagePath;

    public ChatElement_Image() : base(ChatElementType.Image) { }

    public override string GetString() {
        return imagePath;
    }

    public override string GetLocalizeString() {
        // An image has no text to localize, so this returns null rather than the path.
        return null;
    }

    public override Color GetDefaultColor() {
        return Color.white;
    }

    protected override ChatElement MakeClone() {
        return MakeElement(imageBundleType, imagePath);
    }

    public static ChatElement_Image MakeElement( AssetBundleType _image_bundle_type,  string _path) {
        ChatElement_Image _e = ChatElementPool.Load(ChatElementType.Image) as ChatElement_Image;
        if (_e != null) {
            _e.imageBundleType = _image_bundle_type;
            _e.imagePath = _path;
        }

        return _e;
    }
}

public sealed class ChatElement_Blank : ChatElement {

    /// <summary>
    /// Unity's Range attribute only limits editing in the inspector. MakeElement assigns its
    /// argument without clamping.
    /// </summary>
    [Range(1, 100)]
    public int blankLine = 1;

    public ChatElement_Blank() : base(ChatElementType.Blank) { }

    public override string GetString() {
        // A blank element contributes no text; its blankLine count is its only data.
        return null;
    }

    public override string GetLocalizeString() {
        return null;
    }

    public override Color GetDefaultColor() {
        return Color.white;
    }

    protected override ChatElement MakeClone() {
        return MakeElement(blankLine);
    }

    public static ChatElement_Blank MakeElement(int _blank_line = 1) {
        ChatElement_Blank _e = ChatElementPool.Load(ChatElementType.Blank) as ChatElement_Blank;
        if (_e != null) {
            _e.blankLine = _blank_line;
        }

        return _e;
    }
}

/// <summary>
/// One static pool per element class, shared by all callers in the process.
/// </summary>
public class ChatElementPool {

    /// <summary>
    /// There are seventeen pools, and each is matched by one case in Load and one in Unload.
    /// </summary>
    public static SelfPoolObject<ChatElement_ChatType> poolChatType = new SelfPoolObject<ChatElement_ChatType>();
    public static SelfPoolObject<ChatElement_String> poolString = new SelfPoolObject<ChatElement_String>();
    public static SelfPoolObject<ChatElement_LocalizeString> poolLocalizeString = new SelfPoolObject<ChatElement_LocalizeString>();
    public static SelfPoolObject<ChatElement_User> poolUser = new SelfPoolObject<ChatElement_User>();
    public static SelfPoolObject<ChatElement_Guild> poolGuild = new SelfPoolObject<ChatElement_Guild>();
    public static SelfPoolObject<ChatElement_GuildRaid> poolGuildRaid = new SelfPoolObject<ChatElement_GuildRaid>();
    public static SelfPoolObject<ChatElement_Actor> poolActor = new SelfPoolObject<ChatElement_Actor>();
    public static SelfPoolObject<ChatElement_Rune> poolRune = new SelfPoolObject<ChatElement_Rune>();
    public static SelfPoolObject<ChatElement_Item> poolItem = new SelfPoolObject<ChatElement_Item>();
    public static SelfPoolObject<ChatElement_ShopItem> poolShopItem = new SelfPoolObject<ChatElement_ShopItem>();
    public static SelfPoolObject<ChatElement_UseItem> poolUseItem = new SelfPoolObject<ChatElement_UseItem>();
    public static SelfPoolObject<ChatElement_HeroFragment> poolHeroFragment = new SelfPoolObject<ChatElement_HeroFragment>();
    public static SelfPoolObject<ChatElement_HeroCombine> poolHeroCombine = new SelfPoolObject<ChatElement_HeroCombine>();
    public static SelfPoolObject<ChatElement_Map> poolMap = new SelfPoolObject<ChatElement_Map>();
    public static SelfPoolObject<ChatElement_Image> poolImage = new SelfPoolObject<ChatElement_Image>();
    public static SelfPoolObject<ChatElement_Blank> poolBlank = new SelfPoolObject<ChatElement_Blank>();
    public static SelfPoolObject<ChatElement_Accessory> poolAccessory = new SelfPoolObject<ChatElement_Accessory>();

    /// <summary>
    /// Maps a type to its own pool. The cast in each MakeElement relies on this mapping returning
    /// that type's class.
    /// </summary>
    public static ChatElement Load(ChatElementType _type) {
        switch (_type) {
            case ChatElementType.ChatType: return poolChatType.Load();
            case ChatElementType.String: return poolString.Load();
            case ChatElementType.LocalizeString: return poolLocalizeString.Load();
            case ChatElementType.User: return poolUser.Load();
            case ChatElementType.Guild: return poolGuild.Load();
            case ChatElementType.Actor: return poolActor.Load();
            case ChatElementType.Rune: return poolRune.Load();
            case ChatElementType.Item: return poolItem.Load();
            case ChatElementType.ShopItem: return poolShopItem.Load();
            case ChatElementType.UseItem: return poolUseItem.Load();
            case ChatElementType.HeroFragment: return poolHeroFragment.Load();
            case ChatElementType.HeroCombine: return poolHeroCombine.Load();
            case ChatElementType.Map: return poolMap.Load();
            case ChatElementType.Image: return poolImage.Load();
            case ChatElementType.Blank: return poolBlank.Load();
            case ChatElementType.GuildRaid: return poolGuildRaid.Load();
            case ChatElementType.Accessory: return poolAccessory.Load();
        }

        // A type with no case gets null. This is why every MakeElement checks its instance before
        // writing fields.
        return null;
    }

    /// <summary>
    /// Routing is by the elementType field, not by the runtime class. A null element is ignored,
    /// and a type with no case falls through without being pooled.
    /// </summary>
    public static void Unload(ChatElement _data) {
        if (_data == null)
            return;

        switch (_data.elementType) {
            case ChatElementType.ChatType: poolChatType.Unload(_data as ChatElement_ChatType); break;
            case ChatElementType.String: poolString.Unload(_data as ChatElement_String); break;
            case ChatElementType.LocalizeString: poolLocalizeString.Unload(_data as ChatElement_LocalizeString); break;
            case ChatElementType.User: poolUser.Unload(_data as ChatElement_User); break;
            case ChatElementType.Guild: poolGuild.Unload(_data as ChatElement_Guild); break;
            case ChatElementType.Actor: poolActor.Unload(_data as ChatElement_Actor); break;
            case ChatElementType.Rune: poolRune.Unload(_data as ChatElement_Rune); break;
            case ChatElementType.Item: poolItem.Unload(_data as ChatElement_Item); break;
            case ChatElementType.ShopItem: poolShopItem.Unload(_data as ChatElement_ShopItem); break;
            case ChatElementType.UseItem: poolUseItem.Unload(_data as ChatElement_UseItem); break;
            case ChatElementType.HeroFragment: poolHeroFragment.Unload(_data as ChatElement_HeroFragment); break;
            case ChatElementType.HeroCombine: poolHeroCombine.Unload(_data as ChatElement_HeroCombine); break;
            case ChatElementType.Map: poolMap.Unload(_data as ChatElement_Map); break;
            case ChatElementType.Image: poolImage.Unload(_data as ChatElement_Image); break;
            case ChatElementType.Blank: poolBlank.Unload(_data as ChatElement_Blank); break;
            case ChatElementType.GuildRaid: poolGuildRaid.Unload(_data as ChatElement_GuildRaid); break;
            case ChatElementType.Accessory: poolAccessory.Unload(_data as ChatElement_Accessory); break;
        }
    }
}
