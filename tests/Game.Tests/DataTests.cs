using System;
using System.IO;
using System.Text;
using GDS_ClientDefine;
using GDS_ClientReader;
using Xunit;

// The data layer: the shipped sheets and tables through GameDataSheetManager, GameDB and LocalizeMgr.
public class DataTests
{
    [Fact]
    public void ShippedSheetsLoadThroughTheManager()
    {
        GameDataSheetManager.LoadAll();

        GDS_Actor knight = GameDataSheetManager.GetData<GDS_Actor>(10011);
        Assert.Equal("actor_knight", knight.InName);
        Assert.Equal(GDE_ActorClass.Defense, knight.ClassType);
        Assert.Null(GameDataSheetManager.GetData<GDS_Actor>(1));
        Assert.Equal(GDE_ActorClass.Magic, GameDataSheetManager.GetData<GDS_ActorClass>(GDE_ActorClass.Magic).ClassType);
        Assert.Equal(60, GameDB.ActorMaxLevel);
        Assert.Equal(0.05f, GameDB.AgiCrit);
        Assert.Equal(50, GameDB.ShopConst.ScenarioContinue);
        Assert.Equal(30, GameDB.Guild.GuildWarMaxMember);
    }

    static byte[] Sheet(short dataType, short version, params (string key, float val)[] rows)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write(dataType); w.Write(version); w.Write(rows.Length);
        for (int i = 0; i < rows.Length; i++) { w.Write(i + 1); w.Write(rows[i].key); w.Write(rows[i].val); }
        return ms.ToArray();
    }

    [Fact]
    public void ReaderChecksTheHeaderAndKeys()
    {
        GDS_ConstanceMgr sheet = new GDS_ConstanceMgr();
        sheet.LoadDataFromMemory(Sheet(5098, 1, ("ActorMaxLevel", 60f), ("DodgeMax", 50f)));
        Assert.Equal(50f, sheet.DataList["DodgeMax"].Val);

        Assert.Throws<NotMatchedDataTypeException>(() => new GDS_ConstanceMgr().LoadDataFromMemory(Sheet(5097, 1)));
        Assert.Throws<NotMatchedVersionException>(() => new GDS_ConstanceMgr().LoadDataFromMemory(Sheet(5098, 0)));
        Assert.Throws<ArgumentException>(() => new GDS_ConstanceMgr().LoadDataFromMemory(Sheet(5098, 1, ("DodgeMax", 1f), ("DodgeMax", 2f))));
    }

    [Fact]
    public void KeysResolveToTextOfTheLanguage()
    {
        LocalizeMgr.ChangeLanguage(LanguageType.English, false);
        Assert.Equal("You got Essence x3!", LocalizeMgr.GetLocalizeString("ui_reward_get", "3"));
        Assert.Equal("Team Lv.paramError=1", LocalizeMgr.GetLocalizeString("ui_team_level"));
        Assert.Equal("no_such_key", LocalizeMgr.GetLocalizeString("no_such_key"));
    }
}
