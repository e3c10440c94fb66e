/*
 * Runs one arena round in which a once-per-second countdown and a score counter race to end it,
 * and whichever finishes first shows a result panel. The endTime flag makes EndRound run only
 * once, from either TimeTick or UpdateScore. The panels show a rank derived from saved experience
 * along with the player's arena score. A rewarded ad can then double that score once and add it to
 * the saved points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class LocalInArenaTimer : MonoBehaviour {

    public GameObject levaeScreen;

    public Animator anim;

    /// <summary>
    /// Seconds left. It is decremented before being displayed, so the default of 100 first shows as
    /// 99.
    /// </summary>
    public int startTime = 100;

    public ArenaStatList list;

    public GameObject winLayer;
    public GameObject looseLayer;
    public Button x2Button;
    public Button x2ButtonWin;
    public Text pointsText;
    public Text rankText;
    public Text pointsTextWin;
    public Text rankTextWin;

    public Text timerText;
    public Text scoreText;

    public int currScore;

    public NetworkPlayer myPlayer;

    private bool endTime;

    /// <summary>
    /// Experience threshold for each rank, indexed by rank - 1. It must have at least as many
    /// entries as the highest saved rank.
    /// </summary>
    public int[] LevelSteps;

    void Start()
    {
        StartCoroutine(TimeTick());
        scoreText.text = currScore.ToString();
    }

    public void UpdateScore()
    {
        currScore++;
        scoreText.text = currScore.ToString();
        // Reaching exactly 10 ends the round as a win. Later increments do not call EndRound again
        // because endTime is already set.
        if(currScore == 10 && !endTime)
        {
            endTime = true;
            EndRound(false);
        }
    }

    IEnumerator TimeTick()
    {
        // Checked only when the coroutine wakes, so after UpdateScore ends the round the loop
        // stops at its next tick without reaching EndRound.
        while (!endTime)
        {
            startTime--;
            timerText.text = startTime.ToString();
            if (startTime == 0)
            {
                endTime = true;
                EndRound(true);
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// True selects the lose panel, reached when time runs out, and false selects the win panel,
    /// reached at ten points.
    /// </summary>
    private void EndRound(bool lose)
    {
        if (lose)
        {
            looseLayer.SetActive(true);
            float exp = ZPlayerPrefs.GetFloat("Exp");
            // Rank is stored as a float and defaults to 1, so rank 1 compares against
            // LevelSteps[0]. For example, with Rank 3, LevelSteps[2] = 500 and Exp 600, the panel
            // shows 4 and fires the Up trigger; the saved rank itself is not changed here.
            if (exp >= LevelSteps[(int)ZPlayerPrefs.GetFloat("Rank", 1) - 1])
            {
                Debug.LogWarning("chek");
                anim.SetTrigger("Up");
                rankText.text = "" + (ZPlayerPrefs.GetFloat("Rank", 1) + 1);
            }
            else
            {
                Debug.LogWarning("nechek");
                rankText.text = ZPlayerPrefs.GetFloat("Rank",1).ToString();
            }
            pointsText.text = myPlayer.ArenaScore.ToString();
            
        }
        else
        {
            winLayer.SetActive(true);
            float exp = ZPlayerPrefs.GetFloat("Exp");
            if (exp >= LevelSteps[(int)ZPlayerPrefs.GetFloat("Rank", 1) - 1])
            {
                Debug.LogWarning("chek");
                anim.SetTrigger("Up");
                rankTextWin.text = "" + (ZPlayerPrefs.GetFloat("Rank", 1) + 1);
            }
            else
            {
                rankTextWin.text = ZPlayerPrefs.GetFloat("Rank", 1).ToString();
            }
            pointsTextWin.text = myPlayer.ArenaScore.ToString();
        }
    }

    public void RestartArena()
    {
        levaeScreen.SetActive(true);
        // Stores Arena as 1 and clears the network score before leaving the room.
        ZPlayerPrefs.SetInt("Arena",1);
        PhotonNetwork.player.SetScore(0);
        PhotonNetwork.LeaveRoom();
    }

    public void ShowAd()
    {
        // Nothing happens if no ad is ready; otherwise the result arrives in HandleShowResult.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void OnFinishRew()
    {
        x2Button.interactable = false;
        x2ButtonWin.interactable = false;
        // Doubles the arena score and adds the doubled total to the saved Points. Both x2 buttons
        // are disabled so the doubling cannot be repeated from them.
        myPlayer.ArenaScore = myPlayer.ArenaScore * 2;
        // The score is cast to int before it is added here, whereas the ad callback adds the float
        // value.
        ZPlayerPrefs.SetFloat("Points", ZPlayerPrefs.GetFloat("Points") + (int)myPlayer.ArenaScore);
        pointsTextWin.text = myPlayer.ArenaScore.ToString();
        pointsText.text = myPlayer.ArenaScore.ToString();
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                x2Button.interactable = false;
                x2ButtonWin.interactable = false;
                myPlayer.ArenaScore = myPlayer.ArenaScore * 2;
                ZPlayerPrefs.SetFloat("Points", ZPlayerPrefs.GetFloat("Points") + myPlayer.ArenaScore);
                pointsTextWin.text = ((int)myPlayer.ArenaScore) + "";
                pointsText.text = ((int)myPlayer.ArenaScore) + "";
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
