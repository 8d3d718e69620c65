/*
 * A card that follows the pointer during a drag, with start and end particles. Init first hides
 * both particles, then shows the actor. SetActive(true) shows the card and the start particle.
 * SetActive(false) hides only the card, so the start particle stays on until Clear.
 */
using UnityEngine;

public class CloneActorCardSlot : MonoBehaviour
{
	public ActorCardSlotUI cloneCardSlot;
	public GameObject startParticle;
	public GameObject endParticle;

	public void Init(ActorData _data)
	{
		Clear();

		cloneCardSlot.Init(_data, false, false);
	}

	public void SetTeam(bool _team)
	{
		cloneCardSlot.SetTeam(_team);
	}

	public void SetActive(bool _drag)
	{
		cloneCardSlot.SetSelectImage(false);

		if (_drag)
        {
			UIMgr.SetActive(cloneCardSlot.gameObject, true);
			UIMgr.SetActive(startParticle, true);
		}
		else
		{
			UIMgr.SetActive(cloneCardSlot.gameObject, false);
		}
	}

	public void SetEndParticle(bool _active)
	{
		// The end particle is moved onto the card before it is toggled.
		endParticle.transform.localPosition = cloneCardSlot.gameObject.transform.localPosition;

		UIMgr.SetActive(endParticle, _active);
	}

	public void Clear()
	{
		UIMgr.SetActive(startParticle, false);
		UIMgr.SetActive(endParticle, false);
	}
}
