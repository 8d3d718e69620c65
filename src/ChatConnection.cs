/*
 * Wraps a SuperSocket AsyncTcpSession and moves its callbacks onto the owner's thread. Socket
 * events are queued as they arrive. Received bytes are cut into framed ChatPacket objects at once
 * on the socket thread and stored in recvQueue. ProcessEvent, called by the owner, drains the
 * event queue into the handlers given to Init, and each Received event flushes every packet queued
 * so far. Locks on both queues, the receive stream and the send path guard the state shared
 * between threads.
 */
using System;
using System.Collections.Generic;
using ProtoNet;
using SuperSocket.ClientEngine;

public class ChatConnection
{
	/// <summary>
	/// Largest frame accepted, header included; PacketRecv refuses a declared size above this.
	/// </summary>
	public const int MaxBuffer = 8192; // 8KB 

	private object _sendLock;

	private AsyncTcpSession tcpSession;

	private enum SocketEventType
	{
		Connected,
		Disconnected,
		Received,
		Error,
	}

	private class SocketEventData
	{
		public SocketEventType eventType;

		public EventArgs eventArgs;

		public SocketEventData(SocketEventType eventType, EventArgs eventArgs)
		{
			this.eventType = eventType;
			this.eventArgs = eventArgs;
		}
	}

	/// <summary>
	/// When false, socket events are handled directly on the socket thread instead of waiting for
	/// ProcessEvent.
	/// </summary>
	private bool isEventQueue = true;

	private Queue<SocketEventData> eventQueue;

	public Action<object> HandleConnected;

	public Action<object> HandleDisconnected;

	public Action<object, ChatPacket> HandleReceived;

	public Action<object, Exception> HandleError;

	public Action<Exception> HandleException;

	public Queue<ChatPacket> recvQueue;

	/// <summary>
	/// Holds bytes received but not yet framed, including the start of a partial frame.
	/// </summary>
	public PacketStream recvStream; // buffering

	// delegate can be null.
	public void Init(Action<object> HandleConnected,
	                    Action<object> HandleDisconnected,
	                    Action<object, ChatPacket> HandleReceived,
	                    Action<object, Exception> HandleError,
	                    Action<Exception> HandleException,
	                 bool isEventQueue = true)
	{
		this.HandleConnected = HandleConnected;
		this.HandleDisconnected = HandleDisconnected;
		this.HandleReceived = HandleReceived;
		this.HandleError = HandleError;
		this.HandleException = HandleException;

		this.isEventQueue = isEventQueue;
	}

	public ChatConnection()
	{
		recvQueue = new Queue<ChatPacket>();

		recvStream = new PacketStream(0);

		_sendLock = new object();
		this.isEventQueue = true;
		this.eventQueue = new Queue<SocketEventData>();
	}

	/// <summary>
	/// Drops pending events, unread packets and any partial frame, so nothing from an old socket
	/// reaches the next one.
	/// </summary>
	public void Reset()
	{
		lock (eventQueue)
			eventQueue.Clear();
		lock (recvQueue)
			recvQueue.Clear();
		lock (recvStream)
			recvStream.SetLength(0);
	}

	#region Connection

