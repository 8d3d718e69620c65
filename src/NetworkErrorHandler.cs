/*
 * Routes network error responses to handlers registered per protocol id. Registe wraps a typed
 * handler in a TErrorBroker<T> so that brokers for different message types share one dictionary.
 * Execute finds the broker for a protocol and casts the payload to that broker's type. Init clears
 * every registration.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

public class NetworkErrorHandler
{
	#region Constructor
	private NetworkErrorHandler() { }
	#endregion

	#region Singleton
	private static NetworkErrorHandler _instance = new NetworkErrorHandler();
	#endregion
	
	#region Field
	private static readonly Dictionary<int, ErrorBroker> _brokerDic = new Dictionary<int, ErrorBroker>();
	#endregion
	
	#region Method
	public static void Init()
	{
		_brokerDic.Clear();
	}
	
	/// <summary>
	/// A null handler is ignored. A second registration for the same protocol is dropped, so the
	/// first one stays, and an error is logged in debug builds.
	/// </summary>
	public static void Registe<T>(int protocol, Action<int, int, T> handler) where T:IExtensible
	{
		if(handler != null)
		{
			if(!_brokerDic.ContainsKey(protocol))
			{
				var broker = new TErrorBroker<T>();
				broker.handler = handler;
				_brokerDic.Add(protocol, broker);
			}
			else if(Debug.isDebugBuild)
				Debug.LogError(string.Format("[NetworkErrorHandeler error] already registed protocol_id='{0}'", protocol));
		}
	}

	/// <summary>
	/// Returns false when no handler is registered, leaving the caller to deal with the error
	/// itself.
	/// </summary>
	public static bool Execute(int protocol, int error, object data)
	{
		ErrorBroker broker;
		if(_brokerDic.TryGetValue(protocol, out broker))
		{
			broker.Handle(protocol, error, data);
			return true;
		}
		return false;
	}
	#endregion

	/// <summary>
	/// Non-generic base so the dictionary can hold brokers for any message type; its Handle does
	/// nothing.
	/// </summary>
	public class ErrorBroker
	{
		public virtual void Handle(int protocol, int error, object obj) {  }
	}

	public class TErrorBroker<T> : ErrorBroker where T:IExtensible
	{
		public Action<int, int, T> handler;
		public override void Handle(int protocol, int error, object obj)
		{
			// The payload must be a T; any other object type makes the cast throw
			// InvalidCastException.
			if(handler != null) handler((int)protocol, error, (T)obj);
		}
	}
}
