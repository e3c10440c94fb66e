using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps up to maxBeasts beasts near the local player; a beast that dies or despawns frees its
/// place through BeastDeCount.
/// </summary>
public class SpawnController : MonoBehaviour {

    public int maxBeasts = 5;
    public float spawnRange = 30;
    public float spawnDelay = 5;

    private int beastCount;

    void Start()
    {
        StartCoroutine(Spawner());
    }

    IEnumerator Spawner()
    {
        while (true)
        {
            GameObject me = GameObject.Find("me");
            if (me != null && beastCount < maxBeasts)
            {
                Vector3 offset = new Vector3(Random.Range(-spawnRange, spawnRange), 0, Random.Range(-spawnRange, spawnRange));
                PhotonNetwork.Instantiate("Beast", me.transform.position + offset, Quaternion.identity, 0);
                beastCount++;
            }
            yield return new WaitForSeconds(spawnDelay);
        }
    }

    public void BeastDeCount()
    {
        beastCount--;
    }
}
