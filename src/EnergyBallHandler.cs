using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public partial class EnergyBallHandler : MonoBehaviour
{
	private static EnergyBallHandler _instance;
	private static List<GameObject> _CreateEnergyBalls = new List<GameObject>();
	
	public static AcquiringEnergy energyAcqurie;
	
	private static EnergyBallHandler Instance
	{
		get
		{            
			if (null == _instance)
			{
				GameObject go = new GameObject {
					name = "EnergyBallHandler"
				};
				
				_instance = go.AddComponent<EnergyBallHandler> ();      
			} 
			return _instance;
		}
	}

	/// <summary>
	/// 죽은 자리에 에너지볼 하나를 떨군다. 볼은 거둘 곳(energyAcqurie)에 모여 있다가, 거두면 그리로 날아가
	/// _energy 만큼 아군 에너지를 채운다.
	/// </summary>
	public static void Create(Vector3 _pos, float _energy)
	{
		GameObject go = new GameObject("EnergyBall");
		go.transform.SetParent(Instance.transform, false);
		go.transform.position = _pos;

		EnergyBall energyBall = go.AddComponent<EnergyBall>();
		energyBall.EnergyValue = _energy;

		_CreateEnergyBalls.Add(go);
		energyAcqurie.AddSkillMountValue(energyBall);
	}

	/// <summary>
	/// Only entries that are not null and are active are passed to Remove, but the list is always
	/// emptied afterward.
	/// </summary>
	public static void RemoveAll()
	{
		// The count is read once, so Remove must not add to or take from this list while the loop
		// runs.
		for(int i=0, max=_CreateEnergyBalls.Count; i<max; ++i) {
			if( ( null != _CreateEnergyBalls[i] ) && _CreateEnergyBalls[i].activeSelf ) {
				Remove( _CreateEnergyBalls[i] );
			}
		}
		_CreateEnergyBalls.Clear();
	}   

	/// <summary>
	/// 에너지볼 하나를 지운다.
	/// </summary>
	public static void Remove(GameObject _energyBall)
	{
		if (null == _energyBall)
			return;

		// The list is left alone here: RemoveAll walks it by a cached count and clears it afterwards.
		_energyBall.SetActive(false);
		Destroy(_energyBall);
	}
}
