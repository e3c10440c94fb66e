/*
 * Connects to Photon at start with auto lobby join turned off. Once connected to the master
 * server, it prepares ZPlayerPrefs and either loads the lobby scene or, when the "Arena" flag is
 * set, clears the flag and joins the default lobby. OnJoinedLobby then joins a random arena room
 * with "Ar" = 2 and up to 8 players, and loads the arena scene. A connection failure shows
 * failMenu.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;

public class Login : MonoBehaviour {

	/// <summary>
	/// Passed to ConnectUsingSettings, so only clients using the same value are matched together.
	/// </summary>
	public const string version = "7";

	public GameObject failMenu;

	// Use this for initialization
	void Start () {

		PhotonNetwork.autoJoinLobby = false;
		PhotonNetwork.ConnectUsingSettings(version);
	
	}

	void OnConnectedToMaster()
	{
		// ZPlayerPrefs is initialized here, before the "Arena" flag is read below.
		ZPlayerPrefs.Initialize("PASSWORD_PLACEHOLDER","SALT_PLACEHOLDER");
		ZPlayerPrefs.useSecure = false;
		if(ZPlayerPrefs.GetInt("Arena")<1)
		{
		  Loading.Load(LoadingScene.Lobby);
		}else{
		ZPlayerPrefs.SetInt("Arena",0);
		PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
		}
	}

	void OnJoinedLobby()
	{
		print("join arena");
		PhotonNetwork.playerName = ZPlayerPrefs.GetString("Nick");
		ExitGames.Client.Photon.Hashtable h = new ExitGames.Client.Photon.Hashtable();
        h.Add("Ar", 2);
		int count = 8;
		PhotonNetwork.JoinRandomRoom(h,(byte)count);
		print(count);
		Loading.Load(LoadingScene.Arena);
	}

	
	void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		Debug.LogError(cause);
		failMenu.SetActive(true);
	}
	

	public void QuitApp()
	{
		Application.Quit();
	}
}
