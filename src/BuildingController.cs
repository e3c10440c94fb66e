/*
 * Keeps a list of placed buildings and gives each an id equal to its index in that list. Remote
 * placements arrive through the OnBuilding RPC, which spawns a copy, and local ones come through
 * OnMeBuilding. When a player joins, the master client replays every listed building to that
 * player alone, one RPC per fixed update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingController : Photon.MonoBehaviour {

    public int BuildingCount; //idManager

    public GameObject[] types;

    public List<BuildingId> _buildings = new List<BuildingId>();

    void Awake()
    {

    }

    [PunRPC]
    public void OnBuilding(int type, Vector3 pos, Vector3 rot)
    {
        // A type index outside the types array is dropped without spawning anything.
        if (type < 0 || type >= types.Length)
        {
            return;
        }

        //Спавн объекта
        GameObject _go = Instantiate(types[type], pos, Quaternion.Euler(rot));

        _go.transform.SendMessage("DisableComponent");
        _buildings.Add(_go.GetComponent<BuildingId>());
        // BuildingCount must equal _buildings.Count before the Add, so the new entry lands at
        // index BuildingCount. For example, the third building gets index and id 2.
        _buildings[BuildingCount].id = BuildingCount;
        BuildingCount++;
    }

    /// <summary>
    /// type, pos and rot go unused here, and the existing local object is registered as it is.
    /// </summary>
    public void OnMeBuilding(int type, Vector3 pos, Vector3 rot, BuildingId building)
    {
        _buildings.Add(building);
        _buildings[BuildingCount].id = BuildingCount;
        BuildingCount++;
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
            StartCoroutine(SendBuildings(newPlayer));
        }
    }

    IEnumerator SendBuildings(PhotonPlayer target)
    {
        for (int i = 0; i < _buildings.Count; i++)
        {
            photonView.RPC("OnBuilding", target, _buildings[i].type, _buildings[i].transform.position, _buildings[i].transform.eulerAngles);
            print("Build: " + _buildings[i].type + " ; " + _buildings[i].transform.position + " pos. " + _buildings[i].transform.eulerAngles + " rot.");
            yield return new WaitForFixedUpdate();
        }
    }
}
