/*
 * Defines event keys numbered 0 to 11 and an EventArgs subclass that pairs one key with a
 * GameObject.
 */
using UnityEngine;
using System;


public enum EventMessage {
	
	Event_Stability_Change = 0,

	Event_Attention_Change = 1,//变更

	Event_Gold_Change = 2,//变更

	Event_Point_Change = 3,//变更
	Event_Buff_Start = 4,//开始
	Event_Buff_End = 5,//结束

	Event_Add_Spy = 6,
	Event_ClickUI = 7,
	Event_ContinueGuide = 8,

	Event_Resistance_Change = 9,

	Event_Add_Buff = 10,

	Event_Purchase_Success = 11
}

public class UIClickEventArgs :EventArgs
{
	public EventMessage key{get;set;}
	public GameObject go{get;set;}

	public UIClickEventArgs(EventMessage key, GameObject go)
	{
		this.key = key;
		this.go = go;
	}

	/// <summary>
	/// Leaves key at its default of 0, which is Event_Stability_Change, and go null until the
	/// properties are set.
	/// </summary>
	public UIClickEventArgs()
	{
	}
}
