// Stand-in for Photon PUN (not Photon's code). The game's server runs inside this process: the
// master server, the lobby and the rooms with their players. Answers reach every active script of
// the loaded scene as Unity messages on the next frame, after any scene load. Other players live in
// other processes; AddPlayer and OpenRoom stand for them, and an RPC to them is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public enum PhotonTargets { All, Others, AllBuffered }

public enum DisconnectCause { ExceptionOnConnect }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public bool isVisible = true;
    public byte maxPlayers;
    public Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;
}

public class Room
{
    public string name;
    public bool visible;
    public byte maxPlayers;
    /// <summary>Only the properties listed for the lobby; random join filters on these.</summary>
    public Hashtable propertiesListedInLobby = new Hashtable();
    public readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastId;
}

public class PhotonPlayer
{
    public int ID = -1;
    public string name = string.Empty;
    private int score;

    public int GetScore()
    {
        return score;
    }

    public void SetScore(int newScore)
    {
        score = newScore;
    }
}

public class PhotonStream
{
    public bool isWriting;
    private readonly Queue<object> data = new Queue<object>();

    public void SendNext(object value)
    {
        data.Enqueue(value);
    }

    public object ReceiveNext()
    {
        return data.Dequeue();
    }
}

public class PhotonMessageInfo
{
}

public static class PhotonNetwork
{
    /// <summary>Whether the server can be reached; false makes connecting fail.</summary>
    public static bool serverUp = true;
    public static bool autoJoinLobby = true;
    public static bool offlineMode;
    public static bool connected;
    public static bool insideLobby;
    public static PhotonPlayer player = new PhotonPlayer();
    public static Room room;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    private static readonly List<Room> rooms = new List<Room>();

    public class NetworkingPeer
    {
        public bool OpJoinLobby(TypedLobby lobby)
        {
            Engine.Later(() =>
            {
                insideLobby = true;
                Engine.Broadcast("OnJoinedLobby");
            });
            return true;
        }
    }

    public static string playerName
    {
        get { return player.name; }
        set { player.name = value; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return room == null ? new[] { player } : room.players.ToArray(); }
    }

    public static bool isMasterClient
    {
        get { return offlineMode || room != null && room.players[0] == player; }
    }

    /// <summary>This player, when connected, and the players in all rooms.</summary>
    public static int countOfPlayers
    {
        get { return (connected ? 1 : 0) + rooms.Sum(r => r.players.Count(p => p != player)); }
    }

    /// <summary>A new server: no rooms, not connected.</summary>
    public static void Reset()
    {
        rooms.Clear();
        room = null;
        player = new PhotonPlayer();
        serverUp = autoJoinLobby = true;
        offlineMode = connected = insideLobby = false;
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected)
        {
            return false;
        }
        Engine.Later(() =>
        {
            if (!serverUp)
            {
                Engine.Broadcast("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                return;
            }
            connected = true;
            Engine.Broadcast("OnConnectedToMaster");
            if (autoJoinLobby)
            {
                networkingPeer.OpJoinLobby(TypedLobby.Default);
            }
        });
        return true;
    }

    public static void LoadLevel(string levelName)
    {
        Application.LoadLevel(levelName);
    }

    public static bool JoinRoom(string roomName)
    {
        Engine.Later(() =>
        {
            Room found = rooms.Find(r => r.name == roomName && r.players.Count < r.maxPlayers);
            if (found == null)
            {
                Engine.Broadcast("OnPhotonJoinRoomFailed", (object)new object[] { (short)32758, "Game does not exist" });
                return;
            }
            Enter(found);
        });
        return true;
    }

