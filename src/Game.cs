/*
 * Links the game scene's interface to the local player. It spawns that player at start, sends the
 * loot and boat buttons to the NetworkPlayer given by MyPlayerSearch, and fills the hp and food
 * bars. It also handles a delayed respawn, the kill message and a rewarded ad that refills food.
 * It handles leaving the room too: OnLeftRoom loads "Login" and OnConnectedToMaster sends the
 * client through Loading to the lobby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Game : Photon.MonoBehaviour {
    
    public Text[] playersNames;
    public Text[] playersStat;
    public List<PhotonView> playerList = new List<PhotonView>();

    private bool _isLeaving;
    public Transform[] spawnPoint;
    public Image hpBar;
    public Image foodBar;
    public GameObject tothemainMenu;
    public InventoryController inventory;

    public GameObject hngryrewbtn;

    /// <summary>
    /// Null until MyPlayerSearch is called. OnBoatPlayer, OnLootButton and a finished ad all need
    /// it set.
    /// </summary>
    private NetworkPlayer player;

    public GameObject lootButton;
    public GameObject crosshair;
    public GameObject comeCampfire;
    public GameObject[] icons;
    public GameObject boatButton;
    public Text killText;

    public Transform[] playerPoints;
    public Transform[] boatPoints;

    public Text roomName;

    public GameObject levaeScreen;

    /// <summary>
    /// level indexes both point arrays, so each array needs an entry at that index.
    /// </summary>
    public void BoatAndPlayerRe(Transform player, Transform boat, int level)
    {
        player.position = playerPoints[level].position;
        boat.position = boatPoints[level].position;
    }

    public void LoadLevel2(Transform player)
    {
        // The player moves to the second player point only in the "Game" scene.
        if (Application.loadedLevelName == "Game")
        {
            player.position = playerPoints[1].position;
        }
    }

    public void AddHungry()
    {
        // Does nothing unless the "rewardedVideo" placement is ready. The outcome arrives in
        // HandleShowResult.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void HungryBtn(bool on)
    {
        // When paidVersion is set, the reward button is never toggled.
        if (!inventory.paidVersion)
        {
            if (on)
            {
                hngryrewbtn.SetActive(true);
            }
            else
            {
                hngryrewbtn.SetActive(false);
            }
        }
    }

    void Start () {
        SpawnPlayer();
        //It's for Girl icons
        if (ZPlayerPrefs.GetInt("Girl") > 0)
        {
            // A positive "Girl" preference swaps in icons 1 and 3 for icons 0 and 2.
            icons[1].SetActive(true);
            icons[0].SetActive(false);

            icons[3].SetActive(true);
            icons[2].SetActive(false);
        }
    }

    public void Respawn(GameObject go)
    {
        StartCoroutine(Respawner(go));
    }

    // For Kill Message 
    public void OnKillText(string nickName)
    {
        killText.enabled = true;
        killText.text = "You have been killed by " + nickName;
    }

    public void OffKilText()
    {
        killText.enabled = false;
        killText.text = "You have been killed by ";
    }

    IEnumerator Respawner(GameObject go)
    {
        yield return new WaitForSeconds(3);
        // Integer Random.Range excludes its upper bound, so only spawnPoint[0] or spawnPoint[1] is
        // chosen.
        go.transform.position = spawnPoint[Random.Range(0, 2)].position;
        go.GetComponent<NetworkPlayer>().StarterHungry();
        // AllBuffered keeps this call for players who join later, so they also see the body shown.
        go.GetComponent<PhotonView>().RPC("OnShowBody", PhotonTargets.AllBuffered);
        go.GetComponent<PlayerMoveController>().enabled = true;
    }

    public void AddPNList(PhotonView pn)
    {
        playerList.Add(pn);
    }

    public void UpdateHpText(float hp)
    {
        // The bars treat 100 as full, so hp 75 gives a fill of 0.75.
        hpBar.fillAmount = hp / 100;
    }

    public void UpdateFoodText(float food)
    {
        foodBar.fillAmount = food / 100;
    }

    void Update()
    {
        if (_isLeaving)
        {
            PhotonNetwork.LeaveRoom();
        }
    }

    public void GoCampfire(bool isCamp)
    {
        if (isCamp)
        {
            comeCampfire.SetActive(false);
        }
        else
        {
            comeCampfire.SetActive(true);
        }
    }

    public void ComeBoat(bool isBoat)
    {
        if (isBoat)
        {
            boatButton.SetActive(true);
        }
        else
        {
            boatButton.SetActive(false);
        }
    }

    public void OnBoatPlayer()
    {
        player.Boat();
    }

    public void MyPlayerSearch(NetworkPlayer pl)
    {
        player = pl;
    }

    public void OnLootButton()
    {
        player.Loot();
    }

    void OnLeftRoom()
    {
        Application.LoadLevel("Login");
    }

    public void OnArenaButton()
    {
        levaeScreen.SetActive(true);

        // "Arena" is stored as 1 before the room is left.
        ZPlayerPrefs.SetInt("Arena", 1);
        PhotonNetwork.LeaveRoom();
    }

    void OnConnectedToMaster()
    {
        Loading.Load(LoadingScene.Lobby);
    }

    // Spawner. Sometimes PN have host.
    void SpawnPlayer()
    {
        // Uses the same two-point choice as respawning. Inside an online room Photon spawns the
        // player on every client, and otherwise the "Player" resource is instantiated locally.
        Transform point = spawnPoint[Random.Range(0, 2)];
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            PhotonNetwork.Instantiate("Player", point.position, point.rotation, 0);
        }
        else
        {
            Instantiate((GameObject)Resources.Load("Player"), point.position, point.rotation);
        }
    }

    public void OnOpenToTheMainMenu()
    {
        tothemainMenu.SetActive(true);
    }

    public void OnCloseToTheMainMenu()
    {
        tothemainMenu.SetActive(false);
    }

    public void OnMainMenu()
    {
        ZPlayerPrefs.SetInt("FiveSec", 1);
        levaeScreen.SetActive(true);
        // Sets the score back to 0 and stores "FiveSec" before leaving.
        PhotonNetwork.player.SetScore(0);
        PhotonNetwork.LeaveRoom();
    }

    // Add hungry for ads.
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Only a finished ad refills food to 100. A skipped or failed ad changes nothing.
                player.currFood = 100;
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
