/*
 * Shows a gold amount on an optional Text label; rich text is turned on only when the string
 * contains "color", so color tags render and other markup shows as literal text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldView : MonoBehaviour
{
    public Text txtGold;

    public void SetGold(string gold)
    {
        if (null != txtGold)
        {
            txtGold.text = gold;
            if (txtGold.text.Contains("color"))
            {
                txtGold.supportRichText = true;
            }
            else
            {
                txtGold.supportRichText = false;
            }
        }
    }
}
