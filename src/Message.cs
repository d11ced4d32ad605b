using UnityEngine;

using System;
using System.Collections.Generic;

using Prime31;

/// <summary>
/// Message.
/// </summary>
public class Message {
	public string title;
	public Dictionary<string, string[]> messages = new Dictionary<string, string[]>();
	public int buttonAction;

	public bool isNew;
	public long date;

	public Message(){}

	/// <summary>
	/// Initializes a new instance of the <see cref="Message"/> class.
	/// </summary>
	/// <param name="_title">_title.</param>
	/// <param name="_messages">_messages.</param>
	/// <param name="_action">_action.</param>
	/// <param name="_date">Datetime in UTC.</param>
	public Message(string _title, Dictionary<string, string[]> _messages, int _action, long _date){
		this.title 			= _title;
		this.messages 		= _messages;
		this.buttonAction 	= _action;
		this.isNew			= true;
		this.date			= _date;
	}

	/// <summary>
	/// Expects a Dictionary&lt;string, object&gt;; any other input leaves objDic null and throws.
	/// Missing keys keep their defaults.
	/// </summary>
	public Message(object obj){
		Dictionary<string, object> objDic = obj as Dictionary<string, object>;

		// Get Title
		object titleObj = null;
		if(objDic.TryGetValue("title", out titleObj))
			this.title = Custom.ToString(titleObj);

		//Get Messages
		object msgObj = null;
		if (objDic.TryGetValue("messages", out msgObj))
			this.messages = Json.decodeObject<Dictionary<string, string[]>>(msgObj);

		//Get Button Action
		object buttonActionObj = null;
		if (objDic.TryGetValue("buttonAction", out buttonActionObj))
			this.buttonAction = Custom.ToInt32(buttonActionObj);

		//Get isNew
		object isNewObj = null;
		if (objDic.TryGetValue("isNew", out isNewObj))
			this.isNew = (bool)isNewObj;

		//Get Date
		object dateObj = null;
		if (objDic.TryGetValue("date", out dateObj))
			this.date = Custom.ToUInt32(dateObj);
	}

	public static Message Parse(object obj){
		return new Message(obj);
	}
}
