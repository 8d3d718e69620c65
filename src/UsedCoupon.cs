/*
 * Remembers used coupon codes for the life of the process in one static list, adding each code
 * once and answering lookups.
 */
using System.Collections.Generic;

public class UsedCoupon
{
    static List<string> usedList = new List<string>();

    public static void UseCoupon(string couponCode)
    {
        if (usedList.Contains(couponCode) == false)
            usedList.Add(couponCode);
    }

    public static bool IsUsedCoupon(string couponCode)
    {
        return usedList.Contains(couponCode);
    }
}
