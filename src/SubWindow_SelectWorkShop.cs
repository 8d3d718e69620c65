/*
 * Selector window with no logic of its own: it reports its window type, and open and close each
 * yield once.
 */
using System.Collections;

public class SubWindow_SelectWorkShop : SubWindow
{

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.selectWorkShop;
    }


    override protected void InitWindow()
    {

    }

    override protected IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    override protected IEnumerator OnProcess_Close()
    {
        yield return null;
    }
}
