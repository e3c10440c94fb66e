/*
 * Runs a networked creature. Only the Photon owner turns the NavMeshAgent on, so wandering,
 * chasing, hit-point loss and despawning run on one client, and the others receive currHp through
 * OnPhotonSerializeView. Start launches two coroutines. CheckPlayerCount refreshes the shared
 * players array every 10 seconds and removes the creature when nobody is near. OverlapChase reads
 * that array every fixed update and makes type 0 flee and types 1 and 2 chase. Update walks an
 * idle creature between random points from searchPath, and the run flag passes control between
 * wandering and chasing or fleeing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BeastController : Photon.MonoBehaviour {

    // Sound of a hit
    private AudioSource audio;

    private NavMeshAgent navAgent;
    private Animator anim;
    public float maxHp;
    public float currHp;

    public float Damage;
    public int beastType; //0 - bandit, 1 - berserk, 2 - beast, 3 - wolf, 4 - bear

    public float walkSpeed;
    public float runSpeed; //80 - person speed

    /// <summary>
    /// Photon IDs passed as who to OnDamageReceived, each kept once.
    /// </summary>
    public List<int> asists = new List<int>();
    public bool isDie;
    private bool run; //For bandit

    private CapsuleCollider capsule;
    /// <summary>
    /// Filled only by CheckPlayerCount. OverlapChase reads it and skips entries destroyed since the
    /// last refresh.
    /// </summary>
    private GameObject[] players;

    // For random pathes
    public GameObject waypointer;
    private bool playerNear;
    private bool knownAttacker;

    public float rayDistance;
    /// <summary>
    /// searchWay true means randomPath holds a usable point. timer counts down the pause at that
    /// point before searchWay is cleared and a new point is sought.
    /// </summary>
    private Vector3 randomPath;
    private float timer;
    private bool searchWay;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        audio = GetComponent<AudioSource>();
        capsule = GetComponent<CapsuleCollider>();
        navAgent = GetComponent<NavMeshAgent>();

        // Only the owning client starts at full hit points and turns the agent on. Start and
        // Update do nothing on a client where the agent is off.
        if (photonView.isMine)
        {
            currHp = maxHp;
            navAgent.enabled = true;
        }
        else
        {
        }
    }

    void Start () {
        // Stop everything after this if the IA was off
        if (navAgent.enabled)
        {
            // This coroutine runs up to its first yield inside StartCoroutine, so players is
            // already filled when OverlapChase first reads it.
            StartCoroutine(CheckPlayerCount());

            if (beastType == 0)
            {
                // Type 0 reacts to players within 5 units, every other type within 15.
                StartCoroutine(OverlapChase(5));
            }
            else
            {
                StartCoroutine(OverlapChase(15));
            }
            
        }
	}

    IEnumerator CheckPlayerCount()
    {

        while (true)
        {
            players = GameObject.FindGameObjectsWithTag("Player");

            // The flag ends true if any player is within 65 units and false if every check fails.
            // With no tagged players the loop never runs and the flag keeps its previous value.
            for (int i = 0; i < players.Length; i++)
            {
                if (Vector3.Distance(transform.position, players[i].transform.position) < 65)
                {
                    playerNear = true;
                    break;
                }

                playerNear = false;
            }

            // Removal is skipped for a dead creature, whose corpse DestroyCorpse removes, and
            // while the local "me" player has ontheBoat set.
            if (playerNear == false && !isDie && !GameObject.Find("me").GetComponent<NetworkPlayer>().ontheBoat)
            {
                PhotonNetwork.Destroy(gameObject);
                GameObject.Find("me").GetComponent<NetworkPlayer>().spawnController.BeastDeCount();
            }

            yield return new WaitForSeconds(10);
        }
    }

	void Update () {
        // Stop everything after this if the IA was off
        if (navAgent.enabled)
        {
            // Types 0 to 2 wander only while run is false. Other types get no wandering here.
            if (beastType == 0)
            {
                if (!run)
                {
                    Path();
                }
            }
            else if (beastType == 1)
            {
                if (!run)
                {
                    BeastyPath();
                }
            }
            else if (beastType == 2)
            {
                if (!run)
                {
                    BeastyPath();
                }
            }
        }
    }

    [PunRPC]
    public void OnDamageReceived(float damage, int who)
    {
        if (isDie)
        {
            return;
        }

        // Linear scan of asists, so a repeat attacker is not added a second time.
        knownAttacker = false;
        for (int i = 0; i < asists.Count; i++)
        {
            if (who == asists[i])
            {
                knownAttacker = true;
            }
        }

        audio.Play();

        if(!knownAttacker)
        {
            asists.Add(who);
        }
        

        // Only the owner lowers currHp. Other clients get the new value from the stream, so the
        // death check below sees the replicated value.
        if (photonView.isMine)
        {
            currHp -= damage;
        }

        // Every client that gets here runs the death steps, and isDie makes later hits return at
        // the top, so they happen once per client. A trigger capsule and a disabled agent stop
        // collisions, wandering and fleeing, and Chase checks isDie.
        if (currHp <= 0)
        {
            StartCoroutine(DestroyCorpse());

            isDie = true;
            capsule.isTrigger = true;
            anim.SetTrigger("Death");

            navAgent.enabled = false;
            if (photonView.isMine)
            {
                // Only the owner reports the loss, so each death is counted once.
                GameObject.Find("me").GetComponent<NetworkPlayer>().spawnController.BeastDeCount();
            }
        }
    }

    IEnumerator DestroyCorpse()
    {
        // Each client removes its own copy of the corpse 30 seconds after death.
        yield return new WaitForSeconds(30);

        Destroy(gameObject);
    }

    /// <summary>
    /// Setting timer to 0 makes Path drop the point as soon as it is reached, with no pause.
    /// Setting run then stops Update from calling Path, so the creature keeps its current
    /// destination at run speed until OverlapChase finds nobody in range.
    /// </summary>
    void OutRun()
    {
        timer = 0;
        Path();
        navAgent.speed = runSpeed;
        run = true;
    }

    /// <summary>
    /// Called every fixed update while a player is in range, so the destination follows the target.
    /// With several players in range, the later one in players wins that tick.
    /// </summary>
    void Chase(Transform target)
    {
        if (!isDie)
        {
            navAgent.speed = runSpeed;
            navAgent.SetDestination(target.position);
          
            run = true;
            anim.SetBool("Run", true);

            Attack();
        }
    }

    IEnumerator OverlapChase(float range)
    {
        // Stop everything after this if the IA was off
        if (navAgent.enabled)
        {
            while (true)
            {
                bool inRange = false;
                // Every player in range triggers the reaction, not only the nearest one.
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null)
                    {
                        if (Vector3.Distance(transform.position, players[i].transform.position) < range)
                        {
                            inRange = true;
                            if (beastType == 0)
                            {
                                OutRun();
                            }
                            else
                            {
                                if (beastType == 1)
                                {
                                    // Type 1 ignores players until it has taken damage and currHp
                                    // falls below maxHp.
                                    if (currHp < maxHp)
                                    {
                                        Chase(players[i].transform);
                                    }
                                }
                                else if (beastType == 2)
                                {
                                    Chase(players[i].transform);
                                }
                            }
                        }
                    }
                }

                // With nobody in range, run is cleared so that Update resumes wandering.
                if (!inRange)
                {
                    anim.SetBool("Run", false);
                    run = false;
                }

                yield return new WaitForFixedUpdate();
            }
        }
    }

    void Attack()
    {
        RaycastHit hit;

        // Any collider straight ahead within rayDistance starts the attack animation, player or
        // not. The damage itself comes from BeastAttack.
        if(Physics.Raycast(transform.position, transform.forward, out hit, rayDistance))
        {
            //Damage
            anim.SetBool("Attack", true);
            anim.SetBool("Run", false);
        }
    }

    // For making a damage
    public void BeastAttack()
    {
        RaycastHit hit;

        // The ray starts about two thirds of a unit above the pivot (Vector3.up / 1.5). Only
        // colliders tagged "Player" get the damage RPC, sent to all clients. The Attack flag is
        // cleared whether or not anything was hit.
        if (Physics.Raycast(transform.position + Vector3.up/1.5f, transform.forward, out hit, rayDistance))
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.collider.GetComponent<PhotonView>().RPC("OnDmgReceived", PhotonTargets.All, Damage, 100);
            }
        }

        //Damage
        anim.SetBool("Attack", false);
    }

    void Idle()
    {
        // Idle
    }

    void Path()
    {
        // Stop everything after this if the IA was off
        if (navAgent.enabled)
        {
            //Check if destination not setted
            if (!searchWay)
            {
                searchPath();
            }
            else
            {
                if (!run)
                {
                    anim.SetBool("Walk", true);
                }
                else
                {
                    anim.SetBool("Run", true);
                }

                // The destination is set again every frame while searchWay holds.
                navAgent.destination = randomPath;

                // Within 1.05 units the creature stops and counts timer down by frame time. At
                // zero, searchWay clears and the next call picks a new point, so a timer of 8
                // means about 8 seconds of standing still.
                if (navAgent.remainingDistance < 1.05f)
                {
                    if (!run)
                    {
                        anim.SetBool("Walk", false);
                    }
                    else
                    {

                    }

                    timer -= Time.deltaTime;

                    if (timer <= 0)
                    {
                        searchWay = false;
                    }
                }
            }
        }
    }

   void BeastyPath()
    {
        // Stop everything after this if the IA was off
        if (navAgent.enabled)
        {
            //Check if destination not setted
            if (!searchWay)
            {
                searchPath();
            }
            else
            {
                anim.SetBool("Walk", true);

                navAgent.destination = randomPath;

                // Same as Path except that arrival is at 3.05 units and only the walk animation is
                // used.
                if (navAgent.remainingDistance < 3.05f)
                {
                    anim.SetBool("Walk", false);

                    timer -= Time.deltaTime;

                    if (timer <= 0)
                    {
                        searchWay = false;
                    }
                }
            }
        }
    }

    void searchPath()
    {
        // Search random position
        navAgent.speed = walkSpeed;
        // The pause at each point lasts between 6 and 12 seconds.
        timer = UnityEngine.Random.Range(6f, 12f);
        // Set random point
        float x = UnityEngine.Random.Range(-10f, 10f);
        float z = UnityEngine.Random.Range(-10f, 10f);

        // localPosition is relative to the waypointer's parent, or the world if it has none. For x
        // = 4 and z = -7 the probe sits at local (4, 20, -7).
        waypointer.transform.localPosition = new Vector3(x, 20, z);

        //Check for point
        RaycastHit hit;
        if (Physics.Raycast(waypointer.transform.position, Vector3.down, out hit))
        {
            // A point counts only if the ray lands on a collider tagged "Arena" and a NavMesh
            // position lies within 1 unit of it. Otherwise searchWay stays false and the next
            // frame tries again.
            if (hit.collider.CompareTag("Arena"))
            {
                NavMeshHit navhit;
                if (NavMesh.SamplePosition(hit.point,out navhit, 1.0f, 1))
                {
                    randomPath = navhit.position;

                    searchWay = true;
                }
            }
        }
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The owner writes currHp and every other client reads it back in the same order. The cast
        // expects a float to have been sent.
        if (stream.isWriting)
        {
            stream.SendNext(currHp);
        }
        else
        {
            currHp = (float)stream.ReceiveNext();
        }
    }
}
