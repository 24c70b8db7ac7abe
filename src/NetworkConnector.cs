/*
 * Starts or joins a Unity networking session on connectPort, which is 22043 by default.
 */
using UnityEngine;

public class NetworkConnector : MonoBehaviour 
{
	public string connectToIP = "127.0.0.1";
	public int connectPort = 22043;
	
	public void Awake()
	{
	}
	
	public void ConnectToNetwork()
	{
        // Keeps networking running while the window is unfocused.
        Application.runInBackground = true;
        Network.Connect(connectToIP, connectPort);
	}

    public void ConnectToNetwork(string ipAddress)
    {
        Application.runInBackground = true;

        connectToIP = ipAddress;
        Network.Connect(ipAddress, connectPort);
    }

    public void StartServer() 
    {
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Allows 3 connections without NAT punchthrough; connectToIP then records the host's own
        // address.
        Network.InitializeServer(3, connectPort, false);
		connectToIP = Network.player.ipAddress;
    }
}
