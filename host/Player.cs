// The player in front of the screen: presses Back once the logo is shown, and touches the login window to start.
using UnityEngine;
using UnityEngine.EventSystems;

public static class Player
{
    static Logo pressedLogo;
    static int logoShownFrames;
    static LoginWindow touchedLogin;

    public static void Act()
    {
        // Back, a few frames after the logo is fully shown
        Logo logo = Object.FindObjectOfType<Logo>();
        logoShownFrames = logo != null && logo.fadeProcess.GetComponent<CanvasGroup>().alpha >= 1f ? logoShownFrames + 1 : 0;
        if (logo != pressedLogo && logoShownFrames >= 5)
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
