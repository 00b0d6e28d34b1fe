/*
 * Drives a vehicle selection screen where the player browses tools, buys variants with coins,
 * equips one per category and starts the game. Every tool has a global index i_CurrentTool laid
 * out as tractors 0-2, mini trucks 3-4, plowers 5-7, seeders 8-10, trailers 11-13, wheat
 * harvesters 14-16 and corn harvesters 17-19, and each category subtracts its start to get a local
 * variant index. Taps arrive by raycast or by name through OnButtonClick. Navigation changes the
 * index and then runs a shutter cycle that refreshes mTag, the title, the visible model and the
 * buy button while touch is off. Ownership lives in PlayerPrefs strings of 0/1 digits mirrored
 * into int arrays, and coins live in the sCoinsAvaliable key, cached in i_AvalaiableCoin.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleSelectionManager : MonoBehaviour {
public bool isShopPage = false;
/// <summary>
/// Set in Awake; a later instance, such as one from a reloaded scene, overwrites it.
/// </summary>
public static VehicleSelectionManager Instance;
public GameObject ShopPage,StorePage;
/// <summary>
/// Static, so it survives scene reloads within a session. Starting at 3 lets the first
/// ShowDiscountPopUp call pass the %3 test, and after that every third call passes (counts 6, 9,
/// ...).
/// </summary>
static int DiscountCount = 3;
public GameObject DiscountPopUpObj,Videos_5;

void Awake(){
	// Coins are cached here and refreshed by UpdateCoinCount. Purchases compare against this
	// cache, not against PlayerPrefs directly.
	i_AvalaiableCoin = (PlayerPrefs.GetInt (GlobalVariables.sCoinsAvaliable));
		Instance = this;
		GlobalVariables.mGameScene = eCURRENTSCENE._01_VEHICLE_SELECTION_SCENE;
		// Must run before EnableNextAndPreviousButton, which treats i_TotalTools - 1 as the last
		// index. For example, counts 3,2,3,3,3,3,3 give a total of 20 and a last index of 19.
		i_TotalTools = mi_TotalHarvester_Wheat + mi_TotalHarvester_Corn + mi_TotalPlower + mi_TotalMiniTruck + mi_TotalSeeder + mi_TotalTractor+mi_TotalTrailor;
		// Loads the ownership arrays and selections first, because the button and visibility calls
		// below index those arrays with i_CurrentTool, which is 0 at start.
		SetDataOnAwake();
		EnableNextAndPreviousButton();
		SetButtonVisibility();
		UpdateCoinCount();
		Debug.Log("Current Level: " + GlobalVariables.iCurrentLevel);
}

void Start(){
		// Fades the camera in from fully covered over 0.75 seconds, using the serialized fade
		// texture.
		iTween.CameraFadeAdd(_CameraFadeTexture);
		iTween.CameraFadeFrom (1, 0.75f);
		Invoke ("DelayForVideoCanvas",1.0f);
		ChangeFielOfView ();
		// CheckLevelsAreUnlockedOnStart reapplies a full unlock when the sUnlockAllVehicles flag
		// is set, so the achievement checks below see the final ownership state.
		CheckAllVehiclesAreEnabled ();
		CheckLevelsAreUnlockedOnStart ();
		CheckForLevelUnlockPopUP ();
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Vehicles);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Plowers);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Seeders);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_CornHarvesters);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_WheatHarvesters);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Trailers);
		// Deferred 2 seconds so it runs after the fade-in and after the 1-second video canvas
		// delay.
		Invoke ("ShowDiscountPopUp",2.0f);
}

	/// <summary>
	/// Shows the popup only when the Discount and GotUnlockAllVehLevels keys are 0 (GetInt also
	/// returns 0 for a missing key), AdsManager reports a discount, and the static counter is a
	/// multiple of 3. The counter advances on every call whether or not the popup shows, so within
	/// one session it can appear on the 1st, 4th and 7th visit.
	/// </summary>
	public void ShowDiscountPopUp(){
		if (PlayerPrefs.GetInt("Discount") == 0 && PlayerPrefs.GetInt ("GotUnlockAllVehLevels") == 0 && AdsManager.Instance.isDiscountOn && DiscountCount%3 == 0) {
			DiscountPopUpObj.SetActive (true);
		}
		DiscountCount++;
	}

private void DelayForVideoCanvas()
{
		// Keeps the video canvas hidden while the loaded scene is IntroScene. This is also the
		// delayed call that brings the canvas back after each shutter cycle.
		if (Application.loadedLevelName != "IntroScene") {
			VideoCanvas.SetActive(true);
		}
}
public void WatchVideoEarnCash(){
		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
}
    public void FiveVid()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.Unlock);
    }

    /// <summary>
    /// Adds one to a visit counter in PlayerPrefs, but only once more than 2 levels are unlocked.
    /// The unlock popup is closed here in every case.
    /// </summary>
    void CheckForLevelUnlockPopUP()
{
	int _totalCount=PlayerPrefs.GetInt("Farming_VehicleSelectionPage");
	if(PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels)>2){
		
		_totalCount=_totalCount+1;
	}
	PlayerPrefs.SetInt("Farming_VehicleSelectionPage",_totalCount);
	isUnlockPopup=false;
	_VehicleUnlockPopUp.SetActive(false);
	_UI.SetActive(true);
}
void OnYesClick(){
	CloseUnlockPopup();
}

void OnNoclick(){
	CloseUnlockPopup();
}

void CloseUnlockPopup(){
	isUnlockPopup = false;
	_VehicleUnlockPopUp.SetActive (false);
	_UI.SetActive (true);
}


/// <summary>
/// Letterboxes the camera to a 1.6 aspect. At 4:3 (1.333), scalewidth is 0.1667, giving a viewport
/// that starts at y 0.083 with height 0.833. At 16:9 (1.778), scalewidth is -0.111, so the rect
/// starts at y -0.056 with height 1.111. Called every frame from Update, so size changes are picked
/// up.
/// </summary>
void ChangeFielOfView(){


		if(_camera == null){
			_camera= Camera.main;
		}
		float windowaspect = (float)Screen.width / (float)Screen.height;
		float scalewidth = 1f - (windowaspect / 1.6f);
		
		
		
		_camera.rect = new Rect(0f, scalewidth / 2f, 1f, 1f-scalewidth);
}

/// <summary>
/// Each Selected* key is written as 1 only when missing. The in-memory selections are then copied
/// from GlobalVariables, not from these keys.
/// </summary>
private void SetDataOnAwake(){
	CheckForPreferenceSet ("SelectedTractor");
	CheckForPreferenceSet ("SelectedMiniTruck");
	CheckForPreferenceSet ("SelectedPlower");
	CheckForPreferenceSet ("SelectedSeeder");
	CheckForPreferenceSet ("SelectedHarvester");
	CheckForPreferenceSet ("SelectedTrailor");
	checkForEnabledTools ();
	i_SelectedTractor = GlobalVariables.iTractorID;
	i_SelectedMiniTruck = GlobalVariables.iTruckID;
	i_SelectedPlower = GlobalVariables.iPlowerID;
	i_SelectedSeeder = GlobalVariables.iSeederID;
	i_SelectedTrailor = GlobalVariables.iTrailorID;
	// NEW FOR HARVESTERS
	i_SelectedWheatHarvester = GlobalVariables.iWheatHarID;
	i_SelectedCornHarvester = GlobalVariables.iCornHarID;
}

/// <summary>
/// Missing ownership strings are seeded with only the first variant owned ("100", or "10" for the
/// two mini trucks), then every string is parsed into its array. Array length equals string length,
/// so the stored string decides how many variants a category has.
/// </summary>
private void checkForEnabledTools()
{
	if(!PlayerPrefs.HasKey("EnabledTractorsString")){
				PlayerPrefs.SetString("EnabledTractorsString","100");
		}
		if(!PlayerPrefs.HasKey("EnabledMiniTruckString")){
				PlayerPrefs.SetString("EnabledMiniTruckString","10");
		}
		if(!PlayerPrefs.HasKey("EnabledPlowersString")){
				PlayerPrefs.SetString("EnabledPlowersString","100");
		}
		if(!PlayerPrefs.HasKey("EnabledSeedersString")){
				PlayerPrefs.SetString("EnabledSeedersString","100");
		}
		if(!PlayerPrefs.HasKey("EnabledWheatHarvesterString")){
				PlayerPrefs.SetString("EnabledWheatHarvesterString","100");
		}
		if(!PlayerPrefs.HasKey("EnabledCornHarvesterString")){
				PlayerPrefs.SetString("EnabledCornHarvesterString","100");
		}
		if(!PlayerPrefs.HasKey("EnabledTrailorString")){
				PlayerPrefs.SetString("EnabledTrailorString","100");
		}
		
		string _Str=string.Empty;
		
		_Str=PlayerPrefs.GetString("EnabledTractorsString");
		if(enabledTractorArray==null){
				enabledTractorArray=new int[_Str.Length];
		}
		enabledTractorArray=getEnabledValuesForPref(_Str);
		_Str=PlayerPrefs.GetString("EnabledMiniTruckString");
		if(enabledMiniTruckArray==null){
				enabledMiniTruckArray=new int[_Str.Length];
		}
		enabledMiniTruckArray=getEnabledValuesForPref(_Str);
		_Str=PlayerPrefs.GetString("EnabledPlowersString");
		if(enabledPlowersArray==null){
				enabledPlowersArray=new int[_Str.Length];
		}
		enabledPlowersArray=getEnabledValuesForPref(_Str);
		_Str=PlayerPrefs.GetString("EnabledSeedersString");
		if(enabledSeedersArray==null){
				enabledSeedersArray=new int[_Str.Length];
		}
		enabledSeedersArray=getEnabledValuesForPref(_Str);
		//NEW FOR TRAILORS
		_Str=PlayerPrefs.GetString("EnabledTrailorString");
		if(enabledTrailorArray==null){
				enabledTrailorArray=new int[_Str.Length];
		}
		enabledTrailorArray=getEnabledValuesForPref(_Str);
		
		//NEW FOR HARVESTERS
		_Str=PlayerPrefs.GetString("EnabledWheatHarvesterString");
		if(enabledWheatHarvesterArray==null){
				enabledWheatHarvesterArray=new int[_Str.Length];
		}
		enabledWheatHarvesterArray=getEnabledValuesForPref(_Str);
		
		_Str=PlayerPrefs.GetString("EnabledCornHarvesterString");
		if(enabledCornHarvesterArray==null){
				enabledCornHarvesterArray=new int[_Str.Length];
		}
		enabledCornHarvesterArray=getEnabledValuesForPref(_Str);

}
/// <summary>
/// Converts one digit per character, e.g. "101" becomes {1,0,1}. int.Parse throws FormatException
/// on any non-digit character, and an empty string yields an empty array.
/// </summary>
private int[] getEnabledValuesForPref(string _StrToIntArray){
	int[] tempArray=new int[_StrToIntArray.Length];
		for(int i=0;i<_StrToIntArray.Length;i++)
		{
			tempArray[i]=int.Parse(_StrToIntArray.Substring(i,1));
		}
	return tempArray;
}
private void CheckForPreferenceSet(string str){
	if(!PlayerPrefs.HasKey(str)){
		SetValuesForPreferences (str, 1);
	}
}
private void SetValuesForPreferences(string prefStr,int val){
	PlayerPrefs.SetInt (prefStr, val);
}
void Update () {	
		// The A key calls Watch5VideosUnlock directly, marking tractor variant 1 owned.
		if (Input.GetKeyDown (KeyCode.A)) {
			Watch5VideosUnlock ();
		}
		ChangeFielOfView ();
		// Touch is off during shutter cycles and after Play or Back, so taps in that time are
		// dropped. Only the Began phase of the first touch triggers a click.
		if (!isTouchEnabled) {
						return;
				}
		if(Input.touchCount > 0){
			Touch[] _touch=Input.touches;
			if(_touch[0].phase == TouchPhase.Began){
				InputHandler(_touch[0].position);
			}
		}
}
/// <summary>
/// Dispatches by the name of the GameObject whose collider the ray hits within 100 units, so scene
/// object names act as button IDs.
/// </summary>
private void InputHandler(Vector3 pos){
Ray ray= Camera.main.ScreenPointToRay(pos);
	if(Physics.Raycast(ray,out _hit,100)){
	OnButtonClick(_hit.collider.gameObject.name);
	}
}
private RaycastHit _hit;
#region OnButtonClick

/// <summary>
/// Entry point for both raycast taps and named calls. The popup branch does not return, so the same
/// name also reaches the shop check and the switch below.
/// </summary>
public void OnButtonClick(string _name){
		if (!isTouchEnabled) {
						return;
				}
		if (isUnlockPopup) {
			if (_name == "Yes") {
				OnYesClick ();
			} else if (_name == "No" || _name == "UnityBackButton") {
				OnNoclick ();
			}
		}
		// While the shop is open, every name is swallowed except Close and the back button, which
		// close the shop.
		if (isShopPage) {
			if (_name == "Close" || _name == "UnityBackButton") {
				SoundsManager.Instance.OnButtonClickPlaySound();
				isShopPage = false;
				OnShowPopUpClose ();
			} 
			return;
		}
		switch (_name) {

		case "Next":
			OnNextClick();
			break;
		case "Prev":
			OnPrevClick();
			break;
		case "NextUpgrade":
			OnNextUpgradeClick();
			break;
		case "PrevUpgrade":
			OnPrevUpgradeClick();
			break;
		// Each category button jumps to the first index of its category, matching the start
		// offsets used in OnBuyClick and setSelectedTag.
		case "Tractor_spr":
			OnchangeVehiclesButtonClick(0);
			break;
		case "MiniTruck_spr":
			OnchangeVehiclesButtonClick(3);
			break;
		case "Plower_spr":
			OnchangeVehiclesButtonClick(5);
			break;
		case "Seeder_spr":
			OnchangeVehiclesButtonClick(8);
			break;
		case "Trailer_spr":
		OnchangeVehiclesButtonClick(11);
			break;
		case "Wheat_spr":
		OnchangeVehiclesButtonClick(14);
			break;
		case "Corn_spr":
			OnchangeVehiclesButtonClick(17);
			break;
		// These must be const to serve as case labels. They match the names
		// setButtonSpriteBasedOnButtonTag gives g_BuyButton, so one collider acts as Buy, Equip or
		// UnEquip depending on its current name.
		case _buyName:
			SoundsManager.Instance.OnButtonClickPlaySound();
			OnBuyClick();
			break;
		case _equipName:
			SoundsManager.Instance.OnButtonClickPlaySound();
			OnEquipClick();
			break;
		case _unEquipName:
			SoundsManager.Instance.OnButtonClickPlaySound();
			OnUnEquipClick();
			break;
		case "ShopButton":
		case "plus":
			SoundsManager.Instance.OnButtonClickPlaySound();
		StorePage.SetActive(true);
			break;
		case "NoCoinPopUpClose":
			SoundsManager.Instance.OnButtonClickPlaySound();			
			break;
		case "Play":
			SoundsManager.Instance.OnButtonClickPlaySound();
			OnPlayButtonClick();
			break;
		case "UnlockAllVehicles":
			SoundsManager.Instance.OnButtonClickPlaySound();
			break;
		
		case "Back":
		case "UnityBackButton":
			SoundsManager.Instance.OnButtonClickPlaySound();
			OnBackButtonClick();
			break;
		

		}
}

/// <summary>
/// Publishes the local selections to GlobalVariables, blocks input and fades to 0.85 over 0.75
/// seconds. It records GameScene as the target before LoadingScene is loaded half a second later.
/// </summary>
void OnPlayButtonClick(){
		GlobalVariables.iTractorID = i_SelectedTractor;
		GlobalVariables.iTruckID = i_SelectedMiniTruck;
		GlobalVariables.iPlowerID = i_SelectedPlower;
		GlobalVariables.iSeederID = i_SelectedSeeder;
		GlobalVariables.iTrailorID = i_SelectedTrailor; //TRAILOR
		GlobalVariables.iWheatHarID = i_SelectedWheatHarvester; //HARVESTER
		GlobalVariables.iCornHarID = i_SelectedCornHarvester; //HARVESTER
		isTouchEnabled = false;
		iTween.CameraFadeTo (0.85f, 0.75f);
		GlobalVariables.sSceneToBeLoaded = "GameScene";
		Invoke ("ChanceScene",0.5f);
}
private void ChanceScene(){
		Application.LoadLevel ("LoadingScene");
}
/// <summary>
/// Same sequence as Play, but with MenuScene as the recorded target.
/// </summary>
void OnBackButtonClick(){
		isTouchEnabled = false;
		iTween.CameraFadeTo (0.85f, 0.75f);
		GlobalVariables.sSceneToBeLoaded = "MenuScene";
		Invoke ("ChanceScene", 0.5f);
}


void OnNextClick(){
	
		if(i_CurrentTool >= i_TotalTools){
			return;
		}
		i_CurrentTool++;
		ShutterCloseAnimation();
	}

//UPDATE FOR HARVESTERS
void OnNextUpgradeClick(){
	
		if(i_CurrentTool >= i_TotalTools){
			return;
		}
		
		// Jumps to the first index of the next category, e.g. from 6 (a plower) to 8 (the first
		// seeder). From 17 upward no branch matches, so the index stays and the shutter still
		// plays.
		if(i_CurrentTool <= 2)
		{
			i_CurrentTool = 3; //next mini truck
		}
		else if(i_CurrentTool <= 4)
		{
			i_CurrentTool = 5; // next plower
		}
		else if(i_CurrentTool <= 7)
		{
			i_CurrentTool = 8; // next seeder
		}
		else if(i_CurrentTool <= 10)
		{
		i_CurrentTool = 11; // next trailor
		}
		else if(i_CurrentTool <= 13)
		{
		i_CurrentTool = 14; // next harvester
		}
		else if(i_CurrentTool <= 16)
		{
		i_CurrentTool = 17; // next harvester
		}

		ShutterCloseAnimation();
	}
//UPDATE FOR HARVESTERS
void OnPrevUpgradeClick(){
	
		if(i_CurrentTool <= 0){
			return;
		}
		
		// Jumps to the first index of the previous category, e.g. 12 goes to 8 and 4 goes to 0. At
		// 1 or 2 no branch matches and the index stays.
		if(i_CurrentTool >= 17)	// harvester
		{
		i_CurrentTool = 14; 
		}
		else if(i_CurrentTool >= 14)	// harvester
		{
		i_CurrentTool = 11; 
		}
		else if(i_CurrentTool >= 11)	// trailer
		{
		i_CurrentTool = 8; 
		}
		else if(i_CurrentTool >= 8)
		{
			i_CurrentTool = 5; 
		}
		else if(i_CurrentTool >= 5)
		{
			i_CurrentTool = 3; 
		}
		else if(i_CurrentTool >= 3)
		{
			i_CurrentTool = 0; 
		}
		ShutterCloseAnimation();
	}

/// <summary>
/// Steps one index back, crossing category borders, and stops at 0.
/// </summary>
void OnPrevClick(){
	
		if(i_CurrentTool <= 0){
			return;
		}
		i_CurrentTool--;
		ShutterCloseAnimation();
	}

/// <summary>
/// Shows only the model whose slot equals i_CurrentTool, so g_SelectedObj must be ordered by the
/// global index.
/// </summary>
void OnClickChangeVehicle(){
	for(int i = 0; i < g_SelectedObj.Length; i++){
		GameObject _tempObj = g_SelectedObj[i];
		if(i != i_CurrentTool){
			_tempObj.SetActive(false);
		}else{
			_tempObj.SetActive(true);
		}
	}

}


/// <summary>
/// Adds 500 to the stored balance, e.g. 1200 becomes 1700, then refreshes the cached count and the
/// label.
/// </summary>
public void Add500Coins_Video(){
	reward=500;
		reward = reward + PlayerPrefs.GetInt (GlobalVariables.sCoinsAvaliable);
		PlayerPrefs.SetInt (GlobalVariables.sCoinsAvaliable,reward);
	Debug.Log(reward);
		UpdateCoinCount ();
	
}
#endregion

#region ShutterAnimations
/// <summary>
/// Blocks touch and slides the shutter to local y 0.85 in 0.5 seconds. iTween calls
/// OnShutterCloseChangeValues on this GameObject when the move ends, so all view changes happen
/// behind the closed shutter.
/// </summary>
void ShutterCloseAnimation(){
	    	VideoCanvas.SetActive (false);
    
		SoundsManager.Instance.OnShutterCloseSound();
		isTouchEnabled = false;
		iTween.MoveTo(g_Shutter, iTween.Hash(
			"y",0.85f,"time",0.5f,"easetype",iTween.EaseType.linear,
			"oncomplete","OnShutterCloseChangeValues","oncompletetarget",gameObject,
			"islocal",true
		));

}
	/// <summary>
	/// Shows the video canvas again after 0.7 seconds and slides the shutter back to y 7.6. Touch
	/// returns only when this move finishes, so a full cycle keeps input off for about 1.5 seconds.
	/// </summary>
	void ShutterOpenAnimation(){
	    	Invoke ("DelayForVideoCanvas", 0.7f);
	    	
		SoundsManager.Instance.OnShutterOpenSound();
		iTween.MoveTo(g_Shutter, iTween.Hash(
			"y",7.6f,"time",0.5f,"easetype",iTween.EaseType.linear,
			"oncomplete","OnShutterOpenEnableTouch","oncompletetarget",gameObject,
			"islocal",true
		));
	}

	/// <summary>
	/// setSelectedTag must run before SetButtonVisibility, which uses mTag to choose the ownership
	/// array and the category offset.
	/// </summary>
	void OnShutterCloseChangeValues(){
			EnableNextAndPreviousButton();
			OnClickChangeVehicle();
			setSelectedTag();
			SetTitleForSelectedTool ();
			SetButtonVisibility();
			Invoke("ShutterOpenAnimation",0.5f);
	}
	void OnShutterOpenEnableTouch(){
		isTouchEnabled = true;
		
	}
	#endregion	
[SerializeField]
private GameObject VideoCanvas;
[SerializeField]
private Texture2D _CameraFadeTexture;
[SerializeField]
private Camera _Camera;
[SerializeField]
private int mi_TotalTractor;
[SerializeField]
private int mi_TotalMiniTruck;
[SerializeField]
private int mi_TotalPlower;
[SerializeField]
private int mi_TotalSeeder;
[SerializeField]
private int mi_TotalHarvester_Wheat;
[SerializeField]
private int mi_TotalHarvester_Corn;
[SerializeField]
private int mi_TotalTrailor;
[SerializeField]
private GameObject[] g_SelectedObj;
[SerializeField]
private GameObject g_Shutter;

int i_TotalTools = 0;
/// <summary>
/// Global tool index shared by all navigation, purchase and button code.
/// </summary>
int i_CurrentTool = 0;
/// <summary>
/// The selection fields hold local variant indices, where 0 is the first variant of its category,
/// not global indices.
/// </summary>
int i_SelectedTractor;
int i_SelectedMiniTruck;
int i_SelectedPlower;
int i_SelectedSeeder;
int i_SelectedCornHarvester;
int i_SelectedWheatHarvester;
int i_SelectedTrailor;
/// <summary>
/// Category of i_CurrentTool; only setSelectedTag recomputes it, after a shutter close.
/// </summary>
private eSelectedTool mTag;

[SerializeField]
private GameObject g_NextButton;
[SerializeField]
private GameObject g_PrevButton;
[SerializeField]
private GameObject g_NextToolButton;
[SerializeField]
private GameObject g_PrevToolButton;

[SerializeField]
private GameObject g_BuyButton;

#region Buy Requirements
/// <summary>
/// Coin costs for second and third variants; first variants cost nothing. SetTextForPurchase shows
/// the second cost sprite only for values above 5000.
/// </summary>
[SerializeField]
private int i_CoinsForTractor2 = 1;
[SerializeField]
private int i_CoinsForTractor3 = 1;
[SerializeField]
private int i_CoinsForMiniTruck2 = 1;
[SerializeField]
private int i_CoinsForPlower2 = 1;
[SerializeField]
private int i_CoinsForPlower3 = 1;
[SerializeField]
private int i_CoinsForSeeder2 = 1;
[SerializeField]
private int i_CoinsForSeeder3 = 1;
[SerializeField]
private int i_CoinsForTrailor2 = 1;
[SerializeField]
private int i_CoinsForTrailor3 = 1;
// PARTS FOR HARVESTER
[SerializeField]
private int i_CoinsForWheatHarvester2 = 1;
[SerializeField]
private int i_CoinsForWheatHarvester3 = 1;
[SerializeField]
private int i_CoinsForCornHarvester2 = 1;
[SerializeField]
private int i_CoinsForCornHarvester3 = 1;

int i_AvalaiableCoin;
#endregion
[SerializeField]
private Sprite[] _SpriteForBuyButton;
[SerializeField]
private GameObject _Tick;
[SerializeField]
[Space(10)]
private ButtonAnims scr_ShopPage;
[SerializeField]
private GameObject scr_VehicleSelectionUI;
[SerializeField]
private GameObject scr_VehicleSelectionSprite;
[SerializeField]
private SpriteRenderer[] _VehicleSelectionSprites;
[SerializeField]
private GameObject _UI;
[SerializeField]
private GameObject _VehicleUnlockPopUp;
/// <summary>
/// When set, OnButtonClick routes the Yes and No names to the unlock popup handlers.
/// </summary>
private bool isUnlockPopup=false;
private bool isTouchEnabled = true;
private Camera _camera;
#region Tools Enable
static Dictionary<string,int> hl;

private int[] enabledTractorArray;
private int[] enabledMiniTruckArray;
private int[] enabledPlowersArray;
private int[] enabledSeedersArray;
private int[] enabledWheatHarvesterArray;
private int[] enabledCornHarvesterArray;
private int[] enabledTrailorArray;


#endregion
#region UnLockAllVeh
int reward;
#endregion

#region Purchase
[SerializeField]
private GameObject _PurchaseBase;
[SerializeField]
private SpriteRenderer _CoinReq;
[SerializeField]
private Sprite[] _costSpr;
[SerializeField]
private SpriteRenderer _Title;
[SerializeField]
private Sprite[] _TitleArray;
[SerializeField]
[Space(10)]
private TextMesh _gCoinCount;






#region OnTagClickForPurchaseUpdate
private const string 
	_buyName="Buy",
	_equipName="Equip",
	_unEquipName="UnEquip";


/// <summary>
/// Shows _PurchaseBase only for a locked variant (tag 0). It then picks a coin requirement by
/// i_CurrentTool and maps it to one of two cost sprites: a value above 5000 uses _costSpr[1], and
/// anything else, including 0, uses _costSpr[0]. So costs of 6000 and 8000 look the same.
/// </summary>
void SetTextForPurchase(int tag)
{
		Videos_5.SetActive (false);
		g_BuyButton.SetActive (true);
	if(tag==0){
	_PurchaseBase.SetActive(true);
	}else{
	_PurchaseBase.SetActive(false);
	}
	
	
		int s_reqCoins=0;
		// When i_CurrentTool is 1, the coin purchase UI is hidden. If tractor variant 1 is not
		// owned, Videos_5 shows in place of the buy button; otherwise only the buy button comes
		// back.
		switch (i_CurrentTool) {
				//For Tractor
				case 1:
					
		    		s_reqCoins=i_CoinsForTractor2;
		    		_PurchaseBase.SetActive (false);
		    		g_BuyButton.SetActive (false);
		    		if (enabledTractorArray [1] != 1) {
			    			Videos_5.SetActive (true);
		    		} else if (enabledTractorArray [1] == 1) {
			    			g_BuyButton.SetActive (true);
		    		}
		    		break;
				case 2:
					s_reqCoins=i_CoinsForTractor3;
		    		Videos_5.SetActive (false);
					break;
				case 3:
					s_reqCoins=0;
					break;
				//For MiniTruck
				case 4:
					s_reqCoins=i_CoinsForMiniTruck2;
					break;
				case 5:
					s_reqCoins=0;
					break;
				//For plower
				case 6:
					s_reqCoins=i_CoinsForPlower2;
					break;
				case 7:
					s_reqCoins=i_CoinsForPlower3;
					break;
				case 8:
					s_reqCoins=0;
					break;
				//For Seeder
				case 9:
					s_reqCoins=i_CoinsForSeeder2;
					break;
				case 10:
					s_reqCoins=i_CoinsForSeeder3;
					break;
				case 11:
					s_reqCoins=0;
					break;
				//NEW FOR TRAILORS
				case 12:
					s_reqCoins=i_CoinsForTrailor2;
					break;
				case 13:
					s_reqCoins=i_CoinsForTrailor3;
					break;
				case 14:
					s_reqCoins=0;
					break;
				//NEW FOR HARVESTER
				case 15:
					s_reqCoins=i_CoinsForWheatHarvester2;
					break;
				case 16:
					s_reqCoins=i_CoinsForWheatHarvester3;
					break;
				case 17:
					s_reqCoins=0;
					break;
				case 18:
					s_reqCoins=i_CoinsForCornHarvester2;
					break;
				case 19:
					s_reqCoins=i_CoinsForCornHarvester3;
					break;
		}
		if(s_reqCoins>5000){
				s_reqCoins=1;
		}else{
				s_reqCoins=0;
		}
		_CoinReq.sprite=_costSpr[s_reqCoins];
}
#endregion
/// <summary>
/// Hides Prev at index 0 and Next at i_TotalTools - 1. The category jump buttons are always hidden
/// here.
/// </summary>
void EnableNextAndPreviousButton(){
	if(i_CurrentTool==0){
		g_NextButton.SetActive(true);
		g_PrevButton.SetActive(false);
	}else if(i_CurrentTool==i_TotalTools-1){
		g_NextButton.SetActive(false);
		g_PrevButton.SetActive(true);
	}else{
		g_NextButton.SetActive(true);
		g_PrevButton.SetActive(true);
	}
	g_NextToolButton.SetActive(false);
	g_PrevToolButton.SetActive(false);
	EnableSpritesBasedOnCurrentTag();
}
/// <summary>
/// Dims every category sprite to half alpha and shows the current category at full alpha. The
/// sprite array must be ordered by category and hold at least seven entries.
/// </summary>
private void EnableSpritesBasedOnCurrentTag(){
	int _temptag=0;
	
	if (i_CurrentTool <= 2) {
		_temptag=0;
	} else if (i_CurrentTool <= 4) {
		_temptag=1;
	} else if (i_CurrentTool <= 7) {
		_temptag=2;
	} else if (i_CurrentTool <= 10) {
		_temptag=3;
	} else if (i_CurrentTool <= 13) {
		_temptag=4;
	} else if (i_CurrentTool <= 16) {
		_temptag=5;
	} else if (i_CurrentTool <= 19) {
		_temptag=6;
	} 
	for(int i=0;i<_VehicleSelectionSprites.Length;i++){
		_VehicleSelectionSprites[i].color= new Color(1,1,1,0.5f);
	}
	_VehicleSelectionSprites[_temptag].color=new Color(1,1,1,1);
	

}

/// <summary>
/// Uses the same category ranges as setSelectedTag to pick the title sprite.
/// </summary>
void SetTitleForSelectedTool(){
	int _titleIndex=0;
	if(i_CurrentTool<3){
		_titleIndex=0;
	}else if(i_CurrentTool<5){
		_titleIndex=1;
	}else if(i_CurrentTool<8){
		_titleIndex=2;
	}else if(i_CurrentTool<11){
		_titleIndex=3;
	}else if(i_CurrentTool<14){
		_titleIndex=4;
	}else if(i_CurrentTool<17){
		_titleIndex=5;
	}else if(i_CurrentTool<20){
		_titleIndex=6;
	}
	_Title.sprite=_TitleArray[_titleIndex];
	
	
}

/// <summary>
/// Tapping the category already shown does nothing, which skips a shutter cycle.
/// </summary>
void OnchangeVehiclesButtonClick(int tag){
	if (i_CurrentTool == tag) {
		return;
	}
	i_CurrentTool = tag;
	ShutterCloseAnimation ();
}

#endregion

#region nextPress
/// <summary>
/// Turns the global index into a local variant index by subtracting the category start, e.g. a
/// seeder at 10 gives 2 and the cost i_CoinsForSeeder3. A local index of 0 leaves the cost at 0.
/// The achievement checks and the coin label refresh run even when the purchase is refused.
/// </summary>
void OnBuyClick(){
		int currentTag;
		int requiredCoins=0;
		switch (mTag) {
				case eSelectedTool.Tractor:
						currentTag = i_CurrentTool;
						if(currentTag==1){
								requiredCoins=i_CoinsForTractor2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForTractor3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledTractorArray, currentTag);
						break;
		
				case eSelectedTool.MiniTruck:
						currentTag = i_CurrentTool - 3;
						if(currentTag==1){
								requiredCoins=i_CoinsForMiniTruck2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForTractor3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledMiniTruckArray, currentTag);
						break;
				
				case eSelectedTool.Plower:
						currentTag = i_CurrentTool - 5;
						if(currentTag==1){
								requiredCoins=i_CoinsForPlower2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForPlower3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledPlowersArray, currentTag);
						break;

				case eSelectedTool.Seeder:
						currentTag = i_CurrentTool - 8;	
						if(currentTag==1){
								requiredCoins=i_CoinsForSeeder2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForSeeder3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledSeedersArray, currentTag);
						
						break;

				case eSelectedTool.Trailor:
						currentTag = i_CurrentTool - 11;
						if(currentTag==1){
								requiredCoins=i_CoinsForTrailor2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForTrailor3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledTrailorArray, currentTag);
						
						break;
						
						// NEW FOR WHEAT HARVESTER
				case eSelectedTool.WheatHarvester:
						currentTag = i_CurrentTool - 14;
						if(currentTag==1){
								requiredCoins=i_CoinsForWheatHarvester2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForWheatHarvester3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledWheatHarvesterArray, currentTag);
						
						break;
				case eSelectedTool.CornHarvester:
						currentTag = i_CurrentTool - 17;
						if(currentTag==1){
								requiredCoins=i_CoinsForCornHarvester2;
						}
						else if(currentTag==2){
								requiredCoins=i_CoinsForCornHarvester3;
						}
						CheckForCoinsAndUnlockTool (requiredCoins, enabledCornHarvesterArray, currentTag);
						
						break;
		}
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Vehicles);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Plowers);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Seeders);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_CornHarvesters);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_WheatHarvesters);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Trailers);
		UpdateCoinCount ();
		
}
/// <summary>
/// Marks tractor variant 1 owned and saves it, without touching coins or the current selection.
/// </summary>
public void Watch5VideosUnlock(){
Debug.Log("WATCHED");

	string _enableStr=string.Empty;
	enabledTractorArray[1] = 1;
	_enableStr="EnabledTractorsString";
SetValueForStringAfterPurchase (_enableStr, enabledTractorArray);


	SetButtonVisibility();

}

/// <summary>
/// Refuses and opens ShopPage when the cost exceeds the cached coins. Otherwise it marks the
/// variant owned, deducts and saves the coins, equips the bought variant and saves the ownership
/// string. Example: with 3000 coins, plower local 2 costing 2000 leaves 1000 and turns {1,0,0} into
/// "101".
/// </summary>
void CheckForCoinsAndUnlockTool(int reqCoins, int[] _arrayVal ,int selectedArrVal){
		if(reqCoins>i_AvalaiableCoin){
				ShopPage.SetActive(true);
				return;
		}
		Debug.Log("Selected Arrval "+selectedArrVal);
		_arrayVal[selectedArrVal]=1;
		i_AvalaiableCoin-=reqCoins;
		PlayerPrefs.SetInt (GlobalVariables.sCoinsAvaliable, i_AvalaiableCoin);
		
		
		string _enableStr=string.Empty;
		switch (mTag) {
				case eSelectedTool.Tractor:
						i_SelectedTractor = selectedArrVal;
						_enableStr="EnabledTractorsString";
						break;
				case eSelectedTool.MiniTruck:
						i_SelectedMiniTruck = selectedArrVal;
						_enableStr="EnabledMiniTruckString";
						break;
				
				case eSelectedTool.Plower:
						i_SelectedPlower = selectedArrVal;
						_enableStr="EnabledPlowersString";
						break;
				
				case eSelectedTool.Seeder:
						i_SelectedSeeder = selectedArrVal;
						_enableStr="EnabledSeedersString";
						break;
						
						//NEW FOR TRAILORS
				case eSelectedTool.Trailor:
						i_SelectedTrailor = selectedArrVal;
						_enableStr="EnabledTrailorString";
						break;
						
						//NEW FOR HARVESTERS
				case eSelectedTool.WheatHarvester:
						i_SelectedWheatHarvester = selectedArrVal;
						_enableStr="EnabledWheatHarvesterString";
						break;
				case eSelectedTool.CornHarvester:
						i_SelectedCornHarvester = selectedArrVal;
						_enableStr="EnabledCornHarvesterString";
						break;
						
		}
		SetValueForStringAfterPurchase(_enableStr, _arrayVal);
		SetButtonVisibility();
		
}
/// <summary>
/// Concatenates the digits in order, e.g. {1,1,0} becomes "110", the format getEnabledValuesForPref
/// reads back.
/// </summary>
void SetValueForStringAfterPurchase(string _Str,int[] arrayVal){
		string _tempString=string.Empty;
		
		for(int i=0;i<arrayVal.Length;i++){
				_tempString+=arrayVal[i];
			
		}
		Debug.Log(_tempString);
		PlayerPrefs.SetString(_Str,_tempString);
}
#endregion
#region OnEquipUnEquip
/// <summary>
/// Stores the shown variant's local index as the category's selection. It reaches GlobalVariables
/// only on Play.
/// </summary>
void OnEquipClick(){
		switch (mTag) {
				case eSelectedTool.Tractor:
						i_SelectedTractor = i_CurrentTool;
						break;
				case eSelectedTool.MiniTruck:
						i_SelectedMiniTruck = i_CurrentTool - 3;
						break;
				
				case eSelectedTool.Plower:
						i_SelectedPlower = i_CurrentTool - 5;
						break;
				
				case eSelectedTool.Seeder:
						i_SelectedSeeder = i_CurrentTool - 8;
						break;
						//NEW FOR TRAILORS
				case eSelectedTool.Trailor:
						i_SelectedTrailor = i_CurrentTool - 11;
						break;
						//NEW FOR HARVESTERS
				case eSelectedTool.WheatHarvester:
						i_SelectedWheatHarvester = i_CurrentTool - 14;
						break;
				case eSelectedTool.CornHarvester:
						i_SelectedCornHarvester = i_CurrentTool - 17;
						break;
		}
		setButtonSpriteBasedOnButtonTag (1);
}
/// <summary>
/// Unequipping falls back to variant 0. So when the shown variant is the first of its category, it
/// is still selected and the button stays UnEquip; otherwise it becomes Equip.
/// </summary>
void OnUnEquipClick(){
		switch (mTag) {
				case eSelectedTool.Tractor:
						i_SelectedTractor = 0;
						break;
				case eSelectedTool.MiniTruck:
						i_SelectedMiniTruck = 0;
						break;
				
				case eSelectedTool.Plower:
						i_SelectedPlower = 0;
						break;
				
				case eSelectedTool.Seeder:
						i_SelectedSeeder = 0;
						break;
						//NEW FOR TRAILOR
				case eSelectedTool.Trailor:
						i_SelectedTrailor = 0;
						break;
						//NEW FOR HARVESTER
				case eSelectedTool.WheatHarvester:
						i_SelectedWheatHarvester = 0;
						break;
				case eSelectedTool.CornHarvester:
						i_SelectedCornHarvester = 0;
						break;
		}
		if(i_CurrentTool==0|| i_CurrentTool==3 || i_CurrentTool==5 || i_CurrentTool==8 || i_CurrentTool==11 || i_CurrentTool==14 || i_CurrentTool==17 || i_CurrentTool==20){
				setButtonSpriteBasedOnButtonTag (1);
		}
		else{
				setButtonSpriteBasedOnButtonTag (2);
		}
}
#endregion
#region Buy, Equip & Unequip Button Logic
/// <summary>
/// Works out a button tag for the shown variant from its ownership and the category's selection,
/// applies the sprite and name, updates the purchase panel, then rechecks the unlock-all state.
/// Example: a seeder at 9 is local 1; if it is owned while seeder 0 is selected, the tag is 2
/// (Equip).
/// </summary>
void SetButtonVisibility(){
		int _buttonTag = 0;
		int s_CurrentIndex = i_CurrentTool;
		switch (mTag) {
				case eSelectedTool.Tractor:
						_buttonTag = getButtonEnabledTag (enabledTractorArray [s_CurrentIndex], i_SelectedTractor, s_CurrentIndex);
						break;
				
				case eSelectedTool.MiniTruck:
						s_CurrentIndex = i_CurrentTool - 3;
						_buttonTag = getButtonEnabledTag (enabledMiniTruckArray [s_CurrentIndex], i_SelectedMiniTruck, s_CurrentIndex);
						break;
				
				case eSelectedTool.Plower:
						s_CurrentIndex = i_CurrentTool - 5;
						_buttonTag = getButtonEnabledTag (enabledPlowersArray [s_CurrentIndex], i_SelectedPlower, s_CurrentIndex);
						break;

				case eSelectedTool.Seeder:
						s_CurrentIndex = i_CurrentTool - 8;
						_buttonTag = getButtonEnabledTag (enabledSeedersArray [s_CurrentIndex], i_SelectedSeeder, s_CurrentIndex);
						break;
						//NEW FOR TRAILORS
				case eSelectedTool.Trailor:
						s_CurrentIndex = i_CurrentTool - 11;
		        		_buttonTag = getButtonEnabledTag (enabledTrailorArray [s_CurrentIndex], i_SelectedTrailor, s_CurrentIndex);
						break;
						//NEW FOR HARVESTERS
				case eSelectedTool.WheatHarvester:
						s_CurrentIndex = i_CurrentTool - 14;
		        _buttonTag = getButtonEnabledTag (enabledWheatHarvesterArray [s_CurrentIndex], i_SelectedWheatHarvester, s_CurrentIndex);
						break;
				case eSelectedTool.CornHarvester:
						s_CurrentIndex = i_CurrentTool - 17;
		        _buttonTag = getButtonEnabledTag (enabledCornHarvesterArray [s_CurrentIndex], i_SelectedCornHarvester, s_CurrentIndex);
						break;
		}
		setButtonSpriteBasedOnButtonTag (_buttonTag);
		SetTextForPurchase(_buttonTag);
		CheckAllVehiclesAreEnabled ();
}
/// <summary>
/// Returns 0 when not owned, 1 when owned and selected, and 2 when owned but not selected.
/// </summary>
int getButtonEnabledTag(int arrarVal,int toolSpecSelectedID,int ArrayCount){
		int spriteTag = 0;
		if (arrarVal == 1) {
				if (toolSpecSelectedID == ArrayCount) {
						spriteTag = 1;
				} else {
						spriteTag = 2;
				}
		}
		return spriteTag;
}
/// <summary>
/// Renaming g_BuyButton changes which case of OnButtonClick the next tap on it reaches. The owned
/// states share sprite index 1 and differ only by the tick.
/// </summary>
void setButtonSpriteBasedOnButtonTag(int buttonTag){
		Sprite _spr;
		if (buttonTag == 0) {
				_spr = _SpriteForBuyButton [buttonTag];
				_Tick.SetActive (false);
				g_BuyButton.name=_buyName;
		} else if (buttonTag == 1) {
				_spr = _SpriteForBuyButton [1];
				_Tick.SetActive (true);
				g_BuyButton.name=_unEquipName;
		} else {
				_spr = _SpriteForBuyButton [1];
				_Tick.SetActive (false);
				g_BuyButton.name=_equipName;
		}
		g_BuyButton.GetComponent<SpriteRenderer> ().sprite = _spr;
}
/// <summary>
/// An index of 20 or above leaves mTag unchanged.
/// </summary>
void setSelectedTag(){
		if (i_CurrentTool < 3) {
				mTag = eSelectedTool.Tractor;
		} else if (i_CurrentTool < 5) {
				mTag = eSelectedTool.MiniTruck;
		} else if (i_CurrentTool < 8) {
				mTag = eSelectedTool.Plower;
		} else if (i_CurrentTool < 11) {
		
				mTag = eSelectedTool.Seeder;
		
		} else if (i_CurrentTool < 14) {
		
				mTag = eSelectedTool.Trailor;
		
		} else if (i_CurrentTool < 17) {
				mTag = eSelectedTool.WheatHarvester;
		} else if (i_CurrentTool < 20) {
				mTag = eSelectedTool.CornHarvester;
		}
}
#endregion

#region Enable Disable All Vehicles
	public void OnUnloackAllvehiclesClick(){
		EnableAllVehicles ();
	}
	void DisableAllVehicles(){
	}
	/// <summary>
	/// Writes all-ones strings for every category, keeping each array's length, then reruns the
	/// achievement checks and refreshes the buttons.
	/// </summary>
	void EnableAllVehicles(){
		//Step 1 : Enable All Tractors
		UnlockAllVehiclesSuccess ("EnabledTractorsString", enabledTractorArray);
		//Step 2 : Enable All Mini Truck
		UnlockAllVehiclesSuccess ("EnabledMiniTruckString", enabledMiniTruckArray);
		//Step 3 : Enable All Plowers
		UnlockAllVehiclesSuccess ("EnabledPlowersString", enabledPlowersArray);
		//Step 4 : Enable All Seeders
		UnlockAllVehiclesSuccess ("EnabledSeedersString", enabledSeedersArray);
		//New for TRAILOR
		UnlockAllVehiclesSuccess ("EnabledTrailorString", enabledTrailorArray);
		//New for HARVESTER
		UnlockAllVehiclesSuccess ("EnabledWheatHarvesterString", enabledWheatHarvesterArray);
		UnlockAllVehiclesSuccess ("EnabledCornHarvesterString", enabledCornHarvesterArray);


		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Vehicles);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Plowers);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Seeders);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_CornHarvesters);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_WheatHarvesters);
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENT_TAGS.Unlock_Trailers);

		SetButtonVisibility ();


	}
	
	/// <summary>
	/// Marks every slot owned and saves a matching string, e.g. a 3-slot array saves "111".
	/// </summary>
	void UnlockAllVehiclesSuccess(string _enableString,int[] enableAray){
		string _temp=string.Empty;
			for(int i=0;i<enableAray.Length;i++){
					_temp+="1";
					enableAray[i]=1;
			}
		Debug.Log(_enableString+" Value ---  "+_temp);
		PlayerPrefs.SetString (_enableString,_temp);
	}

#endregion

#region Shop PopUp
/// <summary>
/// isShopPage is set only after 0.75 seconds, so taps during the opening animation still go to the
/// selection switch.
/// </summary>
void OnShowShopPopUP(){
		
	scr_ShopPage.CallAllAnims();
	scr_ShopPage.gameObject.GetComponent<ShopPageChangeText>().OnStartChangeTextForShop();
scr_VehicleSelectionSprite.SetActive(false);
scr_VehicleSelectionUI.SetActive(false);
	Invoke ("MakeShopVisibleAfterDelay", 0.75f);
}


void MakeShopVisibleAfterDelay(){
	  	isShopPage=true; 
}
void OnShowPopUpClose(){
	UpdateCoinCount ();
	scr_ShopPage.ReverseAll();
	scr_VehicleSelectionSprite.SetActive(true);
}
/// <summary>
/// Any code that changes the stored coin balance must call this before the next purchase, because
/// CheckForCoinsAndUnlockTool compares against i_AvalaiableCoin.
/// </summary>
public void UpdateCoinCount(){
		i_AvalaiableCoin = PlayerPrefs.GetInt (GlobalVariables.sCoinsAvaliable);
		_gCoinCount.text = string.Empty + i_AvalaiableCoin;
}
#endregion

	/// <summary>
	/// Sets the sUnlockAllVehicles flag once every ownership string is all ones at lengths
	/// 3,2,3,3,3,3,3, then hides the unlock-all button whenever the flag is set. Nothing here
	/// clears the flag.
	/// </summary>
	void CheckAllVehiclesAreEnabled(){

		if(PlayerPrefs.GetString("EnabledTractorsString")=="111" &&
		   PlayerPrefs.GetString("EnabledMiniTruckString")=="11"&&PlayerPrefs.GetString("EnabledPlowersString")=="111" &&
		   PlayerPrefs.GetString("EnabledSeedersString")=="111" && PlayerPrefs.GetString("EnabledTrailorString")=="111" && PlayerPrefs.GetString("EnabledWheatHarvesterString")=="111" && PlayerPrefs.GetString("EnabledCornHarvesterString")=="111"){

			PlayerPrefs.SetInt(GlobalVariables.sUnlockAllVehicles,1);
		}
		if (PlayerPrefs.GetInt (GlobalVariables.sUnlockAllVehicles) == 1) {
		_unlockAllVehiclesButton.SetActive(false);
		}
	}

	/// <summary>
	/// With the flag set, the full unlock is reapplied on every start, overwriting the ownership
	/// strings with all ones.
	/// </summary>
	void CheckLevelsAreUnlockedOnStart(){
    	if(PlayerPrefs.GetInt(GlobalVariables.sUnlockAllVehicles)==1){
    			OnUnloackAllvehiclesClick();
    
    	}
    }

[SerializeField]
private GameObject _unlockAllVehiclesButton;
}
