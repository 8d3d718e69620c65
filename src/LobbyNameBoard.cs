/*
 * Runs OnEnter once on Start, which calls Init; Init and OnExcute have empty bodies, so the
 * component changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 닉네임변경 관련.
/// </summary>
public class LobbyNameBoard : MonoBehaviour
    , ISpecialInterface
{
    void Start()
    {
        OnEnter();
    }

    #region .. implement interface -OnEnter .. 230
    public void OnEnter()
    {
        Init();
    }

    public void OnExcute()
    {
    }
    #endregion .. implement interface -OnEnter ..

    public void Init()
    {
    }
}
