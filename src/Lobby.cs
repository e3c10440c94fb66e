/*
 * Runs the main menu: restores saved settings, nickname and character choice from ZPlayerPrefs at
 * startup, then sends the player into multiplayer rooms through PhotonNetwork and loads the next
 * scene. Update checks the nickname and room-name fields every frame while the matching input view
 * is open. Settings sliders are written back to ZPlayerPrefs only when the settings view closes.
 * The character choice is stored as the "Girl" flag and mirrored in which model and inventory icon
 * are active. Ads go through Unity Advertisements, and a finished rewarded video grants items
 * through the inventory.
 */
using SmartLocalization;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class Lobby : MonoBehaviour {

	private AudioSource audio;
	public string serverName;
	public GameObject restorePurBtn;
	public InventoryController inventory;
	// Use this for initialization
	void Awake ()
	{
		// Quality comes from the saved "VideoQ", which is 2 when nothing is saved. The slider is
		// set to match, so closing settings writes the same level back.
		QualitySettings.SetQualityLevel(ZPlayerPrefs.GetInt("VideoQ",2));
		videoS.value = ZPlayerPrefs.GetInt("VideoQ",2);
	}
	void Start ()
	{
		restorePurBtn.SetActive(false);
		audio = GetComponent<AudioSource>();
		Debug.Log("connect");

		audioS.value = ZPlayerPrefs.GetFloat("Audio",1f);
		sens.value = ZPlayerPrefs.GetFloat("Sens",0.5f);

		// "FirstRun" is 1 when nothing is saved, so a fresh install shows character creation and
		// turns on the nickname length check in Update. OnSaveNick sets it to 0.
		if(ZPlayerPrefs.GetInt("FirstRun",1)>0)
		{
			CreateCharacterField.SetActive(true);
			nicknameField.SetActive(false);
			enterName = true;
		}else{
			nicknameField.SetActive(true);
			nickname.text = ZPlayerPrefs.GetString("Nick");
			// "Girl" is 0 when nothing is saved, so the male model and icon 0 show by default.
			// InventoryIcons needs at least two entries: index 0 is the male icon and index 1 the
			// female icon.
			if(ZPlayerPrefs.GetInt("Girl")>0)
			{
				InventoryIcons[0].SetActive(false);
				InventoryIcons[1].SetActive(true);

				girlModel.SetActive(true);
				manModel.SetActive(false);

			}else{
				InventoryIcons[1].SetActive(false);
				InventoryIcons[0].SetActive(true);

				manModel.SetActive(true);
				girlModel.SetActive(false);
			}
			
			// The flag is set as soon as the prompt opens, so the rate view appears once, on the
			// first launch after a character exists.
			if(ZPlayerPrefs.GetInt("ShowRate",0)<1)
			{
				rateView.SetActive(true);
				ZPlayerPrefs.SetInt("ShowRate",1);
			}

		}

		// A nonzero "FiveSec" tries an ad at lobby start, still subject to ShowSimpleAd's
		// paid-version check.
		if(ZPlayerPrefs.GetInt("FiveSec",0)>0)
		{
			ShowSimpleAd();
		}
		print(PhotonNetwork.countOfPlayers + " player online");
	}

	public void OnRateUs()
	{
		rateView.SetActive(false);
		Application.OpenURL("market://details?id=com.example.heroessurvival");
	}
	public void OnCloseRateUs()
	{
		rateView.SetActive(false);
	}
	public GameObject rateView;
	public GameObject quitLayer;
	public GameObject settingsView;
	public Slider sens;
	public Slider audioS;
	public AudioController menuC;
	/// <summary>
	/// Set by OnOpenCreateField and cleared by OnCloseCreateField. It switches on the room-name
	/// check in Update.
	/// </summary>
	bool enterServerName;

	//------ServerListUI
	public GameObject serverList;
	public Button joinButton;
	public GameObject createField;
	public Button createButton;
	public Text createRoomName;
	public Toggle createPass;
	public GameObject searchField;
	public Text serachNameText;


	public void OnOpenServerList()
	{
		if(settingsView.activeInHierarchy)
		{
			OnCloseSettings();
		}

		serverList.SetActive(true);
	}
	public void OnCloseServerList()
	{
		serverList.SetActive(false);

		
	}
	public void OnProVersionButton()
	{
		Application.OpenURL("market://details?id=com.example.heroessurvivalfull");
	}
	public void OnVKButton()
	{
		Application.OpenURL("market://details?id=com.example.heroessurvival");

	}
	public void OnFaceBButton()
	{
		Application.OpenURL("market://details?id=com.example.heroessurvival");

	}

	//---------SettingUI-------------

	public Canvas inventoryCanvas;
	public Slider videoS;
	int qualityId;
	public GameObject[] InventoryIcons;


	//----Create Character---
	bool enterName;
	public GameObject CreateCharacterField;
	public Button saveNickBtn;
	public Text changeNameText;
	public Text nickname;
	public GameObject nicknameField;
	public GameObject clearCharacterPopup;
	public GameObject manModel,girlModel,manButton,girlButton;
	// Update is called once per frame

	void Update () {

		// A nickname must be 1 to 10 characters long. For example, 11 characters or 0 characters
		// disable the save button, and 5 characters enable it.
		if(enterName)
		{
			if(changeNameText.text.Length>10)
			{
				saveNickBtn.interactable = false;
			}else if(changeNameText.text.Length!=0){
				saveNickBtn.interactable = true;
			}else{
				saveNickBtn.interactable = false;
			}	
		}
		// The room name follows the same 1 to 10 character rule before CreateRoom can be pressed.
		if(enterServerName)
		{
			if(createRoomName.text.Length>10)
			{
				createButton.interactable = false;
			}else if(createRoomName.text.Length!=0){
				createButton.interactable = true;
			}else{
				createButton.interactable = false;
			}	
		}

		
	}

	/// <summary>
	/// The scene load is requested in the same call, right after the join request, with no check on
	/// whether the join succeeded.
	/// </summary>
	public void JoinRoom()
	{
		audio.Play();
		PhotonNetwork.playerName = nickname.text;
		PhotonNetwork.JoinRoom(serverName);
		Loading.Load(LoadingScene.Game);
	}
	public void SerachRoom()
	{
		audio.Play();
		PhotonNetwork.playerName = nickname.text;
		PhotonNetwork.JoinRoom(serachNameText.text);
		Loading.Load(LoadingScene.Game);

	}
	public void OnOpenSearchField()
	{
		audio.Play();
		searchField.SetActive(true);
	}
	public void OnCloseSearchField()
	{
		audio.Play();
		searchField.SetActive(false);
	}

	/// <summary>
	/// The random join filters on "Wd" = 1 with at most 8 players. These are the property and size
	/// CreateRoom sets, so rooms made there can be matched.
	/// </summary>
	public void JoinOrCreateRoom()
	{
		audio.Play();
		PhotonNetwork.playerName = nickname.text;

		Hashtable h = new Hashtable();
        h.Add("Wd", 1);		
		PhotonNetwork.JoinRandomRoom(h,8);

		Loading.Load(LoadingScene.Game);
	}

	public void OnOpenCreateField()
	{
		audio.Play();
		enterServerName = true;
		createField.SetActive(true);
	}
	public void OnCloseCreateField()
	{
		audio.Play();
		enterServerName = false;
		createField.SetActive(false);
	}

	
	

	public void CreateRoom()
	{
		PhotonNetwork.playerName = nickname.text;
		
		RoomOptions ro = new RoomOptions();
		// Listing "Wd" as a lobby property is what lets the JoinRandomRoom filter see it.
		ro.customRoomPropertiesForLobby = new string[]{"Wd"};
		ro.customRoomProperties = new Hashtable(){{ "Wd", 1 }};
		// When the password toggle is on, the room is hidden from random matching. It can then
		// only be reached by its exact name, through JoinRoom or SerachRoom.
		if(createPass.isOn)
		ro.isVisible = false;
		else ro.isVisible = true;
		ro.maxPlayers = 8;
	
		PhotonNetwork.CreateRoom(createRoomName.text,ro,TypedLobby.Default);

		Loading.Load(LoadingScene.Game);
	}

	/// <summary>
	/// Arena matching filters on "Ar" = 2. CreateRoom never sets that property, so this call never
	/// matches rooms created there.
	/// </summary>
	public void JoinOrCreateArena()
	{
		if(settingsView.activeInHierarchy)
		{
			OnCloseSettings();
		}
		audio.Play();
		PhotonNetwork.playerName = nickname.text;


		Hashtable h = new Hashtable();
        h.Add("Ar", 2);		
		PhotonNetwork.JoinRandomRoom(h,8);

		Loading.Load(LoadingScene.Arena);
	}

	//---------Подраздел Создание персонажа-----------

	public void OnChangeGirl()
	{
		audio.Play();
		manModel.SetActive(false);
		girlModel.SetActive(true);
		InventoryIcons[0].SetActive(false);
		InventoryIcons[1].SetActive(true);
		manButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("b_male");
		manButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200,200);
		girlButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("b_female-active");
		girlButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200,200);
		ZPlayerPrefs.SetInt("Girl",1);
	}
	public void OnChangeDude()
	{
		audio.Play();
		girlModel.SetActive(false);
		manModel.SetActive(true);
		InventoryIcons[0].SetActive(true);
		InventoryIcons[1].SetActive(false);
		manButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("b_male_active");
		manButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200,200);
		girlButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("b_female");
		girlButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200,200);

		ZPlayerPrefs.SetInt("Girl",0);
	}
	
	/// <summary>
	/// Copies the typed name into the nickname that later becomes the Photon player name. It also
	/// ends creation mode and clears "FirstRun" so later launches skip character creation.
	/// </summary>
	public void OnSaveNick()
	{
		audio.Play();
		OnOpenSettings();
		nickname.text = changeNameText.text;
		ZPlayerPrefs.SetString("Nick",changeNameText.text);
		enterName = false;
		CreateCharacterField.SetActive(false);
		nicknameField.SetActive(true);
		ZPlayerPrefs.SetInt("FirstRun",0);

	}

	public void OnClearCharacter()
	{
		audio.Play();
		clearCharacterPopup.SetActive(true);

	}
	public void CancelClearCharacter()
	{
		audio.Play();
		clearCharacterPopup.SetActive(false);
	}
	/// <summary>
	/// Sets the "Delete" flag, which nothing in this class reads, and then reloads the Lobby scene.
	/// </summary>
	public void ClearCharacter()//deleteSave
	{
		audio.Play();
		ZPlayerPrefs.SetInt("Delete",1);
		Loading.Load(LoadingScene.Lobby);
		
	}

	/// <summary>
	/// An ad is attempted before the confirmation layer opens. The app quits only through
	/// OnEnterQuit.
	/// </summary>
	public void OnQuitButton()
	{
		ShowSimpleAd();
		quitLayer.SetActive(true);

	}
	public void OnCancelQuit()
	{
		quitLayer.SetActive(false);
	}
	public void OnEnterQuit()
	{
		Application.Quit();
	}
	public void OnOpenSettings()
	{
		settingsView.SetActive(true);
		menuC.StartUpdateAudio();
	}
	/// <summary>
	/// Saves all three sliders and applies the quality level, cast to an int. Sens and Audio are
	/// stored here but not applied by this class.
	/// </summary>
	public void OnCloseSettings()
	{
		ZPlayerPrefs.SetInt("VideoQ",(int)videoS.value);
		ZPlayerPrefs.SetFloat("Sens",sens.value);
		ZPlayerPrefs.SetFloat("Audio",audioS.value);
		
		QualitySettings.SetQualityLevel((int)videoS.value);

		// Clears the flag on menuC that pairs with StartUpdateAudio, which OnOpenSettings calls.
		menuC.change = false;

		settingsView.SetActive(false);
	}
	public void OnOpenInventory()
	{
		audio.Play();
		inventoryCanvas.enabled = true;
	}
	public void OnCloseInventory()
	{
		audio.Play();
		inventoryCanvas.enabled = false;
	}
	public GameObject rewardView;

	public void OnOpenRewardView()
	{
		rewardView.SetActive(true);
	}
	public void OnCloseRewarView()
	{
		rewardView.SetActive(false);
	}

	/// <summary>
	/// Shows the "video" ad only for a non-paid inventory and only when that placement is ready.
	/// Otherwise nothing is shown and there is no retry.
	/// </summary>
	public void ShowSimpleAd()
	{
		if(!inventory.paidVersion)
		{
			if (Advertisement.IsReady("video"))
			{
				Advertisement.Show("video");
			}
		}
	}
	/// <summary>
	/// The reward is given in HandleShowResult, and only when the result is Finished.
	/// </summary>
	public void ShowAd()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}
	/// <summary>
	/// Grants 5 each of items 1, 2 and 3 and refreshes the slot at inventory.idSlotUpdate after
	/// each add. This is the same grant HandleShowResult gives for a finished ad.
	/// </summary>
	public void OnEndRewarded()
	{
		inventory.AddItem(1,5);
		inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
		inventory.AddItem(2,5);
		inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
		inventory.AddItem(3,5);
		inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
		rewardView.SetActive(false);


	}
	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
				Debug.Log ("The ad was successfully shown.");
				inventory.AddItem(1,5);
				inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
				inventory.AddItem(2,5);
				inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
				inventory.AddItem(3,5);
				inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
				rewardView.SetActive(false);
				break;
		// Skipped and failed ads only log a message, and no items are granted.
		case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
		case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
		}
	}
	
}
