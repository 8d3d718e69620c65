using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MileageControll : MonoBehaviour, IMileageHandler
{
    protected int MIN_MILEAGE;
    protected int MAX_MILEAGE;
    protected int nMileagemount;

    public MileageControll_View MileageControllView;

    public void ReleaseMileage()
    {

    }

    /// <summary>
    /// Values are stored first, then passed on to the view unchanged; the view is optional.
    /// </summary>
    public void UpdateMilage(int mileage, int minmileage, int maxmileage,eMileageType _mileType)
    {
        nMileagemount = mileage;
        MIN_MILEAGE = minmileage;
        MAX_MILEAGE = maxmileage;

        if(null != MileageControllView)
        {
            MileageControllView.UpdateMilage(mileage,minmileage,maxmileage,_mileType);
        }
    }
}
