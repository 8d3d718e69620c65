/*
 * Shows a mileage gauge kept up to date by TempleMgr. InitMileage records the mileage type shown,
 * subscribes to mileage updates and asks TempleMgr to update this handler at once. Later updates
 * pass through only for the recorded type, and disabling the object unsubscribes, so InitMileage
 * must be called again after re-enabling.
 */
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

    public void UpdateMilage(int mileage, int minmileage, int maxmileage,eMileageType _mileType)
    {
        // The values are stored and forwarded to the view unchanged; no clamping is done here.
        nMileagemount = mileage;
        MIN_MILEAGE = minmileage;
        MAX_MILEAGE = maxmileage;

        if(null != MileageControllView)
        {
            MileageControllView.UpdateMilage(mileage,minmileage,maxmileage,_mileType);
        }
    }

    /// <summary>
    /// Shows the temple's mileage of the type and follows its changes.
    /// </summary>
    public void InitMileage(eMileageType _mileType)
    {
        _mileTypeShown = _mileType;
        // Removing before adding keeps one subscription when InitMileage runs more than once.
        TempleMgr.eventUpdateMileage -= OnUpdateMileage;
        TempleMgr.eventUpdateMileage += OnUpdateMileage;
        TempleMgr.Instance.UpdateMileageHandler(this, _mileType);
    }

    private eMileageType _mileTypeShown;

    void OnUpdateMileage(eMileageType _mileType)
    {
        if (_mileType == _mileTypeShown)
            TempleMgr.Instance.UpdateMileageHandler(this, _mileType);
    }

    void OnDisable()
    {
        TempleMgr.eventUpdateMileage -= OnUpdateMileage;
    }

    /// <summary>
    /// The gauge opens the mileage window of its type.
    /// </summary>
    public void OnClickMileage()
    {
        // The type is written to subwindowMileage before the subwindow opens.
        subwindowMileage.openMileType = _mileTypeShown;
        UIMgr.OpenSubWindow(SubWindowType.gachaMileage);
    }
}
