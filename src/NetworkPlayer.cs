using UnityEngine;

/// <summary>
/// The player's networked object: health, hunger, death and respawn, the boat and looting. The
/// local player's object is named "me" and hands itself to the scene's Game and arena timer.
/// </summary>
public class NetworkPlayer : Photon.MonoBehaviour {

    public float ArenaScore;
    public bool ontheBoat;
    public SpawnController spawnController;

    public float currHp = 100;
    public float currFood;
    public float hungrySpeed = 0.5f; // food lost a second
    public float lootDistance = 3;
    public GameObject body;

    private Game game;
    private bool hungry;

    void Awake()
    {
        game = FindObjectOfType<Game>();

        if (photonView.isMine)
        {
            gameObject.name = "me";
            game.MyPlayerSearch(this);
            game.AddPNList(photonView);
            LocalInArenaTimer timer = FindObjectOfType<LocalInArenaTimer>();
            if (timer != null)
            {
                timer.myPlayer = this;
            }
            spawnController = FindObjectOfType<SpawnController>();
            StarterHungry();
        }
    }

    void Update()
    {
        if (hungry)
        {
            if (currFood > 0)
            {
                currFood -= hungrySpeed * Time.deltaTime;
            }
            game.UpdateFoodText(currFood);
            game.HungryBtn(currFood <= 0);
        }
    }

    // Food back to full, then falling over time.
    public void StarterHungry()
    {
        currFood = 100;
        hungry = true;
        game.UpdateFoodText(currFood);
    }

    // who is the attacker's player ID, or 100 for a beast.
    [PunRPC]
    public void OnDmgReceived(float damage, int who)
    {
        if (currHp <= 0)
        {
            return;
        }

        currHp -= damage;
        if (currHp <= 0)
        {
            body.SetActive(false);
        }

        if (photonView.isMine)
        {
            game.UpdateHpText(currHp);
            if (currHp <= 0)
            {
                hungry = false;
                GetComponent<PlayerMoveController>().enabled = false;
                string killer = "beast";
                foreach (PhotonPlayer p in PhotonNetwork.playerList)
                {
                    if (who != 100 && p.ID == who)
                    {
                        killer = p.name;
                    }
                }
                game.OnKillText(killer);
                game.Respawn(gameObject);
            }
        }
    }

    [PunRPC]
    public void OnShowBody()
    {
        currHp = 100;
        body.SetActive(true);
        if (photonView.isMine)
        {
            game.UpdateHpText(currHp);
            game.OffKilText();
        }
    }

    // On or off the boat.
    public void Boat()
    {
        ontheBoat = !ontheBoat;
    }

    // A dead beast within reach gives raw meat, and its body goes.
    public void Loot()
    {
        foreach (GameObject beast in GameObject.FindGameObjectsWithTag("Beast"))
        {
            if (beast.GetComponent<BeastController>().isDie && Vector3.Distance(transform.position, beast.transform.position) < lootDistance)
            {
                game.inventory.AddItem(5, 1);
                game.inventory.Slots[game.inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
                PhotonNetwork.Destroy(beast);
                return;
            }
        }
    }
}
