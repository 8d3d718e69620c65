using UnityEngine;
#if UNITY_ANDROID
public class TestAndroid : MonoBehaviour{}
#endif
