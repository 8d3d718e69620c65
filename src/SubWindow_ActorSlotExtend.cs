/*
 * Popup that buys more hero slots. Opening clears the busy flag, shows the current slot count, the
 * +5 gain and the cost from the shop constants, and subscribes to the account's max slot change.
 * Buy sets _isBuy and sends the expansion request. While _isBuy is set, cancel and escape do
 * nothing, and the window closes when the account reports a new max slot count. The static
 * extendType chooses hero or item slots for the next opening and is reset to ActorSlot on close.
 * The item path clears _isBuy at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class SubWindow_ActorSlotExtend : SubWindow
{
    public enum ExtendType
    {
        ActorSlot,
        ItemSlot,

    }
    /// <summary>
    /// Static so the opener can set it before the window opens.
    /// </summary>
    public static ExtendType extendType = ExtendType.ActorSlot;
	public Text curCountText;
	public Text extendCountText;
	public Text descText;
	public Text TitleText;
	public Text Text_Price;

	/// <summary>
	/// True from a buy click until a max slot count change arrives. It blocks repeated buys, cancel
	/// and escape.
	/// </summary>
	bool _isBuy;

	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.actorSlotExtend;
	}
	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{

	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		AccountMgr.eventChangedMaxActorSlotCount += OnChangedMaxActorSlot;

		InitText();

		yield return null;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
        // Resetting here makes an ItemSlot choice last for one opening only.
        extendType = ExtendType.ActorSlot;

		AccountMgr.eventChangedMaxActorSlotCount -= OnChangedMaxActorSlot;

		yield return null;
	}
	//-------------------------------------------------------------------------------
	public void OnClickBuy()
	{
		// A second click while a request is pending sends nothing.
		if (!_isBuy)
		{
			_isBuy = true;
			if (SubWindow_ActorSlotExtend.extendType == SubWindow_ActorSlotExtend.ExtendType.ActorSlot)
            {
                MsgNotify_ExpandActorInventory(true);
            }
            else
            {
                MsgNotify_ExpandItemInventory(true);
            }

			
		}
	}
	//-------------------------------------------------------------------------------
	public void OnClickCancel()
	{
		if (_isBuy)
		{
			return;
		}

		CloseWindow();
	}
	//-------------------------------------------------------------------------------
	protected override void OnEscapeProcess()
	{
		if (_isBuy)
		{
			return;
		}

		base.OnEscapeProcess();
	}

	//-------------------------------------------------------------------------------
	void SetPriceText(int _nPrice)
	{
		// "#,0" groups thousands. Under a culture that uses a comma separator, 12000 shows as
		// "12,000", and 0 shows as "0".
		Text_Price.text = string.Format("{0:#,0}", _nPrice);
    }

	//-------------------------------------------------------------------------------
	void OnChangedMaxActorSlot(int maxActorSlot)
	{

		// The window closes only when it is waiting on its own purchase. A change that arrives
		// while idle leaves it open.
		if (_isBuy)
		{
			_isBuy = false;
			CloseWindow();
		}
	}

	/// <summary>
	/// Slots one purchase adds.
	/// </summary>
	const int EXTEND_SLOT_COUNT = 5;

	//-------------------------------------------------------------------------------
	void InitText()
	{
		// Cleared on each open so a flag left over from an earlier opening cannot block this one.
		_isBuy = false;

		if (null != curCountText)
			curCountText.text = AccountMgr.Instance.maxActorSlotCount.ToString();

		if (null != extendCountText)
			extendCountText.text = string.Format("+{0}", EXTEND_SLOT_COUNT);

		if (null != Text_Price)
			SetPriceText(GameDB.ShopConst.ActorSlotExtendCost);
	}

	//-------------------------------------------------------------------------------
	void MsgNotify_ExpandActorInventory(bool _is_ok)
	{
		// Hero slots grow by EXTEND_SLOT_COUNT for ActorSlotExtendCost, the same cost that
		// InitText shows.
		if (_is_ok)
			AccountMgr.Instance.TryExpandHeroSlot(EXTEND_SLOT_COUNT, GameDB.ShopConst.ActorSlotExtendCost);
		else
			_isBuy = false;
	}

	//-------------------------------------------------------------------------------
	void MsgNotify_ExpandItemInventory(bool _is_ok)
	{
		// The account keeps no item slot count of its own; the purchase goes no further.
		_isBuy = false;
	}
}
