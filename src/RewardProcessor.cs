/*
 * Static helpers that read amounts out of reward lists. One sums the amounts for a currency; the
 * other takes the first entry of a reward type. A null list gives 0 in both.
 */
using ProtoDefine.GameProtocol;

using System.Collections.Generic;

public class RewardProcessor
{
	public RewardProcessor()
	{
	}

	/// <summary>
	/// Adds the value of every reward whose type matches the price type, so Gem and CashGem rewards
	/// count toward each other. With Gem 10, CashGem 5 and Gold 100, asking for Gem gives 15.
	/// </summary>
	public static int Find_Currency(List<DefReward> rewards, GDE_PriceType priceType)
	{
		int totalCount = 0;
		if (rewards != null)
		{
			int size = rewards.Count;
			for (int i = 0; i < size; ++i)
			{
				if (IsSame_PriceType_And_RewardType(priceType, (GDE_RewardType)rewards[i].type))
				{
					totalCount += rewards[i].value;
				}
			}
		}

		return totalCount;
	}

	/// <summary>
	/// Returns only the first matching entry's value, not a sum: with Gold 100 and Gold 50 it
	/// returns 100.
	/// </summary>
	public static int Find_ByRewardType(List<DefReward> rewards, GDE_RewardType eType)
	{
		if (rewards != null)
		{
			int cnt = rewards.Count;
			for (int i = 0; i < cnt; i++)
			{
				GDE_RewardType type = (GDE_RewardType)rewards[i].type;
				if (type == eType)
				{
					return rewards[i].value;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Gem and CashGem match each other in both directions. Each other listed currency matches only
	/// its own reward type, and anything else returns false.
	/// </summary>
	private static bool IsSame_PriceType_And_RewardType(GDE_PriceType ePriceType, GDE_RewardType eRewardType)
	{
		if (ePriceType == GDE_PriceType.Gem)
		{
			if (
				eRewardType == GDE_RewardType.Gem ||
				eRewardType == GDE_RewardType.CashGem
				)
			{
				return true;
			}
		}
		else if (ePriceType == GDE_PriceType.CashGem)
		{
			if (
				eRewardType == GDE_RewardType.Gem ||
				eRewardType == GDE_RewardType.CashGem
				)
			{
				return true;
			}
		}

		if (ePriceType == GDE_PriceType.Gold && eRewardType == GDE_RewardType.Gold)
			return true;

		if (ePriceType == GDE_PriceType.FriendshipPoint && eRewardType == GDE_RewardType.FriendshipPoint)
			return true;

		if (ePriceType == GDE_PriceType.HonorPoint && eRewardType == GDE_RewardType.HonorPoint)
			return true;

		if (ePriceType == GDE_PriceType.GuildPoint && eRewardType == GDE_RewardType.GuildPoint)
			return true;

		if (ePriceType == GDE_PriceType.RuneDust && eRewardType == GDE_RewardType.RuneDust)
			return true;

		if (ePriceType == GDE_PriceType.Supply && eRewardType == GDE_RewardType.Supply)
			return true;

		if (ePriceType == GDE_PriceType.ValorPoint && eRewardType == GDE_RewardType.ValorPoint)
			return true;

		return false;
	}

	private static bool IsCurrencyReward(GDE_RewardType eType)
	{
		switch (eType)
		{
			case GDE_RewardType.Gold:
			case GDE_RewardType.Gem:
			case GDE_RewardType.CashGem:
			case GDE_RewardType.FriendshipPoint:
			case GDE_RewardType.HonorPoint:
			case GDE_RewardType.GuildPoint:
			case GDE_RewardType.RuneDust:
			case GDE_RewardType.Supply:
				return true;
		}

		return false;
	}
}
