using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 로그인 화면(Ui)
/// </summary>
public class Login_UI : MonoBehaviour
{
    public InputField TxtAccount;
    public InputField TxtPassword;
    public Button BtnLogin;

    private void OnEnable()
    {
        if (null != TxtAccount)
            TxtAccount.onValueChanged.AddListener(ChangedAccount);
        if (null != TxtPassword)
            TxtPassword.onValueChanged.AddListener(ChangedPassword);
        if (null != BtnLogin)
            BtnLogin.onClick.AddListener(OnClickLogin);

        NetworkMgr.eventRecvPacket += RecvPacket;
    }

    private void OnDisable()
    {
        if (null != TxtAccount)
            TxtAccount.onValueChanged.RemoveListener(ChangedAccount);
        if (null != TxtPassword)
            TxtPassword.onValueChanged.RemoveListener(ChangedPassword);
        if (null != BtnLogin)
            BtnLogin.onClick.RemoveListener(OnClickLogin);

        NetworkMgr.eventRecvPacket -= RecvPacket;
    }

    /// <summary>
    /// 저장된 Id, Pw 로 로그인합니다. 버튼은 LOGIN_ACK 를 받을 때까지 꺼집니다.
    /// </summary>
    public void OnClickLogin()
    {
        if (NetworkMgr.GetInstance().TryLogin(DataStorage.User.LoadID(), DataStorage.User.LoadPassward()))
            BtnLogin.enabled = false;
    }

    /// <summary>
    /// 에스캐이프 함수 입니다.
    /// </summary>
    public void OnEscapeFunc()
    {
        // Escape is passed on to GameMgr instead of quitting here, so the game can ask first.
        GameMgr.OnEscapeFunc();
    }

    /// <summary>
    /// 게임종료
    /// </summary>
    private void OnEscapeProcess()
    {
        GameMgr.QuitGameAsk();
    }


    /// <summary>
    /// Id 입력에 사용되며, 입력을 커지면 자동 저장됩니다.
    /// </summary>
    /// <param name="sChanged"></param>
    private void ChangedAccount(string sChanged)
    {
        // Runs on every change, so the stored ID always matches the field, including when it is
        // empty.
        DataStorage.User.SaveID(sChanged);
    }

    /// <summary>
    /// Pw 입력에 사용되며, 입력을 커지면 자동 저장됩니다.
    /// </summary>
    /// <param name="sChanged"></param>
    private void ChangedPassword(string sChanged)
    {
        // Same as the account field: every edit is saved immediately, empty text included.
        DataStorage.User.SavePassward(sChanged);
    }

    /// <summary>
    /// 패킷을 받게 될 경우 호출되는 이벤트입니다.
    /// </summary>
    /// <param name="protocol"></param>
    /// <param name="error"></param>
    private void RecvPacket(ProtoDefine.GameProtocol.Protocol protocol, int error)
    {
        // The null check skips the re-enable when the button was never assigned; only LOGIN_ACK
        // turns it back on, whatever the error value.
        if (null != BtnLogin)
        {
            ProtoDefine.GameProtocol.Protocol userProtocol = protocol;
            switch (userProtocol)
            {
                case ProtoDefine.GameProtocol.Protocol.LOGIN_ACK:
                    BtnLogin.enabled = true;
                    break;
            }
        }
    }
}
