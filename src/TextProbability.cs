using System;
using ProtoDefine;
using UnityEngine;

public class TextProbability : MonoBehaviour
{
    public UnityEngine.UI.Text textProb;

	/**<summary> 확률 표시 </summary>
	 * @param fProb : 확률 %값
	 */
    public void SetProb(float fProb)
    {
        this.gameObject.SetActive(true);

        if (null != textProb)
        {
            float value = 0f;
            value = (fProb / 100.0f);
			textProb.text = string.Format("{0}%", Math.Ceiling(value));
        }
    }

	/**<summary> UI초기화 </summary>
	 */
    public void Clear()
    {
		this.gameObject.SetActive(false);
    }
}
