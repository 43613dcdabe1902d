/*
 * Runs a TCP client. creatConn starts a thread that connects asynchronously; connectCallback then
 * calls loginSocket and starts a receive loop. Outgoing strings are queued and FixedUpdate sends
 * one per step, framed by a 4-byte length. Socket callbacks decode incoming bytes into a locked
 * queue, and FixedUpdate passes one chunk per step to WYMessageProcessing. A heartbeat goes out
 * after heartbeatInterval seconds without incoming data, and it must be answered within 5 s. Every
 * failure sets isReconnShibai, and FixedUpdate turns each such flag into one call to reconnError.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;
using System;
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using System.Threading;

public class WYSocketService : MonoBehaviour
{
	/// <summary>
	/// Filled on socket callback threads and drained in FixedUpdate, so it is accessed under lock.
	/// </summary>
	protected List<string> receiveMesStr = new List<string>();
	/// <summary>
	/// Not locked. sendMessageStr queues to it and FixedUpdate drains it.
	/// </summary>
	protected List<string> sendMesStr = new List<string>();
	public WYMessageProcessing wMessageProcessing;
	public bool isOpenHeartbeat=true;
	public int heartbeatInterval;
	protected string socketUrl;
	protected int socketPort;
	protected string stringData="";
	protected byte[] readData = new byte[1024];
	protected Decoder readDecoder = Encoding.UTF8.GetDecoder();
	protected Socket mSocket;
	protected bool isCanSendMessage;
	/// <summary>
	/// Stays false while a BeginReceive is pending, so startReceive never starts a second one.
	/// </summary>
	protected bool ReceiveFlag=true;
	protected bool isCheckRequest = false;
	protected bool isHeartBeatFall = false;
	/// <summary>
	/// Milliseconds from WYTimeChange. When a heartbeat is pending, this is measured against the
	/// 5000 ms reply limit.
	/// </summary>
	protected long checkRequestLastTime;
	protected long heartbeatLastTime;

	private Thread connThread;
	/// <summary>
	/// Can be set from any thread when something fails. FixedUpdate clears it and calls
	/// reconnError.
	/// </summary>
	private bool isReconnShibai=false;



	/// <summary>
	/// Hook for subclasses to fill socketUrl and socketPort. It runs on the connect thread before
	/// the address is parsed.
	/// </summary>
	protected virtual void splitSocketUrl(){
	}
	/// <summary>
	/// Hook that runs in connectCallback before isCanSendMessage is set, so it should send with
	/// sendLoginMessage rather than queue its messages.
	/// </summary>
	protected virtual void loginSocket(){
	}


	public void creatConn(){
		if(connThread ==null){
			connThread = new Thread(new ThreadStart(connT));
			connThread.Start();
		}else{
			// Closes the old socket and waits for the old thread before starting a new one.
			closeConn();
			connThread=null;
			connThread = new Thread(new ThreadStart(connT));
			connThread.Start();
		}
	}


	protected void connT( ){
		isCanSendMessage = false;
		isHeartBeatFall = false;
		isCheckRequest = false;
		try {
			splitSocketUrl();
			Debug.Log(socketUrl);
			Debug.Log(socketPort);
			IPAddress ipAddress;
			if(WYDataCheck.checkFoIp(socketUrl)){
				mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				ipAddress=IPAddress.Parse(socketUrl);
			}else{
				ipAddress=IPAddress.Parse(socketUrl);
			}
			IPEndPoint ipe=new IPEndPoint(ipAddress,socketPort);
			// BeginConnect returns at once, so this thread ends quickly. connectCallback handles
			// the result.
			mSocket.BeginConnect(ipe,new AsyncCallback(connectCallback),mSocket);
		} catch (Exception e)
		{
			Debug.Log(e.ToString());
			isReconnShibai=true;
		}

	}


	public void connectCallback(IAsyncResult asyncConnect){
		try{ ((Socket)asyncConnect.AsyncState).EndConnect(asyncConnect); }catch(Exception){ isReconnShibai=true; return; }
		UnityEngine.Debug.Log("connectSuccess1");
		loginSocket();
		// Both timers restart here, so the first heartbeat is due heartbeatInterval seconds after
		// connecting.
		heartbeatLastTime = WYTimeChange.getNowTimeMilliseconds();
		checkRequestLastTime = WYTimeChange.getNowTimeMilliseconds();
		isCanSendMessage=true;startReceive();
	}


	/// <summary>
	/// Sends right away, bypassing the queue and the isCanSendMessage check. This lets loginSocket
	/// send before the connection is marked ready.
	/// </summary>
	protected void sendLoginMessage(int head, string s){
		string ss=head+"@"+s;
		byte[]byteData=Encoding.UTF8.GetBytes(ss);
		byte[] bytesLen=getBytes(byteData.Length,true);
		mSocket.Send(bytesLen);
		mSocket.Send(byteData);
	}

	
	public virtual void sendMessageStr(int headStr, string str){
		// Only queues the text; FixedUpdate sends it once isCanSendMessage is true.
		sendMesStr.Add(headStr+"@"+str);
	}

	protected void sendMessageDeal(string s){
		try{
			byte[]byteData=Encoding.UTF8.GetBytes(s);
			// The frame is a 4-byte big-endian byte count followed by the UTF-8 payload. For
			// example, "-100@" is 5 bytes, so it is prefixed by 00 00 00 05.
			byte[] bytesLen=getBytes(byteData.Length,true);
			mSocket.Send(bytesLen);
			mSocket.Send(byteData);
		}catch(Exception e){
			Debug.Log(e);
			isReconnShibai=true;
		}
	}
	
	/// <summary>
	/// Sets isCheckRequest, which blocks further heartbeats until a -100 reply clears it or the 5 s
	/// check in FixedUpdate expires.
	/// </summary>
	protected void heartbeat( ){
		try{
			heartbeatLastTime = WYTimeChange.getNowTimeMilliseconds();
			checkRequestLastTime = WYTimeChange.getNowTimeMilliseconds();
			byte[]byteData=Encoding.UTF8.GetBytes("-100@");
			byte[] bytesLen=getBytes(byteData.Length,true);
			mSocket.Send(bytesLen);
			mSocket.Send(byteData);
			isCheckRequest = true;
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
			isReconnShibai=true;
			isHeartBeatFall=true;
		}
	}

	/// <summary>
	/// When asc is true the result is big-endian, and otherwise little-endian. For example, 300
	/// gives 00 00 01 2C with asc true, and 2C 01 00 00 with asc false.
	/// </summary>
	protected byte [] getBytes(int s,bool asc){
		byte [] mybyte =new byte [4];
		if (asc) {
			for (int i = mybyte.Length - 1; i >= 0; i--) {
				mybyte [i] = (byte)(s & 0xff);
				s >>= 8;
			}
		} else {
			for (int i=0;i<mybyte.Length;i++) {
				mybyte [i] = (byte)(s & 0xff);
				s >>= 8;
			}
		}
		return mybyte;
	}

	public void closeConn(){
		try{
			isCanSendMessage=false;
			if(mSocket != null){
				mSocket.Close(0);
				mSocket=null;
			}
			if(connThread !=null){
				// Waits for the connect thread to finish (Thread.Abort after it was a no-op, and throws on .NET).
				connThread.Join();
			}
			// Any queued outgoing messages and unprocessed incoming chunks are dropped.
			sendMesStr.Clear();
			lock(receiveMesStr){
				receiveMesStr.Clear();
			}
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
		}
	}
	
	protected void startReceive(){
		stringData = "";if (ReceiveFlag) {
			ReceiveFlag = false;
			mSocket.BeginReceive(readData,0,readData.Length,SocketFlags.None,new AsyncCallback(endReceive), mSocket);
		}
	}

	protected virtual void endReceive(IAsyncResult iar){
		ReceiveFlag=true;
		Socket remote = (Socket)iar.AsyncState;
		// If EndReceive throws, or returns 0 bytes, no new receive is started, which ends the
		// receive loop.
		int recv; try{ recv = remote.EndReceive(iar); }catch(Exception){ return; }
		if (recv > 0){
			// A 1024-byte read can end inside a message or a multi-byte UTF-8 character; the decoder
			// keeps a split character's first bytes for the next read, and message splitting
			// happens in WYMessageProcessing.
			char[] chars=new char[readDecoder.GetCharCount(readData, 0, recv)];
			readDecoder.GetChars(readData, 0, recv, chars, 0);
			stringData=new string(chars);
			lock(receiveMesStr){
				receiveMesStr.Add(stringData);
			}
		startReceive();}
	}

	protected void FixedUpdate()
	{
		if(receiveMesStr.Count>0){
			string s;
			lock(receiveMesStr){
				s=receiveMesStr[0];
				receiveMesStr.RemoveAt(0);
			}
			wMessageProcessing.dealMessage(s);
			// Any incoming chunk counts as activity and pushes the next heartbeat back.
			heartbeatLastTime = WYTimeChange.getNowTimeMilliseconds();
		}
		if(isCanSendMessage&&sendMesStr.Count>0){
			string s=sendMesStr[0];
			sendMesStr.RemoveAt(0);
			sendMessageDeal(s);
		}

		// For example, with heartbeatInterval 10, a heartbeat goes out once 10 s pass with no
		// incoming chunk, provided none is already pending.
		if(isOpenHeartbeat && !isHeartBeatFall && isCanSendMessage && !isCheckRequest && heartbeatLastTime+heartbeatInterval*1000<WYTimeChange.getNowTimeMilliseconds()){
			Debug.Log("发送心跳");
			heartbeat();
		}
		// The -100 reply did not arrive within 5000 ms of the heartbeat, so further heartbeats
		// stop and reconnError is triggered.
		if(isCheckRequest && 5000+checkRequestLastTime < WYTimeChange.getNowTimeMilliseconds()){
			Debug.Log("心跳失败");
			checkRequestLastTime = WYTimeChange.getNowTimeMilliseconds();
			isHeartBeatFall = true;
			isCheckRequest = false;
			isReconnShibai=true;
		}
		if(isReconnShibai){
			Debug.Log("失败");
			isReconnShibai=false;
			reconnError();
		}
	}

	/// <summary>
	/// WYMessageProcessing calls this with false when the -100 reply arrives.
	/// </summary>
	public void setCheckRequest(bool f){
		isCheckRequest=f;
	}

	/// <summary>
	/// Hook for subclasses. FixedUpdate calls it on the main thread once for each failure flag.
	/// </summary>
	public virtual void reconnError(){
		
	}

	public void isSendMessage(bool f){
		isCanSendMessage=f;
	}
}
