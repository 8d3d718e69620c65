// The player in front of the screen: presses Back once the logo is shown, and touches the login window to start.
using UnityEngine;
using UnityEngine.EventSystems;

public static class Player
{
    static Logo shownLogo, pressedLogo;
    static LoginWindow touchedLogin;

    public static void Act()
    {
        // the logo takes Back from the frame after its fade-in reaches full
        Logo logo = Object.FindObjectOfType<Logo>();
        bool shown = logo != null && logo.fadeProcess.GetComponent<CanvasGroup>().alpha >= 1f;
        if (shown && logo == shownLogo && logo != pressedLogo)
        {
            pressedLogo = logo;
            Debug.Log("[Player] Back");
            GameMgr.OnEscapeFunc();
        }
        shownLogo = shown ? logo : null;

        LoginWindow login = Object.FindObjectOfType<LoginWindow>();
        if (login != null && login != touchedLogin && login.isVisible)
        {
            touchedLogin = login;
            Debug.Log("[Player] touch to start");
            login.OnPointerClick(new PointerEventData(EventSystem.current));
        }
    }
}
