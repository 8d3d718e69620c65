/*
 * Shows queued system messages one at a time. Init appends a message and, only if the object is
 * inactive, activates it and shows the head of the queue for three seconds. OnTimer then drops the
 * shown message and shows the next one for two seconds, or hides the object once the queue is
 * empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SystemMessage : MonoBehaviour
{
	public Text msgText = null;
	
	public AlignUI_List alignList;
	private float _delaySecOnly = 3.0f;
	private float _delaySec = 2.0f;
	private List<string> _msgList = new List<string>();

	public void Init(string _msg) {
		AddSystemMassage( _msg );

		// While the object is active, the running timer chain will reach the new message, so no
		// second timer is started.
		if( false == gameObject.activeSelf ) {
			UIMgr.SetActive( gameObject, true );
			SetTextMessage( _delaySecOnly );
		}
	}

	private void SetTextMessage(float _delay_sec) {
		if( null != msgText ) {
			msgText.text = GetSystemMessage();
            StartCoroutine(OnTimer(_delay_sec));	
			Align();
		}
	}

	private void Align() {
		if( null != alignList ) {
			alignList.ClearAlignList();
			alignList.AddAlignList(msgText.rectTransform);
			alignList.Align( true, false );
		}
	}
	
	private IEnumerator OnTimer(float _delay_sec) {
		yield return new WaitForSeconds(_delay_sec);

		RemoveSystemMassage();

		if( true == IsMessageList() ) {
			SetTextMessage( _delaySec );
		} else {
			UIMgr.SetActive( gameObject, false );
			_msgList.Clear();
		}
	}

	private void AddSystemMassage(string _msg) {
        
		if( null != _msgList ) {
			_msgList.Add(_msg);
		}
	}

	private void RemoveSystemMassage() {        
		if( true == IsMessageList() ) {
			_msgList.Remove(_msgList[0]);
		}
	}

	private string GetSystemMessage() {
		if( true == IsMessageList() ) {
			return _msgList[0];
		}
		return string.Empty;
	}

	private bool IsMessageList() {
		return null != _msgList && 0 < _msgList.Count;
	}

}
