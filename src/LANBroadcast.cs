/*
 * Finds a game host on the local network over UDP. A searching peer binds a listener on its own
 * port (ListenServer) and broadcasts that port number to port 15000 (FindServer). A host listening
 * on 15000 (ListenForClients) replies to the sender's address with its own IP as ASCII text, then
 * rebinds to wait for the next request. Async callbacks run off the main thread and hand results
 * back through receiveData and the static foundServer flag, which LANNetworkController polls in
 * Update.
 */
using System;
using UnityEngine;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Carries the socket and endpoint into the async receive callbacks.
/// </summary>
public class UdpState
{
	public IPEndPoint e;
	public UdpClient u;
}

public class LANBroadcast : MonoBehaviour 
{
	public delegate void ConnectToNetwork(string ipAddress);
	public delegate void StartServer();

	public static bool foundServer = false;

	private NetworkConnector Connector{get;set;}
	
	public static bool waitingResponse = false;

	public int clientPort;
	public string receiveData = string.Empty;
	public string sentData = string.Empty;
	public int netstate = 0;
	public string LocalAddress = "127.0.0.1";
	public string BroadcastAddress = "255.255.255.255";
	public int myPort;
	
	private UdpClient broadcastClient;
	private IPEndPoint broadcastEndPoint;
	
	private UdpClient listenClient;
	private IPEndPoint listenEndpoint;
	
	private ConnectToNetwork ConnectDelegate;
	private StartServer StartDelegate;


	public void Awake()
	{
		// This is the address the host sends back to searching peers.
		LocalAddress = Network.player.ipAddress;
	}

	public void ListenServer(int port)
	{
		myPort = port;
		
		IPEndPoint e = new IPEndPoint(IPAddress.Any, myPort);
		// Binding to IPAddress.Any accepts the reply on every local interface.
		UdpClient u = new UdpClient(e);
	
		UdpState s = new UdpState();
		s.e = e;
		s.u = u;
		
		u.BeginReceive(new AsyncCallback(ListenServerCallback), s);
		
		// Kept so FindServer can read the port and StopBroadcastListener can close the socket.
		broadcastClient = u;
		broadcastEndPoint = e;
	}
	
	public void ListenServerCallback(IAsyncResult ar)
	{
		UdpClient u = ((UdpState)(ar.AsyncState)).u;
		IPEndPoint e = ((UdpState)(ar.AsyncState)).e;
		if(u.Client == null)
			return;
		
		// EndReceive fills e with the sender's endpoint; the payload is the host's IP as ASCII
		// text.
		byte[] receiveBytes = u.EndReceive(ar, ref e);
		receiveData = Encoding.ASCII.GetString(receiveBytes);
		
		// Only one reply is taken, and the listener closes after it.
		u.Close();
		foundServer = true;
	}
	
	public void StopBroadcastListener()
	{
		broadcastClient.Close();
	}
	
	public void FindServer()
	{
		UdpClient u = new UdpClient();
		// BitConverter uses the machine's byte order and gives four bytes, which the host decodes
		// with BitConverter.ToInt32. ListenServer must run first, since this reads
		// broadcastEndPoint.
		byte[] bytes = BitConverter.GetBytes(broadcastEndPoint.Port);
		
		u.EnableBroadcast = true;
		
		IPEndPoint e = new IPEndPoint(IPAddress.Parse(BroadcastAddress), 15000);
		
		u.BeginSend(bytes, bytes.Length, e, new AsyncCallback(FindServerCallback), u);
		waitingResponse = true;
	}
	
	public void FindServerCallback(IAsyncResult ar)
	{
		UdpClient u = (UdpClient)(ar.AsyncState);
		// The sending client is closed once the broadcast completes.
		u.Close();
	}
	
	public void ListenForClients()
	{
		listenEndpoint = new IPEndPoint(IPAddress.Any, 15000);
		listenClient = new UdpClient(listenEndpoint);

		UdpState s = new UdpState();
		s.e = listenEndpoint;
		s.u = listenClient;
		
		listenClient.BeginReceive(new AsyncCallback(ListenForClientsCallback), s);
		waitingResponse = true;
	}
	
	public void ListenForClientsCallback(IAsyncResult ar)
	{
		UdpClient u = ((UdpState)(ar.AsyncState)).u;
		IPEndPoint e = ((UdpState)(ar.AsyncState)).e;
		if(u.Client == null)
			return;
		
		byte[] receiveBytes = u.EndReceive(ar, ref e);
		// Needs at least four bytes; the value is the port the searching peer listens on.
		clientPort = BitConverter.ToInt32(receiveBytes, 0);
		
		byte[] bytes = Encoding.ASCII.GetBytes(LocalAddress);	
		
		UdpClient sendClient = new UdpClient();
		// Replies to the requester's address at the port it announced, not at the port it sent
		// from.
		IPEndPoint sendEndPoint = new IPEndPoint(e.Address, clientPort);
		sendClient.BeginSend(bytes, bytes.Length, sendEndPoint, new AsyncCallback(RespondClientCallback), sendClient);
		
		// Closing first frees port 15000 so ListenForClients can bind it again.
		u.Close();
		
		ListenForClients();
		waitingResponse = true;
	}
	
	public void StopClientListening()
	{
		if(listenClient != null)
			listenClient.Close();

		waitingResponse = false;
	}
	
	public void RespondClientCallback(IAsyncResult ar)
	{
		UdpClient u = (UdpClient)(ar.AsyncState);
		u.Close();
		waitingResponse = true;
	}
}
