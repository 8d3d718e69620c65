// The player in front of the screen: presses Back once the logo is shown, and touches the login window to start.
using UnityEngine;
using UnityEngine.EventSystems;

public static class Player
{
    static Logo pressedLogo;
    static LoginWindow touchedLogin;

    public static void Act()
    {
        Logo logo = Object.FindObjectOfType<Logo>();
        if (logo != null && logo != pressedLogo && logo.fadeProcess.GetComponent<CanvasGroup>().alpha >= 1f)
        {
            pressedLogo = logo;
            Debug.Log("[Player] Back");
            GameMgr.OnEscapeFunc();
        }

        LoginWindow login = Object.FindObjectOfType<LoginWindow>();
        if (login != null && login != touchedLogin && login.isVisible)
        {
            touchedLogin = login;
            Debug.Log("[Player] touch to start");
            login.OnPointerClick(new PointerEventData(EventSystem.current));
        }
    }
}