	public bool IsConnected()
	{
		if (tcpSession != null)
		{
			if (tcpSession.IsConnected == true)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true once the attempt has started, and success arrives later as a Connected event.
	/// On a failed lookup or an exception, HandleDisconnected runs synchronously inside this call,
	/// anything it throws is discarded, and false is returned.
	/// </summary>
	public bool Connect(string address, int port)
	{
		try
		{
			if (tcpSession != null)
			{
				tcpSession.Close();
				tcpSession = null;
			}

			var ip = NetAddressInfo.ResolvedIPAddress(address);
			if (ip != null)
			{
				var ipEnd = new System.Net.IPEndPoint(ip, port);
				tcpSession = new AsyncTcpSession();
				tcpSession.ReceiveBufferSize = 65536;
				tcpSession.Connected += OnConnected;
				tcpSession.Closed += OnDisconnected;
				tcpSession.DataReceived += OnReceived;
				tcpSession.Error += OnError;
				tcpSession.Connect(ipEnd);
				return true;
			}
		}
		catch (Exception e)
		{
			if (HandleException != null)
			{
				HandleException(e);
			}
		}

		try
		{
			if (HandleDisconnected != null)
			{
				HandleDisconnected(this);
			}
		}
		catch (Exception)
		{
		}

		return false;
	}

	public void Disconnect()
	{
		if (tcpSession == null)
		{
			return;
		}

		tcpSession.Close();
		tcpSession.Connected -= OnConnected;
		tcpSession.Closed -= OnDisconnected;
		tcpSession.DataReceived -= OnReceived;
		tcpSession.Error -= OnError;
	}

	#endregion// Connection

	#region Send

	public void SendPacket(ChatPacketBase packet)
	{
		SendPacket(ChatParser.BuildPacket(packet));
	}

	/// <summary>
	/// Empty segments and sends while not connected are dropped, and send exceptions are discarded;
	/// the lock keeps sends from different threads from interleaving.
	/// </summary>
	public void SendPacket(ArraySegment<byte> segment)
	{
		if (segment.Array == null || segment.Count <= 0)
		{
			return;
		}

		try
		{
			if (tcpSession != null)
			{
				if (tcpSession.IsConnected == true)
				{
					lock (_sendLock)
					{
						tcpSession.Send(segment);
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	#endregion// Send

	#region Receive

	public void ProcessEvent()
	{
		while (true)
		{
			SocketEventData data = null;

			// The lock covers only the dequeue, so socket threads can keep queuing while handlers
			// run, and a handler that calls Reset ends the loop.
			lock (eventQueue)
			{
				if (eventQueue.Count <= 0)
				{
					break;
				}

				data = eventQueue.Dequeue();
			}

			ProcessEvent(data.eventType, data.eventArgs);
		}
	}

	private void ProcessEvent(SocketEventType eventType, EventArgs eventArgs)
	{
		try
		{
			switch (eventType)
			{
			case SocketEventType.Connected:
				// A Connected event that arrives after the socket closed again is not forwarded.
				if (tcpSession.IsConnected == true)
				{
					if (HandleConnected != null)
					{
						HandleConnected(this);
					}
				}
				break;
			case SocketEventType.Disconnected:
				if (HandleDisconnected != null)
				{
					HandleDisconnected(this);
				}
				break;
			case SocketEventType.Received:
				if (tcpSession.IsConnected == false)
				{
					return;
				}

				PacketProcess();

				break;
			case SocketEventType.Error:
				{
					var e = eventArgs as ErrorEventArgs;
					if (e != null)
					{
						if (HandleError != null)
						{
							HandleError(this, e.Exception);
						}
					}
				}
				break;
			}
		}
		catch (Exception e)
		{
			// A throwing handler is reported here, and the remaining queued events are still
			// processed.
			if (HandleException != null)
			{
				HandleException(e);
			}
		}
	}

	private void DoRecvEvent(SocketEventType eventType, EventArgs eventArgs)
	{
		if (this.isEventQueue)
		{
			lock (eventQueue)
			{
				eventQueue.Enqueue(new SocketEventData(eventType, eventArgs));
			}
		}
		else
		{
			ProcessEvent(eventType, eventArgs);
		}
	}

	private void OnReceived(object sender, DataEventArgs e)
	{
		try
		{
			// Framing runs before the event is queued, so the Received event only signals that
			// recvQueue holds packets.
			PacketRecv(e.Data, e.Offset, e.Length);

			DoRecvEvent(SocketEventType.Received, e);
		}
		catch (Exception ex)
		{
			if (HandleException != null)
			{
				HandleException(ex);
			}
		}
	}

	private void OnConnected(object sender, EventArgs e)
	{
		DoRecvEvent(SocketEventType.Connected, e);
	}

	private void OnDisconnected(object sender, EventArgs e)
	{
		DoRecvEvent(SocketEventType.Disconnected, e);
	}

	private void OnError(object sender, ErrorEventArgs e)
	{
		DoRecvEvent(SocketEventType.Error, e);
	}

	private void PacketProcess()
	{
		while (true)
		{
			ChatPacket packet;

			lock (recvQueue)
			{
				if (recvQueue.Count <= 0)
				{
					break;
				}

				packet = recvQueue.Dequeue();
			}

			if (HandleReceived != null)
			{
				HandleReceived(this, packet);
			}
		}
	}

	/// <summary>
	/// A frame is a 2-byte size that counts the 4-byte header, then a 2-byte protocol id, then the
	/// body. Example: with 15 bytes buffered and a size of 10, one packet with a 6-byte body is
	/// queued, and the last 5 bytes move to the front to be parsed again. A size below 4 or above
	/// MaxBuffer returns false.
	/// </summary>
	private bool PacketRecv(byte[] data, int dataOffset, int dataLength)
	{
		lock (recvStream)
		{
			// Appended after any partial frame held from the last receive.
			recvStream.Position = recvStream.Length;
			recvStream.Write(data, dataOffset, dataLength);
			recvStream.Position = 0L;

			while (true)
			{
				if (recvStream.Length < 4)
				{
					return true;
				}

				var size = recvStream.ReadUInt16();
				if (size < 4)
				{
					return false;
				}

				if (size > MaxBuffer)
				{
					return false;
				}

				// An incomplete frame stays in the stream; the next call appends to it and parses
				// again from position 0.
				if (recvStream.Length < size)
				{
					return true;
				}

				var protocol = recvStream.ReadUInt16();

				lock (recvQueue)
				{
					// ChatPacket copies the body, so compacting the buffer below cannot change
					// queued packets.
					var packet = new ChatPacket(protocol, recvStream.GetBuffer(), 4, size - 4);
					recvQueue.Enqueue(packet);
				}

				if (recvStream.Length > size)
				{
					int newLength = (int)recvStream.Length - size;

					byte[] buffer = recvStream.GetBuffer();
					Buffer.BlockCopy(buffer, size, buffer, 0, newLength);

					recvStream.SetLength(newLength);
					recvStream.Position = 0;
				}
				else
				{
					recvStream.SetLength(0L);
					recvStream.Position = 0L;

					return true;
				}
			}
		}
	}

	#endregion// Receive
}
