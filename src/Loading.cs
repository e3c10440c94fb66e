/*
 * Routes clients through a "Loading" scene on the way to the lobby, world or arena. Load stores
 * the target in the static _nextScene, which survives scene changes, and then loads that scene.
 * Its Start joins the default lobby when the target is Lobby, and Photon callbacks then load
 * "Lobby", "Game" or "Arena". If a random room join fails inside the lobby, a new eight-player
 * room is created and tagged for the target.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour {

    private bool _isControllable;

    public GameObject notFound;

    public bool testRoom;

    static LoadingScene _nextScene { get; set; }

    void Start()
    {
        if (_nextScene == LoadingScene.Lobby)
        {
            PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);

            // A positive "Delete" preference wipes all stored preferences on the way to the lobby.
            if (ZPlayerPrefs.GetInt("Delete", 0, true) > 0)
            {
                ZPlayerPrefs.DeleteAll();
            }
        }

    }

    void OnJoinedLobby()
    {
        PhotonNetwork.LoadLevel("Lobby");
    }

    void OnJoinedRoom()
    {
        // Any target other than Game leads to the arena scene.
        if (_nextScene == LoadingScene.Game)
        {
            PhotonNetwork.LoadLevel("Game");
        }
        else
        {
            PhotonNetwork.LoadLevel("Arena");
        }
    }

    public static void Load(LoadingScene nextScene)
    {
        _nextScene = nextScene;
        PhotonNetwork.LoadLevel("Loading");
    }

    void OnPhotonCreateRoomFailed()
    {
        print("chek");
    }

    public void OnExitLobby()
    {
        PhotonNetwork.LoadLevel("Lobby");
    }

    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        notFound.SetActive(true);
    }

    void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        if (PhotonNetwork.insideLobby)
        {
            if (_nextScene == LoadingScene.Game)
            {
                print("create world");
                // The "Wd" or "Ar" property is listed for the lobby so that rooms can be told
                // apart there. A null room name lets the Photon server choose one.
                RoomOptions options = new RoomOptions() { customRoomPropertiesForLobby = new string[] { "Wd" } };

                options.customRoomProperties = new ExitGames.Client.Photon.Hashtable { { "Wd", 1 } };

                options.isVisible = true;
                options.maxPlayers = 8;

                PhotonNetwork.CreateRoom(null, options, TypedLobby.Default);
                return;
            }
            else
            {
                print("create arena");

                RoomOptions options = new RoomOptions() { customRoomPropertiesForLobby = new string[] { "Ar" } };

                options.customRoomProperties = new ExitGames.Client.Photon.Hashtable { { "Ar", 2 } };

                options.isVisible = true;
                options.maxPlayers = 8;

                PhotonNetwork.CreateRoom(null, options, TypedLobby.Default);
                return;
            }
        }
    }
}
