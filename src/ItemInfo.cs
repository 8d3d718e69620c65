/// <summary>
/// Holds an item's data-sheet entry and a count. Decrease and SetFinalCount keep the count at zero
/// or above, while Increase adds without a check.
/// </summary>
public class ItemInfo 
{
    public GDS_ClientDefine.GDS_Item item_script;

    private int item_count;
    public int ItemCount 
    {
        get { return item_count; }
    }

    public void Increase(int count)
    {
        item_count += count;
    }

    public void Decrease(int count)
    {
        item_count -= count;
        if (item_count < 0)
            item_count = 0;
    }

    public void SetFinalCount(int count)
    {
        if (count < 0)
            count = 0;

        item_count = count;
    }
}
