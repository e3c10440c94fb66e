/*
 * Holds a building's type and list id. SetId tells the other clients to spawn a copy, then
 * registers this object locally.
 */
using UnityEngine;

public class BuildingId : MonoBehaviour {

    public int id;
    public int type;

	void Start () {
		
	}
	
    // Set id to inventoryController
	public void SetId()
    {
        GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<PhotonView>().RPC("OnBuilding", PhotonTargets.Others, type, transform.position, transform.eulerAngles);
        GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<BuildingController>().OnMeBuilding(type, transform.position, transform.eulerAngles, this);
    }
}
