/*
 * Drives LAN matchmaking: StartSearching broadcasts for a host, and Update either connects to the
 * IP a host replied with or, after TimeoutLength seconds without a reply, starts a server and
 * begins answering other searchers. NetworkConnector and LANBroadcast must be on the same
 * GameObject.
 */
using UnityEngine;

public class LANNetworkController : MonoBehaviour
{
	public NetworkConnector NetConnector{get;set;}
	public LANBroadcast LANController{get;set;}
	
	public float TimeoutLength = 5;
	
	private float TimeoutCounter = 5;
	private bool Started = false;
	
	public void Awake()
	{
		NetConnector = GetComponent<NetworkConnector>();
		LANController = GetComponent<LANBroadcast>();
		
		TimeoutCounter = TimeoutLength;
	}
	
	public void Update()
	{
		// Polling runs only between StartSearching and the first outcome.
		if(!Started)
			return;
		
		TimeoutCounter -= Time.deltaTime;
		if(LANBroadcast.foundServer)
		{
			LANBroadcast.foundServer = false;
			NetConnector.ConnectToNetwork(LANController.receiveData);
			Started = false;
			TimeoutCounter = TimeoutLength;
			LANController.StopBroadcastListener();
		}
		else if(TimeoutCounter <= 0)
		{
			TimeoutCounter = TimeoutLength;
			LANController.StopBroadcastListener();
			// No host answered in time, so this peer becomes the host.
			StartNetwork();
			Started = false;
		}
	}
	
	public void StartSearching()
	{
		Started = true;
		JoinNetwork();
	}
	
	public void StartNetwork()
	{
		NetConnector.StartServer();
		LANController.ListenForClients();
	}
	
	public void JoinNetwork()
	{
		// Integer Random.Range excludes the maximum, giving a port from 15001 to 15999, which
		// stays off port 15000 used by hosts.
		LANController.ListenServer(Random.Range(15001,16000));
		LANController.FindServer();
	}

	public void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		LANController.StopClientListening();
	}
	
	public void OnDestroy()
	{
		LANController.StopClientListening();
	}
}
