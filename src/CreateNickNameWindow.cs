using System.Collections;

using UnityEngine;
using UnityEngine.UI;


public partial class CreateNickNameWindow : MainWindow
{
    public InputField inputNickName;
    protected override WindowType GetWindowType()
    {
        return WindowType.createNickName;
    }

    protected override void InitWindow()
    {
        // Init Test File 사용시 Process Close -> Process Connect -> Session Init -> GameObject Awake -> Window List All Hide
        // 로 인해 Window가 visible 되는 문제로 Visible 되어선 안될 것으로 판단되는 Window는 Hide 처리.


#if (_TEST_DICTIONARY || _WORLD_CHAT_MANAGER)
        if (null != this.root)
        {
            UIMgr.SetActive(this.root, false);
        }
#endif // #if (_TEST_DICTIONARY || _WORLD_CHAT_MANAGER)

    }

    protected override IEnumerator OnProcess_Open()
    {
        AccountMgr.eventCheckNickName += OnCheckNickName;
        AccountMgr.eventChangedNickName += OnChangedNickName;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        AccountMgr.eventCheckNickName -= OnCheckNickName;
        AccountMgr.eventChangedNickName -= OnChangedNickName;

        yield return null;
    }

    protected override void OnEscapeProcess()
    {

    }

    /// <summary>
    /// Create button: the typed name is checked first; a usable name creates the account.
    /// </summary>
    public void OnClickCreate()
    {
        if (null != inputNickName && false == string.IsNullOrEmpty(inputNickName.text))
        {
            AccountMgr.Instance.TryCheckNickName(inputNickName.text);
        }
    }

    void OnCheckNickName(bool _is_usable)
    {
        if (_is_usable)
        {
            NetworkMgr.GetInstance().TryAccountRegister(inputNickName.text);
        }
    }

    void OnChangedNickName(string _nick_name)
    {
        CloseWindow();
    }
}
