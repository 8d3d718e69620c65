// Stands in for the scene files of the build, which are not here: a loaded scene is a blank root object named after
// it, and this gives it the objects its scene holds, as Unity does when it loads a scene. (Window scenes come from
// their bundles through UIMgr.)
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    // the root components of the scenes, by scene name
    static readonly Dictionary<string, Type[]> contents = new Dictionary<string, Type[]>
    {
        { SceneNameConst.LOBBY, new[] { typeof(Lobby) } },
        { SceneNameConst.LOBBY_UI, new[] { typeof(LobbyUI) } },
        { SceneNameConst.RESTART, new[] { typeof(RestartApp) } },
    };

    static readonly HashSet<GameObject> built = new HashSet<GameObject>();

    /// <summary>
    /// Gives each scene loaded since the last call its objects.
    /// </summary>
    public static void Build()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject root = t.gameObject;
            if (t.parent != null || !built.Add(root)) continue;

            if (root.name == "scene_0") BuildFirstScene(root);
            else if (contents.TryGetValue(root.name, out Type[] types))
                foreach (Type type in types) root.AddComponent(type);
        }
    }

    // the first scene: the game manager with the touch input, and the logo with its fade
    static void BuildFirstScene(GameObject root)
    {
        GameObject gameMgr = new GameObject("GameMgr");
        gameMgr.AddComponent<GameMgr>();
        gameMgr.AddComponent<TouchEvent>();

        GameObject fade = new GameObject("Fade");
        fade.transform.SetParent(root.transform, false);
        fade.AddComponent<CanvasGroup>();
        CanvasFadeEffect fadeEffect = fade.AddComponent<CanvasFadeEffect>();

        GameObject logoObject = new GameObject("Logo");
        logoObject.transform.SetParent(root.transform, false);
        logoObject.SetActive(false);
        Logo logo = logoObject.AddComponent<Logo>();
        logo.fadeProcess = fadeEffect;
        logoObject.SetActive(true);
    }
}
