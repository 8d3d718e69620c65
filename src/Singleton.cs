/*
 * GetInstance finds the first scene object of type T on first use and caches it. If none exists,
 * it logs and returns null, creating nothing.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance = null;
    public static T GetInstance
    { 
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                
                if (instance == null)
                {
                    Debug.Log("Nothing" + typeof(T).ToString());
                    return null;
                }
            }
            return instance;
        }
        
    }
}
