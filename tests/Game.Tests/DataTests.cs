using System;
using System.IO;
using System.Text;
using GDS_ClientDefine;
using GDS_ClientReader;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The data layer: the shipped sheets and tables through GameDataSheetManager, GameDB and LocalizeMgr,
// and the options through DataStorage.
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

        LocalizeString label = new GameObject("label").AddComponent<LocalizeString>();
        label.isReceiveChangeLocalizeEvent = true;
        label.gameObject.SetActive(false);
        label.gameObject.SetActive(true);
        label.SetLocaleKey("ui_reward_get", "2");
        Assert.Equal("You got Essence x2!", label.localizeTarget.text);

        LocalizeMgr.ChangeLanguage(LanguageType.Korean, true);
        Assert.Equal("정수를 2개 얻었습니다!", label.localizeTarget.text);
        UnityEngine.Object.DestroyImmediate(label.gameObject);
    }

    [Fact]
    public void GameResetTakesTheShownCodeThenClearsTheAccountAndRestarts()
    {
        DataStorage.User.SaveID("player");
        DataStorage.Option_Sound.SaveBGMVolume(0.25f);

        GameObject popup = new GameObject("gameReset");
        popup.SetActive(false);
        OptionPopup_GameReset reset = popup.AddComponent<OptionPopup_GameReset>();
        reset.captchaText = new GameObject("captcha").AddComponent<Text>();
        reset.captchaInputField = new GameObject("input").AddComponent<InputField>();
        reset.acceptResetButton = new GameObject("accept").AddComponent<Button>();
        popup.SetActive(true);
        Assert.False(reset.acceptResetButton.interactable);

        // the code is shown with spaces between its six digits and typed without them
        string code = reset.captchaText.text.Replace(" ", "");
        Assert.Equal(6, code.Length);
        reset.captchaInputField.text = code.Substring(0, 5);
        Assert.False(reset.acceptResetButton.interactable);
        reset.captchaInputField.text = code;
        Assert.True(reset.acceptResetButton.interactable);

        reset.OnClick_AcceptReset();
        Assert.Equal(string.Empty, DataStorage.User.LoadID());
        Assert.Equal(DataStorage.Option_Sound.Default_BGMVolume, DataStorage.Option_Sound.LoadBGMVolume());
        // the restart scene starts the game again from the logo
        for (int i = 0; i < 100 && null == UnityEngine.Object.FindObjectOfType<Logo>(); i++)
            EngineLoop.Frame();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Logo>());
        UnityEngine.Object.DestroyImmediate(popup);
    }
}
