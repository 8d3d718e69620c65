/*
 * Loss window of a battle. On open it shows the price of continuing, taken from the current
 * BattleHandle. The continue button closes the window only if the handle accepts the continue, and
 * the lobby button hands over to BattleMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public partial class CombatLoseWindow : MainWindow
{
    public LocalizeString AccountGem;
    public Text GemText;

	protected override WindowType GetWindowType()
	{
        return WindowType.lose;
	}

    protected override void InitWindow()
	{
	}
	
	protected override IEnumerator OnProcess_Open()
	{
        Init();

		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

    protected override void OnEscapeProcess()
    {
    }

    /// <summary>
    /// 이어하기 가격을 보여준다
    /// </summary>
    void Init()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null != handle && null != GemText)
        {
            GDE_PriceType priceType;
            int price;
            // Both the price type and the amount are read, but only the amount is written to the
            // text.
            handle.GetContinuePrice(out priceType, out price);
            GemText.text = price.ToString();
        }
    }

    /// <summary>
    /// 이어하기 : 쓰러진 팀으로 전투를 이어간다 (가격이 모자라면 창이 남는다)
    /// </summary>
    public void OnClickContinue()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        // With no current handle, a click does nothing and the window stays open.
        if (null != handle && handle.TryContinueBattle())
            CloseWindow();
    }

    public void OnClickLobby()
    {
        BattleMgr.instance.GotoLobby();
    }
}
