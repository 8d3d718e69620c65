/*
 * Holds a per-object lifetime value whose default is FXEffect.DEF_DEFAULT_LIFE_TIME.
 */
using UnityEngine;

public class FX_LifeTime : MonoBehaviour 
{
	public float LifeTime = FXEffect.DEF_DEFAULT_LIFE_TIME;
}
