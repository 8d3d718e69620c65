using System;
using System.IO;
using System.Text;
using GDS_ClientDefine;
using GDS_ClientReader;
using Xunit;

// The data layer: the sheet readers and the text tables through LocalizeMgr.
public class DataTests
{
    /// <summary>
    /// Writes a sheet in the form the readers take: data type and version as shorts, the row count
    /// as an int, then for each row an ID counted from 1, the key with BinaryWriter's length
    /// prefix, and the value as a float.
    /// </summary>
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

        // A wrong data type, version 0 and a key given twice each make the load throw.
        Assert.Throws<NotMatchedDataTypeException>(() => new GDS_ConstanceMgr().LoadDataFromMemory(Sheet(5097, 1)));
        Assert.Throws<NotMatchedVersionException>(() => new GDS_ConstanceMgr().LoadDataFromMemory(Sheet(5098, 0)));
        Assert.Throws<ArgumentException>(() => new GDS_ConstanceMgr().LoadDataFromMemory(Sheet(5098, 1, ("DodgeMax", 1f), ("DodgeMax", 2f))));
    }

    [Fact]
    public void KeysResolveToTextOfTheLanguage()
    {
        LocalizeMgr.ChangeLanguage(LanguageType.English, false);
        Assert.Equal("You got Essence x3!", LocalizeMgr.GetLocalizeString("ui_reward_get", "3"));
        // With its argument left out, the text shows paramError=1 where the argument goes.
        Assert.Equal("Team Lv.paramError=1", LocalizeMgr.GetLocalizeString("ui_team_level"));
        // An unknown key comes back as itself.
        Assert.Equal("no_such_key", LocalizeMgr.GetLocalizeString("no_such_key"));
    }
}
