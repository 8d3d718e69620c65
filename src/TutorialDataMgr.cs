using UnityEngine;

/// <summary>
/// Has no behaviour; Start and Update are empty.
/// </summary>
public class TutorialDataMgr : MonoBehaviour {

	void Start( )
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	


	}
}
