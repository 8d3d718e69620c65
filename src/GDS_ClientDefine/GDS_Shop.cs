/*
 * Holds one GDS_Shop record: category, price and discount, BillingCode, goods and bonus, several
 * limit ints, FreeCycle, two bool flags and the sale type. It prints these as twenty-one
 * comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_Shop
	{
		public int ID;
		public string InName;
		public GDE_ShopCategoryType Category;
		public GDE_PriceType PriceType;
		public int Price;
		public int DiscountRate;
		public string BillingCode;
		public GDE_ShopGoodsType GoodsType;
		public int GoodsID;
		public int BonusValue;
		public int LimitGroupID;
		public int WeeklyLimit;
		public int MonthlyLimit;
		public int EventLimit;
		public int AccountLimit;
		public int FreeCycle;
		/// <summary>
		/// Disable and FirstPay are bools and print as True or False.
		/// </summary>
		public bool Disable;
		public string Icon;
		public GDE_ShopSaleType SaleType;
		public int DailyLimit;
		public bool FirstPay;
		
		/// <summary>
		/// InName, BillingCode and Icon must be assigned first. DailyLimit prints twentieth, after
		/// SaleType, not beside WeeklyLimit.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+Category.ToString()+","+PriceType.ToString()+","+Price.ToString()+","+DiscountRate.ToString()+","+BillingCode.ToString()+","+GoodsType.ToString()+","+GoodsID.ToString()+","+BonusValue.ToString()+","+LimitGroupID.ToString()+","+WeeklyLimit.ToString()+","+MonthlyLimit.ToString()+","+EventLimit.ToString()+","+AccountLimit.ToString()+","+FreeCycle.ToString()+","+Disable.ToString()+","+Icon.ToString()+","+SaleType.ToString()+","+DailyLimit.ToString()+","+FirstPay.ToString();
		}
	} 
}
