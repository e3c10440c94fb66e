/*
 * Switches the HUD between the main canvas and the inventory canvas, pages between inventory tabs,
 * and runs a free gift cycle. After a 180-second wait the gift button appears. The gift is granted
 * either directly through Reward or after a finished rewarded ad; both add five each of items 1, 2
 * and 3 and restart the wait. The paid version never starts the first wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;

public class MainCanvas : MonoBehaviour 
{
    private Canvas mainCan;
    public HotBar bar;
    public Canvas inventoryCanvas;
    public GameObject[] inventoryButtons;
    public GameObject[] inventoryLayers;

    public GameObject giftButton;
    public GameObject giftLayer;

    public InventoryController inventory;
    public Joystick stick;

    /// <summary>
    /// Index of the inventory tab currently shown. It starts at 0, so tab 0 is treated as the open
    /// one until the first change.
    /// </summary>
    private int idLayer;

	void Start () 
	{
		mainCan = GetComponent<Canvas>();
        if (!inventory.paidVersion)
        {
            StartCoroutine(TimerForBonus());  
        }       
	}

    void Update () 
    {
        if (Input.GetKeyDown(KeyCode.I)) {
            OnInventoryOpen(); 
        }     
    }

    public void OnInventoryOpen()
    {
        // Multi-touch stays off while the inventory is open and is turned back on when it closes.
        Input.multiTouchEnabled = false;
        mainCan.enabled = false;
        bar.OnCloseHotForInventory();
        inventoryCanvas.enabled = true;
    }

    public void OnInventoryClose()
    {
        // Resets the joystick through its OnUp handler before the main canvas is shown again.
        stick.OnUp();
        Input.multiTouchEnabled = true;
        mainCan.enabled = true;
        inventoryCanvas.enabled = false;
    }

    public void OnChangeLayer(int id)
    {
        inventoryLayers[idLayer].SetActive(false);
        // The previous tab button shrinks back to 200 by 200 and the chosen one grows to 250 by
        // 250, marking the active tab.
        inventoryButtons[idLayer].GetComponent<RectTransform>().sizeDelta = new Vector2(200,200);
        idLayer = id;
        inventoryButtons[id].GetComponent<RectTransform>().sizeDelta = new Vector2(250, 250);
        inventoryLayers[id].SetActive(true);
    }

    public void OnOpenGift()
    {
        giftButton.SetActive(false);
        giftLayer.SetActive(true);
    }
    public void OnCloseGiftLayer()
    {
        giftLayer.SetActive(false);
        StartCoroutine(TimerForBonus());
    }

    IEnumerator TimerForBonus()
    { 
        // Each call shows the gift button once after 180 seconds; closing the gift layer and both
        // reward paths each start a new wait.
        yield return new WaitForSeconds(180f);
        giftButton.SetActive(true);
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void Reward()
    {
        // Items 1, 2 and 3 are wood, metall and stone in the item catalogue. After each AddItem,
        // the slot named by idSlotUpdate is refreshed.
        inventory.AddItem(1, 5);
        inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
        inventory.AddItem(2, 5);
        inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
        inventory.AddItem(3, 5);
        inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();

        giftButton.SetActive(false);
        giftLayer.SetActive(false);
        StartCoroutine(TimerForBonus());
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Grants the same items as Reward, but leaves the gift layer as it is.
                inventory.AddItem(1, 5);
                inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
                inventory.AddItem(2, 5);
                inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
                inventory.AddItem(3, 5);
                inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();

                giftButton.SetActive(false);
                StartCoroutine(TimerForBonus());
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
