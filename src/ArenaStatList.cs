/*
 * Fills a fixed set of scoreboard rows from the Photon room's player list and keeps them current
 * while the panel is open. Start and UpdateList do the same rebuild. Each copies every network
 * player's ID, name and score into players and sorts them with comparer. It then writes a name and
 * score into row j and blanks any row past the player count. OnOpenStat shows the panel and starts
 * a coroutine that rebuilds once per fixed update until OnCloseStat clears open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArenaStatList : Photon.MonoBehaviour {

    /// <summary>
    /// Row j shows players[j] after sorting. Each row needs its own Text and at least two child
    /// Texts: child 0 takes the Photon score and child 1 the arena score.
    /// </summary>
    public GameObject[] playerNames;
    public GameObject statList;

    private bool open;
    private CompInv<Player> comparer = new CompInv<Player>();
    /// <summary>
    /// Rebuilt from PhotonNetwork.playerList on every refresh, so each entry is a snapshot that is
    /// never edited in place.
    /// </summary>
    public List<Player> players = new List<Player>();

    void Start()
    {
        foreach (PhotonPlayer playerinlist in PhotonNetwork.playerList)
        {
            players.Add(new Player(playerinlist.ID, playerinlist.name, playerinlist.GetScore()));
        }

         players.Sort(comparer);

        for (int j = 0; j < playerNames.Length; j++)
        {
            if (j < players.Count)
            {
                playerNames[j].GetComponent<Text>().text = players[j].name;
                playerNames[j].transform.GetChild(0).GetComponent<Text>().text = players[j].score.ToString();
                GameObject[] foundPlayers = GameObject.FindGameObjectsWithTag("Player");

                foreach (GameObject check in foundPlayers)
                {
                    // The arena column is matched by owner name, not by j. Every object tagged
                    // "Player" is compared with every listed player up to the row count, so
                    // players who share a name all get whichever match comes last.
                    for (int k = 0; k < players.Count && k < playerNames.Length; k++)
                    {
                        if (check.GetComponent<PhotonView>().owner.name == players[k].name)
                        {
                            playerNames[k].transform.GetChild(1).GetComponent<Text>().text = (int)check.GetComponent<NetworkPlayer>().ArenaScore + string.Empty;
                        }
                    }
                }
                
            }
            else
            {
                playerNames[j].GetComponent<Text>().text = string.Empty;
                playerNames[j].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                playerNames[j].transform.GetChild(1).GetComponent<Text>().text = string.Empty;
            }
        }
    }

     void UpdateList()
    {
        // Clearing first keeps the list from growing by the whole room on every fixed-update
        // refresh.
        players.Clear();

        foreach (PhotonPlayer playerinlist in PhotonNetwork.playerList)
        {
            players.Add(new Player(playerinlist.ID, playerinlist.name, playerinlist.GetScore()));
        }

        players.Sort(comparer);

        for (int j = 0; j < playerNames.Length; j++)
        {
            if (j < players.Count)
            {
                playerNames[j].GetComponent<Text>().text = players[j].name;
                playerNames[j].transform.GetChild(0).GetComponent<Text>().text = players[j].score.ToString();
                GameObject[] foundPlayers = GameObject.FindGameObjectsWithTag("Player");

                foreach (GameObject check in foundPlayers)
                {

                    for (int k = 0; k < players.Count && k < playerNames.Length; k++)
                    {
                        if (check.GetComponent<PhotonView>().owner.name == players[k].name)
                        {
                            playerNames[k].transform.GetChild(1).GetComponent<Text>().text = (int)check.GetComponent<NetworkPlayer>().ArenaScore + string.Empty;
                        }
                    }
                }

            }
            else
            {
                playerNames[j].GetComponent<Text>().text = string.Empty;
                playerNames[j].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
                playerNames[j].transform.GetChild(1).GetComponent<Text>().text = string.Empty;
            }
        }
    }

    public void OnOpenStat()
    {
        statList.SetActive(true);
        open = true;
        StartCoroutine(OpenUpdate());
    }

    /// <summary>
    /// OnCloseStat only clears open, and this loop sees that at its next check and ends without
    /// another rebuild.
    /// </summary>
    IEnumerator OpenUpdate()
    {
        while(open)
        {
            UpdateList();
            yield return new WaitForFixedUpdate();
        }
    }

    public void OnCloseStat()
    {
        statList.SetActive(false);
        open = false;
    }
}