    /// <summary>Joins a visible room with room for one more, whose lobby properties hold all
    /// those expected and whose maxPlayers is the one asked.</summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        Engine.Later(() =>
        {
            Room found = rooms.Find(r => r.visible && r.maxPlayers == expectedMaxPlayers && r.players.Count < r.maxPlayers
                && expectedCustomRoomProperties.All(p => Equals(r.propertiesListedInLobby[p.Key], p.Value)));
            if (found == null)
            {
                Engine.Broadcast("OnPhotonRandomJoinFailed", (object)new object[] { (short)32760, "No match found" });
                return;
            }
            Enter(found);
        });
        return true;
    }

    /// <summary>A null name gets a new unique one; a taken name fails.</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Engine.Later(() =>
        {
            string name = roomName ?? Guid.NewGuid().ToString();
            if (rooms.Exists(r => r.name == name))
            {
                Engine.Broadcast("OnPhotonCreateRoomFailed", (object)new object[] { (short)32766, "A game with the specified id already exist." });
                return;
            }
            rooms.Add(NewRoom(name, roomOptions));
            Enter(rooms.Last());
        });
        return true;
    }

    static Room NewRoom(string name, RoomOptions options)
    {
        Room created = new Room { name = name, visible = options.isVisible, maxPlayers = options.maxPlayers };
        foreach (string key in options.customRoomPropertiesForLobby ?? new string[0])
        {
            created.propertiesListedInLobby[key] = options.customRoomProperties?[key];
        }
        return created;
    }

    static void Enter(Room joined)
    {
        room = joined;
        insideLobby = false;
        player.ID = ++joined.lastId;
        joined.players.Add(player);
        Engine.Broadcast("OnJoinedRoom");
    }

    /// <summary>A room closes when its last player leaves; the client is back on the master server
    /// a frame after OnLeftRoom.</summary>
    public static bool LeaveRoom()
    {
        Engine.Later(() =>
        {
            if (room != null)
            {
                room.players.Remove(player);
                if (room.players.Count == 0)
                {
                    rooms.Remove(room);
                }
                room = null;
                player.ID = -1;
            }
            Engine.Broadcast("OnLeftRoom");
            Engine.Later(() => Engine.Broadcast("OnConnectedToMaster"));
        });
        return true;
    }

    /// <summary>A copy of the Resources prefab, its PhotonView owned by this player.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        return InstantiateFor(player, prefabName, position, rotation);
    }

    static GameObject InstantiateFor(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        return Engine.Copy((GameObject)Resources.Load(prefabName), position, rotation, go => go.GetComponent<PhotonView>().owner = owner);
    }

    public static void Destroy(GameObject targetGo)
    {
        UnityEngine.Object.Destroy(targetGo);
    }

    /// <summary>Another player enters this player's room, as the server lets them, and their
    /// client instantiates their "Player" there.</summary>
    public static void AddPlayer(string name, int score)
    {
        if (room == null || room.players.Count >= room.maxPlayers)
        {
            Debug.Log(name + " cannot join: " + (room == null ? "there is no room" : "the room is full"));
            return;
        }
        PhotonPlayer other = new PhotonPlayer { ID = ++room.lastId, name = name };
        other.SetScore(score);
        room.players.Add(other);
        Engine.Later(() =>
        {
            Engine.Broadcast("OnPhotonPlayerConnected", other);
            InstantiateFor(other, "Player", new Vector3(), Quaternion.identity);
        });
    }

    /// <summary>Another player opens a world: a visible room of 8 with "Wd" listed for the lobby.</summary>
    public static void OpenRoom(string name)
    {
        Room opened = NewRoom(name, new RoomOptions { maxPlayers = 8, customRoomProperties = new Hashtable { { "Wd", 1 } }, customRoomPropertiesForLobby = new[] { "Wd" } });
        opened.players.Add(new PhotonPlayer { ID = ++opened.lastId, name = "host of " + name });
        rooms.Add(opened);
    }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>Null for a view that the scene holds; the master client controls those.</summary>
    public PhotonPlayer owner;

    public bool isMine
    {
        get { return owner == PhotonNetwork.player || owner == null && PhotonNetwork.isMasterClient; }
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (PhotonNetwork.room != null && PhotonNetwork.room.players.Count > 1)
        {
            Debug.Log("RPC " + methodName + " sent to the other players");
        }
        if (target != PhotonTargets.Others)
        {
            Run(methodName, parameters);
        }
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == PhotonNetwork.player)
        {
            Run(methodName, parameters);
            return;
        }
        Debug.Log("RPC " + methodName + " sent to " + targetPlayer.name + ": " + string.Join(", ", parameters));
    }

    void Run(string methodName, object[] parameters)
    {
        foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.IsDefined(typeof(PunRPC)))
            {
                m.Invoke(script, parameters);
            }
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}
