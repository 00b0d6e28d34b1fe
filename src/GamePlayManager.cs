/*
 * Runs one gameplay scene. Awake spawns the chosen vehicle and tool prefabs, renames them and
 * resets the shared GlobalVariables. Start then finds those clones by name, gives wheel physics to
 * the tractor alone and opens the first instruction. Nearly all UI input arrives through
 * OnButtonClick, which dispatches on GlobalVariables.mGameState: each pop-up sets its own state,
 * hides the gameplay UI and moves its panel onto the visible layer, and closing it sets GAMEPLAY
 * back and hides the panel after a coroutine delay. Coins live in PlayerPrefs and change only
 * through CheckForCoins and ChangeCoinCount. Update counts down the pop-up cooldown and drives
 * engine audio, the free-roam exit timer and the fuel lights.
 */
using UnityEngine;
using System.Collections;

public class GamePlayManager : MonoBehaviour 
{
	/// <summary>
	/// Set in both Awake and Start. Other components reach this manager through it.
	/// </summary>
	public static GamePlayManager Instance;

	[SerializeField]
	private GameObject g_CoinsText;
	[SerializeField]
	private GameObject g_BreakJointButton;
	[SerializeField]
	private GameObject g_StartToolActivityButton;
	[SerializeField]
	private GameObject g_StartToolActivityLight;
	[HideInInspector]
	public GameObject g_CurrentlySelectedObj;

	[SerializeField]
	private GameObject g_CoinShopUI;

	[SerializeField][Space(20)]
	private GameObject g_VehicleInputHandler_Button;
	[SerializeField]
	private GameObject g_VehicleInputHandler_Steering;
	[SerializeField]
	private GameObject g_VehicleInputHandler_Tilt;
	
	[SerializeField]
	private GameObject g_VehicleGearBox;
	[SerializeField]
	private GameObject g_GearBoxLight;
	[SerializeField]
	private GameObject g_PetrolLightParent;
	/// <summary>
	/// Filled by SetDataOnGameStart from the children of g_PetrolLightParent. The array order is
	/// the order in which UpdateFunctionalities lights them, from index 0 up.
	/// </summary>
	private GUITexture[] _PetrolLights;


	//All Vehicles Prefabs Refrence
	//-----------------------------

	[SerializeField][Space(20)]
	private GameObject[] Tractors;
	/// <summary>
	/// Each prefab array is indexed by its matching ID in GlobalVariables (iTractorID, iTruckID and
	/// so on). An ID at or past an array's length throws in SetSelectedVehiclesForGame.
	/// </summary>
	[SerializeField]
	private GameObject[] MiniTruck;
	[SerializeField]
	private GameObject[] Plower;
	[SerializeField]
	private GameObject[] Seeder;
	[SerializeField]
	private GameObject[] Trailor;
	[SerializeField]
	private GameObject[] WheatHarvester;
	[SerializeField]
	private GameObject[] CornHarvester;

	//Position Vector3 to place Vehicles
	[SerializeField]
	private Transform t_TractorPos;
	/// <summary>
	/// Default spawn points. SetSelectedVehiclesForGame replaces t_TractorPos, t_Plower, t_CornHar
	/// and t_Combiner in some levels with scene objects it finds by name.
	/// </summary>
	[SerializeField]
	private Transform t_MiniTruck;
	[SerializeField]
	private Transform t_Trailor;
	[SerializeField]
	private Transform t_Plower;
	[SerializeField]
	private Transform t_Seeder;
	[SerializeField]
	private Transform t_WheatHar;
	[SerializeField]
	private Transform t_CornHar;
	[SerializeField]
	private Transform t_Combiner;

	//---------------------------------

	private GameObject g_Truck;
	/// <summary>
	/// Start fills these from the names that SetSelectedVehiclesForGame gives the clones, plus the
	/// scene's "Combiner1", so they are still null during Awake. The level-3 branch of Awake looks
	/// up g_Combiner itself for that reason.
	/// </summary>
	private GameObject g_Tractor;
	private GameObject g_Combiner;
	private GameObject g_Trailor;

	[HideInInspector]
	public bool mb_IsReverse;
	[SerializeField]
	private Vector3[] _GearPos;

	[SerializeField][Space(10)]
	private GameObject g_ChangeVehicleButton;
	/// <summary>
	/// ChangeVehicleButtonClick shows index 2 once the combiner is selected, index 1 for the
	/// tractor and index 0 for the truck.
	/// </summary>
	[SerializeField]
	private Texture2D[] _ChangeVehicleTexture;

	[SerializeField][Space(10)]
	private GameObject g_ChangeControlsButton;
	/// <summary>
	/// OnInputChangeVehicleController shows index 1 for BUTTON, index 2 for STEERING and index 0
	/// for TILT.
	/// </summary>
	[SerializeField]
	private Texture2D[] _ChangeControlsTexture;

	[Space(10)][SerializeField]
	private GUIText _PercentageFinished;

	[SerializeField]
	private GameObject _tickImg;
	/// <summary>
	/// Index 0 places the tick for a hen purchase and index 1 for a cow purchase.
	/// </summary>
	[SerializeField]
	private Vector3[] _TickPos;

	[SerializeField]
	private ButtonAnims _pausePage;
	[SerializeField]
	private GameObject gGameplayUI;
	
	[SerializeField]
	private GUIText _LevelCompleteReward;
	/// <summary>
	/// OnLevelCompleted adds this to the coin balance and to the running "TotalRewardsInGame" score
	/// sent to the leaderboard.
	/// </summary>
	public int iLevelCompleteReward;

	public GameObject SteeringWheel;
	public GameObject gParkingTrigger;

	[SerializeField]
	private GameObject _HandTexture;
	/// <summary>
	/// Indexed by (int)HandInsEnum, including NoIns, so it needs an entry for every enum value up
	/// to Maps (index 6), which makes seven entries.
	/// </summary>
	[SerializeField]
	private Vector3[] _HandPos;
	/// <summary>
	/// The numeric values double as indices into _HandPos, so reordering or inserting members moves
	/// the hand to other positions.
	/// </summary>
	public enum HandInsEnum
	{
		Accel,
		Break,
		Gear,ToolAction,ChangeVehicle,NoIns,Maps,
	}
	[HideInInspector]
	public HandInsEnum _mHandInsEnum=HandInsEnum.NoIns;
	[HideInInspector]
	public bool isHandInsAvaliable;

	[SerializeField]
	private Texture2D _CameraFadeTexture;
	/// <summary>
	/// Tutorial stage. CheckForShowInstructions sets it to 1 after the first hand hint, and
	/// ShowInstruction(10) sets it to 5 in level 3. ChangeVehicleButtonClick compares it with 1 and
	/// 5 to decide when to clear the hint.
	/// </summary>
	[HideInInspector]
	public int handInsCount;
	/// <summary>
	/// CheckForShowInstructions increments this before use, so the button instructions shown are
	/// 101, 102 and so on up to 105.
	/// </summary>
	private int insVal=100;

	/// <summary>
	/// Last number of fuel lights applied. Starting at 0 means a computed count of 0 on the first
	/// frame changes nothing.
	/// </summary>
	private int previousEnableDcount;
	private float _ftimerForCheckFreeroam;
	/// <summary>
	/// Seconds of free-roam gameplay before the exit pop-up appears. After each showing it moves
	/// from 120 to 180, then to 170, then to 20000.
	/// </summary>
	private float _fTargetTimerforFreeRoamCheck=120f;
	private bool isTaskOpened;
	/// <summary>
	/// Cleared by OnHomeClick and OnRetryClick so that no further click is handled while the scene
	/// fades and reloads.
	/// </summary>
	private bool isTouchEnabled=true;
	/// <summary>
	/// True while an idle clip is playing. PlaySoundForVehicle only swaps clips when this flips, so
	/// inverting it on a vehicle change forces the new vehicle's clip to start on the next frame.
	/// </summary>
	private bool isIdleSound=true;
	[HideInInspector]
	public bool isCorn;

	[SerializeField]
	private ButtonAnims _RefillPopUp;
	[SerializeField]
	private ButtonAnims _WoodLoadPopUp;
	[SerializeField]
	private ButtonAnims _AnimalPurchasePopUp;
	[SerializeField]
	private ButtonAnims _AnimalsPurchaseFinsihedPopUp;
	[SerializeField]
	private ButtonAnims _SellingPointPopUp;

	/// <summary>
	/// Cooldown in seconds. OnEnablePopUp sets it to 5 and refuses all requests while it is above
	/// zero, and Update counts it down in every state.
	/// </summary>
	private float enablePopUpTimer;
	public eCrop mSelectedSeed;

	[SerializeField]
	private ButtonAnims _SeederPopUp;

	/// <summary>
	/// Set when the delivery pop-up opens and paid when it closes. If neither cows nor hens are
	/// loaded, it keeps its previous value.
	/// </summary>
	private int rewardAmount;
	[SerializeField]
	private GUIText _rewardAmountText;
	public static bool CanShowRevive=false;
	/// <summary>
	/// Chosen when the delivery pop-up opens. WaitBeforeStarting uses it to pick UpdateHen or
	/// UpdateCow once that pop-up closes.
	/// </summary>
	private bool isHen;

	[SerializeField]
	private GameObject _MapsUI;

	[SerializeField]
	private GUIText gAvailableWood;
	[SerializeField]
	private GUIText gLoadedWood;
	[SerializeField]
	private GUIText gMaxWoodLoaded;
	/// <summary>
	/// Wood at the wood point not yet on the truck. AddWood moves one unit from here onto the
	/// truck, and RemoveWood and WoodLoadingPopUpClose move units back.
	/// </summary>
	public int mi_AvailableWood;

	[SerializeField]
	private GUIText _gSellingCost;
	[SerializeField]
	private GUIText _gSellingCount;
	[SerializeField]
	private GUIText _gSellingTotalCost;

	/// <summary>
	/// Computed by SetCostForSellingGoods when the selling pop-up opens and paid by
	/// OnSellWoodClick, so the sale pays what was shown.
	/// </summary>
	private int totalCoinGained;
	/// <summary>
	/// Holds the loaded count of wood, hens or cows captured just before the load is emptied. The
	/// delayed LevelsManager updates read it later.
	/// </summary>
	private int woodCount;
	/// <summary>
	/// Level number from before OnLevelCompleted advanced iCurrentLevel. Retry on the complete
	/// screen restores it.
	/// </summary>
	private int iCompletedLevel;

	[SerializeField]
	private ButtonAnims _UIExitPopUp;
	/// <summary>
	/// State to return to when the exit pop-up closes. Only IN_LEVELCOMPLETE and IN_LEVELFAIL also
	/// hide and restore a panel.
	/// </summary>
	private eGAME_STATE _prevState;

	[SerializeField]
	private ButtonAnims _ShopPage;

	[SerializeField]
	private GameObject _TaskPopUp;

	[SerializeField]
	private ButtonAnims LevelFailed;
	[SerializeField]
	private ButtonAnims LevelCompleted;
	[SerializeField]
	private ButtonAnims InGameExitPopUp;
	[SerializeField]
	private ButtonAnims FreeRoamExitPopUp;
	[SerializeField]
	private GUITexture _NextLevelBtn;


	[SerializeField]
	private ButtonAnims _ratePopUP;

	[SerializeField]
	private AudioClip _TractorIdle;
	[SerializeField]
	private AudioClip _TractorMoving;

	[SerializeField]
	private AudioClip _carIdle;
	[SerializeField]
	private AudioClip _carMoving;

	[SerializeField]
	private AudioSource _AudSource;
	void Awake ()
	{
		
		// Reset on every load. The ad-flag branch of instruction 1 needs this to be non-zero, so
		// it can only run from the second time instruction 1 is shown in one free-roam scene.
		PlayerPrefs.SetInt("ISFirstTimeIns",0);
		// The coin-shop UI stays hidden while button instructions are pending, on a level-1 run
		// before they have been shown once, and always in free roam. Clearing sShowButtonIns makes
		// CheckForShowInstructions walk tags 101 to 105, so free roam replays them on every load.
		if(PlayerPrefs.GetInt(GlobalVariables.sShowButtonIns) == 0 || (GlobalVariables.iCurrentLevel==1 && GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS && PlayerPrefs.GetInt("ShowInstructionOnce")==0) || GlobalVariables.mGameMode==eGAMEPLAY_MODE.FREE_ROAM )
		{
			PlayerPrefs.SetInt(GlobalVariables.sShowButtonIns,0);
			SetDisablingUI(g_CoinShopUI);
		}
		else
			SetEnablingUI(g_CoinShopUI);

		GlobalVariables.mGameScene=eCURRENTSCENE.GAMEPLAY;

		// Free roam runs as level 0, so none of the level-specific branches in this class match
		// it.
		if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.FREE_ROAM)
			GlobalVariables.iCurrentLevel = 0;

		Instance = this;

		// The vehicles must exist before Start, which finds them by the names given here.
		SetSelectedVehiclesForGame ();
		SetDataOnGameStart ();

		setCoinsData ();

		Debug.Log ("Current Level: " + GlobalVariables.iCurrentLevel);
	}

	/// <summary>
	/// Only hides the steering wheel and gameplay UI. mGameState stays GAMEPLAY, so
	/// UpdateFunctionalities keeps running until VideoCancel or VideoAdd15Sec is called.
	/// </summary>
	public void OntimeZero()
	{
        SteeringWheel.SetActive(false);
        DisableGameplay ();
	}

	/// <summary>
	/// CanShowRevive is set to true here. mGameState is set to IN_LEVELFAIL before OnLevelFailed,
	/// which sets it again.
	/// </summary>
	public void VideoCancel()
	{
		CanShowRevive = true;
		VideoCanvas.SetActive (false);
		GlobalVariables.mGameState = eGAME_STATE.IN_LEVELFAIL;
		OnLevelFailed ();
        
	}
	public GameObject VideoCanvas;
	public GameObject LCVideoCanvas;
	/// <summary>
	/// Brings the controls back, hides the video prompt and asks GameTimerHandler to extend the
	/// timer.
	/// </summary>
	public void VideoAdd15Sec()
	{
        SteeringWheel.SetActive(true);
        EnableGamePlay ();
		VideoCanvas.SetActive (false);
		GameTimerHandler.Instance.Add15Sec ();
	}

	/// <summary>
	/// Reads the balance from PlayerPrefs each time. A missing key reads as 0.
	/// </summary>
	public void setCoinsData ()
	{
		g_CoinsText.GetComponent<GUIText>().text = string.Empty + PlayerPrefs.GetInt (GlobalVariables.sCoinsAvaliable);
	}

	/// <summary>
	/// Each clone is renamed because Start and other code find these objects by exact name. In
	/// levels 1 to 3 some spawn points come from scene objects found by name, and GameObject.Find
	/// returns null when such an object is missing, so the .transform access that follows throws.
	/// </summary>
	private void SetSelectedVehiclesForGame ()
	{
		//Tractor
		GameObject Tractor=(GameObject)Instantiate(Tractors[GlobalVariables.iTractorID]);
		// Start's GameObject.Find("Tractor") relies on this name, as it does on "Truck" and
		// "Tractor_Trailor" below.
		Tractor.gameObject.name="Tractor";
        if (GlobalVariables.iCurrentLevel == 2)
        {
            t_TractorPos = GameObject.Find("TractorPosL1").transform;
        }
		Tractor.transform.position=t_TractorPos.position;
		Tractor.transform.rotation=t_TractorPos.rotation;

		
		//MiniTruck
		GameObject MinTruck=(GameObject)Instantiate(MiniTruck[GlobalVariables.iTruckID]);   
		MinTruck.gameObject.name="Truck";
		MinTruck.transform.position=t_MiniTruck.position;
		MinTruck.transform.rotation=t_MiniTruck.rotation;

		
		//Trailor
		GameObject MiniTrailor=(GameObject)Instantiate(Trailor[GlobalVariables.iTrailorID]);
		MiniTrailor.gameObject.name="Tractor_Trailor";
		MiniTrailor.transform.position=t_Trailor.position;
		MiniTrailor.transform.rotation=t_Trailor.rotation;

		//Plower
		GameObject MiniPlower=(GameObject)Instantiate(Plower[GlobalVariables.iPlowerID]);
		MiniPlower.gameObject.name="Plower";
        if (GlobalVariables.iCurrentLevel == 1 || GlobalVariables.iCurrentLevel == 2)
        {
            t_Plower = GameObject.Find("PlowerPosL1").transform;
        }
		MiniPlower.transform.position=t_Plower.position;
		MiniPlower.transform.rotation=t_Plower.rotation;

		//Seeder
		GameObject MiniSeeder=(GameObject)Instantiate(Seeder[GlobalVariables.iSeederID]);
		MiniSeeder.gameObject.name="Seeder";
		MiniSeeder.transform.position=t_Seeder.position;
		MiniSeeder.transform.rotation=t_Seeder.rotation;

		//Wheat Harvester
		GameObject WheatHarvester=(GameObject)Instantiate(this.WheatHarvester[GlobalVariables.iWheatHarID]);
		WheatHarvester.gameObject.name="WheatHarvester";
		WheatHarvester.transform.position=t_WheatHar.position;
		WheatHarvester.transform.rotation=t_WheatHar.rotation;

		//Corn Harvester
		GameObject CornHarvester=(GameObject)Instantiate(this.CornHarvester[GlobalVariables.iCornHarID]);
		CornHarvester.gameObject.name="CornHarvester";
        if (GlobalVariables.iCurrentLevel == 3)
        {
            t_CornHar = GameObject.Find("CornHarvesterPosL1").transform;
        }
        CornHarvester.transform.position = t_CornHar.position;
		CornHarvester.transform.rotation=t_CornHar.rotation;


        // Parented so the trigger moves with the tractor. Start re-parents it to the combiner in
        // level 3, and instruction 10 moves it back to the tractor.
        gParkingTrigger.transform.parent = Tractor.transform;
        // In level 3 the scene's "Combiner1" is moved to the level's spawn point. g_Combiner is
        // still null in Awake, so it is looked up here first.
        if (GlobalVariables.iCurrentLevel == 3)
        {
            t_Combiner = GameObject.Find("CombinerPosL1").transform;
            if(g_Combiner==null)
            {
                g_Combiner = GameObject.Find("Combiner1");
            }
            g_Combiner.transform.position = t_Combiner.position;
            g_Combiner.transform.rotation = t_Combiner.rotation;
        }
            

	}

	/// <summary>
	/// GlobalVariables keeps values across scenes, so the vehicle and tool selection is reset to
	/// the tractor with no tool before Start reads it.
	/// </summary>
	private void SetDataOnGameStart ()
	{
		GlobalVariables.mHarverterType = eHARVESTER.WHEAT;
		GlobalVariables.mToolType = eTOOLTYPE.NONE;
		GlobalVariables.mTractor = eTRACTOR.TRACTOR_1;
		GlobalVariables.mTruck = eTRUCK.TRUCK_1;
		GlobalVariables.mVehicleType = eVEHICLETYPES.TRACTOR;

		UpdateWoodCount (0);
		// Collected here, so UpdateFunctionalities skips the fuel lights only if the parent has no
		// GUITexture children.
		_PetrolLights = g_PetrolLightParent.GetComponentsInChildren<GUITexture>();
	}


	private void ParseDataSavedFromJSON ()
	{
	}

	private void saveDataToJSONFile ()
	{
	}

	private void EnableGamePlay ()
	{
		SteeringWheel.SetActive (true);
		SetEnablingUI (gGameplayUI);
	}

	private void DisableGameplay ()
	{
		SteeringWheel.SetActive (false);
		SetDisablingUI (gGameplayUI);
	}

	/// <summary>
	/// Closing a pop-up sets GAMEPLAY at once and hides the pop-up after the delay. If the level
	/// ended or a pop-up opened in the meantime, the pop-up is left as it is.
	/// </summary>
	private IEnumerator WaitBeforeStarting (float delayTime, GameObject _obj)
	{
		yield return new WaitForSeconds (delayTime);

		if(GlobalVariables.mGameState==eGAME_STATE.IN_LEVELCOMPLETE || GlobalVariables.mGameState==eGAME_STATE.IN_LEVELFAIL)
			yield break;

		// A pop-up opened during the delay keeps its state and controls, and this one is left as it is.
		if(GlobalVariables.mGameState==eGAME_STATE.GAMEPLAY)
		{
			EnableGamePlay ();
			SetDisablingUI (_obj);
		}

		// The delivered hens or cows reach the level progress once, when the delivery pop-up closes.
		if(_obj!=_AnimalsPurchaseFinsihedPopUp.gameObject)
			yield break;
		if(isHen)
			CehckForLevleCompleteHen();
		else
			CehckForLevleCompleteCow();
	}

	/// <summary>
	/// Visibility is done by layer instead of SetActive, so hidden panels keep their scripts
	/// running. GetComponentsInChildren includes the root and skips children that are inactive at
	/// call time, so those keep their old layer.
	/// </summary>
	private void SetEnablingUI (GameObject _Obj)
	{
		_Obj.layer = GlobalVariables.iVisibleLayer;

		Transform[] _transforms = _Obj.transform.GetComponentsInChildren<Transform> ();

		foreach (Transform trans in _transforms)
		{
			trans.gameObject.layer = GlobalVariables.iVisibleLayer;
		}
	}

	private void SetDisablingUI (GameObject _Obj)
	{
		_Obj.layer = GlobalVariables.iInvisibleLayer;

		Transform[] _transforms = _Obj.transform.GetComponentsInChildren<Transform> ();
		
		foreach (Transform trans in _transforms)
		{
			trans.gameObject.layer = GlobalVariables.iInvisibleLayer;
		}
	}

	/// <summary>
	/// Picks the text for a tag, records the tag in iInstructionCount, pauses gameplay and hands
	/// the text to InstructionHandler. Tags are 1 to 5 for the tutorial, 10 for a full combiner,
	/// 101 to 105 for buttons, 201 for the level task and 301 for the intro. Any other tag still
	/// pauses gameplay, with an empty text.
	/// </summary>
	public void ShowInstruction (int insTag)
	{
		string _text=string.Empty;
		GlobalVariables.iInstructionCount = insTag;

        #region TRACTER(1,2)
        switch(insTag)
        {
		case 1:
            _text = "Welcome Farmer, Lets do farming together \n attach the plower with tractor which is \n behind tractor.";
			// The destination guide on gParkingTrigger is enabled only in LEVELS mode for level 1,
			// pointing at destination 0. Everywhere else it is switched off.
			if(GlobalVariables.iCurrentLevel==1 && GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS)
			{
				gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
				gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(0);
			}
			else
			{
				gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(false);
			}
			// Both flags are set only once ISFirstTimeIns was already 1 and ShowAdOnInsComplete is
			// still 0. Instruction 102 clears ShowAdOnInsComplete again.
			if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.FREE_ROAM && PlayerPrefs.GetInt("ISFirstTimeIns")!=0 && PlayerPrefs.GetInt("ShowAdOnInsComplete")==0  )
			{
				PlayerPrefs.SetInt("adShownInFreeMode",1);
				PlayerPrefs.SetInt("ShowAdOnInsComplete",1);
				Debug.Log("ShowAdd");
			}

			if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.FREE_ROAM)
			{
				PlayerPrefs.SetInt("ISFirstTimeIns",1);
			}
            break;

		case 2:
            _text = "Good, now we need a land to plow \n and cultivate crops, So let's move to land.";
			if(GlobalVariables.iCurrentLevel==2 && GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS)
			{
				gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
				gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(1);
			}
			else
			{
				gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(false);
			}
            break;

		case 3:
            _text = "Welldone, You are learning faster. Now we have \n a big task ahead.Lets plow land first.\n Click enable plowing(Right Top) button to start.";
            break;

		case 4:
            _text = "Excellent, Now detach plower from vehicle (use \n left top button) then find seeder machine and \n seed land where we have done plowing";
            break;

		case 5:
            _text = "You are becoming master in farming. Lets wait \n for sometime so crops can grow. Until that let's \n find petrol bunk and refill vehicle fuel.";
            break;
        #endregion

        #region COMBINER(10)
        #endregion
		case 10:
            _text = "Combiner capacity is full.Now select the TRACTOR\nthen attach it to the TRAILER to transport the crops\nto the selling point.";
			// In level 3, the tractor gets the change-vehicle hint and the guide trigger 3 units
			// above it, pointing to destination 4. Setting handInsCount to 5 lets
			// ChangeVehicleButtonClick clear the hint once the tractor is selected.
			if(GlobalVariables.iCurrentLevel==3)
			{
				HandInstructions(HandInsEnum.ChangeVehicle);
				gParkingTrigger.transform.parent = g_Tractor.transform;
				gParkingTrigger.transform.localPosition=new Vector3(0f,3f,0f);
				
				gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
				gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(4);
				handInsCount=5;
			}
            break;

		#region BUTTON (101,102,103,104,105,201)
        case 101:
            _text = "Tap to Change Controls";
            break;

        case 102:
		PlayerPrefs.SetInt("ShowAdOnInsComplete",0);

            _text = "Tap to Change Vehicles";
            break;

        case 103:
            _text = "If you dont have enough coins to buy tools.\nTap to inApp Purchase";
            break;

        case 104:
            _text = "Indicates available fuel percentage  and task\ncompletion percentage";
            break;

        case 105:
            _text = "To pause game";
            break;

		// Levels outside 1 to 10 match no branch and leave the text empty.
		case 201:
			if(GlobalVariables.iCurrentLevel==1)
			{
				_text="TASK : Attach the PLOWER to the Tractor.\n                     REWARD:$1000";
			}
			else if(GlobalVariables.iCurrentLevel==2)
			{
				_text="TASK : Attach the PLOWER to the Tractor then\nplow the field.\n                     REWARD:$1500\n\nNote:You don't have to seed the whole field,\nseed it till PERCENTAGE reaches 20%.";
			}
			else if(GlobalVariables.iCurrentLevel==3)
			{
				_text="TASK : Crops are ready.Use HARVEST COMBINER\nwith CORN HARVESTER to Harvest the Crop.\n\nNote:You don't have to harvest the whole field,\nharvest it till PERCENTAGE reaches 70%.";
			}
			else if(GlobalVariables.iCurrentLevel==4)
			{
				_text="Task : Buy 10 WOOD LOGS from WOOD POINT and\nSELL them at SELLING POINT to earn PROFIT.\n\nNote:Look at the MAP to find WOOD POINT.";
			}
			else if(GlobalVariables.iCurrentLevel==5)
			{
				_text="Task : Buy 10 HENS from ANIMAL POINT and\ntransport to your ANIMAL FARM to get REWARD.\n\nNote:Look at the MAP to find ANIMAL FARM.";
			}
			else if(GlobalVariables.iCurrentLevel==6)
			{
				_text="TASK : Time to do more work Farmer.\nLets plow and seed land with Corn plant.";
			}
			else if(GlobalVariables.iCurrentLevel==7)
			{
				_text="TASK : Crops are ready to harvest.\nLets make money by harvesting and selling it.\nSell crops for atleast $1000 ";
			}
			else if(GlobalVariables.iCurrentLevel==8)
			{
				_text="TASK : Sell 50 wood, Add 50 hen in your\nfarm.";
			}
			else if(GlobalVariables.iCurrentLevel==9)
			{
				_text="TASK : Make $1500  by Plowing ,Seeding and\ncultivating crops and selling it.";
			}
			else if(GlobalVariables.iCurrentLevel==10)
			{
				_text="TASK : Make $3000  by Plowing ,Seeding and\ncultivating crops and selling it.";
			}
            break;
        #endregion

		#region FIRSTINTROANIMATION(301)
        // iInstructionCount is overwritten with 1 even though the tag passed to InstructionHandler
        // stays 301.
        case 301:
		GlobalVariables.iInstructionCount=1;
            _text = "Welcome Farmer, play Farming Simulator and\nimmerse yourself into the lives of agriculturist\nto become a real farmer.";
            break;
            #endregion

        }

       


		// The state is set before InstructionHandler is called, so the next click is routed to the
		// INSTRUCTIONS case of OnButtonClick, whose OK or back button calls closeInstruction.
		DisableGameplay ();
        GlobalVariables.mGameState=eGAME_STATE.INSTRUCTIONS;
		InstructionHandler.Instance.ShowInstruction (_text, insTag);
	}

	/// <summary>
	/// Moves the pulsing hand to _HandPos[(int)insTag]. Any running iTween on it is removed first
	/// so pulses do not stack. Any tag but NoIns starts a looping ping-pong scale and blocks the
	/// other gated buttons through isHandInsAvaliable.
	/// </summary>
	public void HandInstructions(HandInsEnum insTag)
	{
		_mHandInsEnum=insTag;
		
		int handVal=(int)insTag;
		isHandInsAvaliable=true;
		_HandTexture.transform.position=_HandPos[handVal];
		
		if(_HandTexture.GetComponent<iTween>())
			DestroyObject(_HandTexture.GetComponent<iTween>());
		
		switch (_mHandInsEnum)
		{
		case HandInsEnum.Accel:
		case HandInsEnum.Break:
		case HandInsEnum.Gear:
		case HandInsEnum.ToolAction:
		case HandInsEnum.ChangeVehicle:
		case HandInsEnum.Maps:
			iTween.ScaleTo(_HandTexture, iTween.Hash("scale", new Vector3(-0.03f, -0.03f,-0.02f), "time", 0.25f, "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong));
			break;
		// NoIns clears the gating flag and removes the tween again. The hand is still moved to
		// _HandPos[5].
		case HandInsEnum.NoIns:
			isHandInsAvaliable=false;
			if(_HandTexture.GetComponent<iTween>())
				DestroyObject(_HandTexture.GetComponent<iTween>());
			break;
		}
	}
	
	/// <summary>
	/// GAMEPLAY is restored before CheckForShowInstructions, which may open the next instruction at
	/// once and put the state back to INSTRUCTIONS.
	/// </summary>
	public void closeInstruction ()
	{
		EnableGamePlay();
		InstructionHandler.Instance.CloseInstruction ();
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		CheckForShowInstructions();
	}

	private void CheckForShowInstructions()
	{
		//if true i.e 0  then we need to show all ins
		if(PlayerPrefs.GetInt(GlobalVariables.sShowButtonIns) == 0)
		{
			// Example: the first close after Start moves insVal from 100 to 101, and each later OK
			// shows the next tag. Once 105 is reached, ShowInstruction(105) is followed in the
			// same call by ShowInstruction(201), or by 1 in free roam, and the flags are saved so
			// the sequence does not repeat.
			insVal++;
			ShowInstruction(insVal);

			if(insVal>=105)
			{
				PlayerPrefs.SetInt(GlobalVariables.sShowButtonIns,1);
				PlayerPrefs.SetInt("ShowInstructionOnce",1);
				if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS)
					ShowInstruction(201);
				else
					ShowInstruction(1);
			}
		}
		//its regular game play mode
		else
		{
			//after all ins done then now activate coin shop
			SetEnablingUI(g_CoinShopUI);

			// Runs once per scene: handInsCount becomes 1 even in levels that get no hint. Level 1
			// starts with the accelerate hint, and levels 3 and 4 with the change-vehicle hint.
			if(handInsCount==0)
			{
				if(GlobalVariables.iCurrentLevel==1)
					HandInstructions(HandInsEnum.Accel);
				else if(GlobalVariables.iCurrentLevel==3)
					HandInstructions(HandInsEnum.ChangeVehicle);
				else if(GlobalVariables.iCurrentLevel==4)
					HandInstructions(HandInsEnum.ChangeVehicle);
				handInsCount=1;
			}
		}
	}


	/// <summary>
	/// The camera fades in over 0.75 s. The hand hint is cleared before anything can test
	/// isHandInsAvaliable, and the state is set to GAMEPLAY before ShowInstruction replaces it with
	/// INSTRUCTIONS.
	/// </summary>
	void Start ()
	{
		CanShowRevive=true;
		iTween.CameraFadeAdd(_CameraFadeTexture);
		iTween.CameraFadeFrom (1f, 0.75f);
		HandInstructions(HandInsEnum.NoIns);

		Instance = this;
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;

		// These names come from SetSelectedVehiclesForGame, except "Combiner1", which must already
		// be in the scene. If it is missing, g_Combiner is null and the wheel-physics call below
		// throws.
		g_Tractor = GameObject.Find("Tractor");
		g_Truck=GameObject.Find("Truck");
		g_Combiner=GameObject.Find("Combiner1");
		g_Trailor=GameObject.Find("Tractor_Trailor");

		// Awake parented the trigger to the tractor. Level 3 starts on the combiner's task, so it
		// is moved there.
		if(GlobalVariables.iCurrentLevel==3)
		{
			gParkingTrigger.transform.parent = g_Combiner.transform;
		}

		//Initializing Main Objects
		g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
		// Only the tractor gets wheel physics at start, matching g_CurrentlySelectedObj and
		// mVehicleType set in SetDataOnGameStart.
		g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
		g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);

		PlayerPrefs.SetString("Vehicle", "Tractor");
		g_CurrentlySelectedObj = g_Tractor;
		GlobalVariables.mToolType = eTOOLTYPE.NONE;
		CameraTouchMovementControl.Instance.OnChangeCameraPosition (false);
		// Every scene starts with button controls, whatever mode was used last.
		OnInputChangeVehicleController (eVEHICLECONTROLS.BUTTON);
		
		
		SetBreakJointButtonVisibilityBasedOnVehicles ();
		SetStartActivityButtonVisibilityBasedOnCollision ();

		if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS)
		{
			ShowInstruction(201);
		}
		else
		{
			ShowInstruction(1);
		}

		// In the intro scene, instruction 301 is requested right after 201 or 1, so
		// iInstructionCount ends at 1.
		if(GlobalVariables.mb_IsIntroScene)
		{
			ShowInstruction(301);

		}

		// This block runs after the instruction calls and decides the final guide setup: levels 1
		// to 3 get a height and a destination, and all other levels and free roam switch it off.
		if(GlobalVariables.iCurrentLevel==1)
		{
			gParkingTrigger.transform.localPosition=new Vector3(0f,3f,0f);
			gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
			gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(0);
		}
		else if(GlobalVariables.iCurrentLevel==2)
		{
			gParkingTrigger.transform.localPosition=new Vector3(0f,3f,0f);
			gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
			gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(2);
		}
		else if(GlobalVariables.iCurrentLevel==3)
		{
			gParkingTrigger.transform.localPosition=new Vector3(0f,6f,0f);
			gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
			gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(3);
		}
		else
		{
			gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(false);
		}

		PlaySoundForVehicle();

		AdsManager.Instance.SetStatus(ReachedPage.InGame,GlobalVariables.iCurrentLevel);

		// The key is written once per level number. Later loads of the same level skip the block.
		if(PlayerPrefs.GetInt("SC1LV"+GlobalVariables.iCurrentLevel,0) == 0)
		{
			PlayerPrefs.SetInt("SC1LV"+GlobalVariables.iCurrentLevel,1);
			Debug.Log("done tracking for SC1 level No="+GlobalVariables.iCurrentLevel);
		}
	}
	
	void Update ()
	{
		// Only the first touch is looked at, and only in the frame it ends.
		if (Input.touchCount > 0)
		{
			Touch[] touches = Input.touches;
			if (touches[0].phase == TouchPhase.Ended)
				InputHandler (touches[0].position);
		}



		// Counts down in every state, including pauses and pop-ups, so the 5 s cooldown keeps
		// running while a pop-up is open.
		if(enablePopUpTimer>0)
			enablePopUpTimer-=Time.deltaTime;


		UpdateFunctionalities ();
	}

	void UpdateFunctionalities ()
	{
		// Audio is updated before the state check, so engine sound follows input even during
		// pop-ups. Only the level-fail and level-complete states silence it, inside
		// PlaySoundForVehicle.
		PlaySoundForVehicle ();

		//return if not in gameplay state
		if (GlobalVariables.mGameState!=eGAME_STATE.GAMEPLAY)
			return;
		
		// In LEVELS mode the timer is held at 0. In other modes it only accumulates during
		// GAMEPLAY, so time spent in pop-ups does not count.
		if(GlobalVariables.mGameMode!=eGAMEPLAY_MODE.LEVELS)
		{
			_ftimerForCheckFreeroam+=Time.deltaTime;
		}
		else
			_ftimerForCheckFreeroam=0f;
		
		// Example: after 120 s of free-roam gameplay the exit pop-up appears and the next
		// threshold becomes 180 s. The one after that is 170 s, and after that it is 20000 s.
		if(_ftimerForCheckFreeroam>=_fTargetTimerforFreeRoamCheck)
		{
			_ftimerForCheckFreeroam=0f;
			if(_fTargetTimerforFreeRoamCheck==120f)
				_fTargetTimerforFreeRoamCheck=180f;
			else if(_fTargetTimerforFreeRoamCheck==180f)
				_fTargetTimerforFreeRoamCheck=170f;
			else
				_fTargetTimerforFreeRoamCheck=20000f;

			ShowInFreeRoamExitPopUp();
			

		}

		if (_PetrolLights != null && _PetrolLights.Length > 0) 
		{
			// Read from whichever vehicle is selected, so switching vehicles shows that vehicle's
			// fuel on the next frame.
			float _percentage = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mf_PetrolAvaliablePercentage;

			// Integer division floors the rounded percentage to tens. For example, 47.6% rounds to
			// 48, and 48 / 10 gives 4, so lights 0 to 3 light up, which is four lights.
			int _noOfLightsToEnable = Mathf.RoundToInt( Mathf.RoundToInt(_percentage) / 10 );
			// Any fuel above zero that rounds below 10 keeps one light on. For example, 4.6%
			// rounds to 5, integer division gives 0, and the count is forced to 1.
			if(_noOfLightsToEnable==0 && _percentage>0)
				_noOfLightsToEnable=1;
			
			// Returning here skips the loop when the count is unchanged. This is safe only while
			// the light update stays the last step of the method.
			if(previousEnableDcount==_noOfLightsToEnable)
				return;

			previousEnableDcount=_noOfLightsToEnable;
			for(int _i=0;_i<_PetrolLights.Length;_i++)
			{
				// A count of n shows n lights, and a count of 0 shows none.
				if(_i<_noOfLightsToEnable)
				{

					_PetrolLights[_i].enabled=true;
				}
				else
				{

					_PetrolLights[_i].enabled=false;

				}
			}
		}
	}

	public void UpdatePercentage (string _percentage)
	{
		_PercentageFinished.text = _percentage;
	}

	private void InputHandler (Vector3 pos)
	{

	}

#region Button Function CALLS
	
	//Function to call when tool is attached with Plower.
	public void OnAttachingToolWithVehicle ()
	{
		// Switches the camera to its tool view and resets the tool's animation. The selected
		// vehicle must already have mg_AttachedTool set.
		CameraTouchMovementControl.Instance.OnChangeCameraPosition (true);
		g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mg_AttachedTool.GetComponent<ToolsHandler>().OnToolAttachedSetToDefalutAnimation();

	}
	
	//Function to call when tool is removed from Plower
	public void OnRemovingToolFromVehicle ()
	{
		CameraTouchMovementControl.Instance.OnChangeCameraPosition (false);
	}

	/// <summary>
	/// Only reacts while the tractor is selected. The rigid-body status is set to true while
	/// unloading and back to false by OnUnloadingFinishStartVehicleMovement.
	/// </summary>
	public void OnUnloadingStopVehicleMovement ()
	{
		if(GlobalVariables.mVehicleType==eVEHICLETYPES.TRACTOR)
		{
			SoundsManager.Instance.PlayTractorUnloading();
			g_Tractor.GetComponent<VehicleUserController>().ChangeRigidBodyStatus(true);
		}
	}
	public void OnUnloadingFinishStartVehicleMovement ()
	{
		if(GlobalVariables.mVehicleType==eVEHICLETYPES.TRACTOR)
		{
			g_Tractor.GetComponent<VehicleUserController>().ChangeRigidBodyStatus(false);
		}
		// Called whichever vehicle is selected, so finishing an unload always ends the level.
		OnLevelCompleted ();
	}
	
	/// <summary>
	/// Each click flips between forward and reverse and moves the gear light to the matching
	/// _GearPos entry.
	/// </summary>
	public void OnChangeGearClick ()
	{
		if (mb_IsReverse)
		{	
			mb_IsReverse = false;
			g_GearBoxLight.transform.position = _GearPos[0];
		}
		else
		{
			mb_IsReverse = true;
			g_GearBoxLight.transform.position = _GearPos[1];
		}

	}
	
	/// <summary>
	/// The remove-joint button shows only while the selected vehicle reports a tool attached. A
	/// selected object without VehicleUserController hides it.
	/// </summary>
	public void SetBreakJointButtonVisibilityBasedOnVehicles ()
	{
		bool _toolAttached = false;
		
		if (g_CurrentlySelectedObj.GetComponent<VehicleUserController>())
		{
			_toolAttached = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mb_IsToolAttached;
		}
		
		if (_toolAttached)
		{
			g_BreakJointButton.GetComponent<GUITexture>().enabled = true;
		}
		else
		{
			g_BreakJointButton.GetComponent<GUITexture>().enabled = false;
		}
		
	}
	
	public void SetStartActivityButtonVisibilityBasedOnCollision ()
	{
		bool _toolAttached = false;
		
		if (g_CurrentlySelectedObj.GetComponent<VehicleUserController>())
		{
			_toolAttached = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mb_IsToolStartActivityVisible;
		}
		
		// Called first so that mbIsToolActivityStarted reflects the vehicle before the light below
		// copies it.
		ChangeTextureForStartActivityButton ();
		
		// Loader tools (cow, hen and wood) never show the start-activity button, even when the
		// vehicle reports it visible.
		if (_toolAttached && GlobalVariables.mToolType != eTOOLTYPE.COWLOADER && GlobalVariables.mToolType != eTOOLTYPE.HENLOADER && GlobalVariables.mToolType != eTOOLTYPE.WOODLOADER)
		{
			g_StartToolActivityButton.GetComponent<GUITexture>().enabled = true;
			g_StartToolActivityLight.GetComponent<GUITexture>().enabled = GlobalVariables.mbIsToolActivityStarted;
		}
		else
		{
			g_StartToolActivityButton.GetComponent<GUITexture>().enabled = false;
			g_StartToolActivityLight.GetComponent<GUITexture>().enabled = false;
		}
		
	}
	
	/// <summary>
	/// Copies the vehicle's farming flag into the global mbIsToolActivityStarted and shows the
	/// activity light to match. Without a VehicleUserController, both read as off.
	/// </summary>
	public void ChangeTextureForStartActivityButton ()
	{
		bool _toolAttachedActivityStarted = false;
		
		if (g_CurrentlySelectedObj.GetComponent<VehicleUserController>())
		{
			_toolAttachedActivityStarted = g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mb_IsToolStartActivityFarming;
		}
		
		if (_toolAttachedActivityStarted)
		{
			GlobalVariables.mbIsToolActivityStarted = true;
			g_StartToolActivityLight.GetComponent<GUITexture>().enabled = true;
		}
		else
		{
			GlobalVariables.mbIsToolActivityStarted = false;
			g_StartToolActivityLight.GetComponent<GUITexture>().enabled = false;
		}
	}

	/// <summary>
	/// A button name means different things depending on mGameState, and "UnityBackButton" acts as
	/// Close or Cancel in most pop-up states. In GAMEPLAY, a showing hand hint blocks every gated
	/// button except the one it points at.
	/// </summary>
	public void OnButtonClick (string _sButtonName)
	{
		Debug.Log("STATE :"+GlobalVariables.mGameState);
		// False only after a home or retry click, so nothing is handled while the scene reloads.
		if(!isTouchEnabled)
			return;
		switch(GlobalVariables.mGameState)
		{
		case eGAME_STATE.GAMEPLAY:

			if (_sButtonName == "RemoveJoint")
			{
				if(!isHandInsAvaliable)
				{
					SoundsManager.Instance.OnJointSound();
					OnRemoveJointClick ();
					UpdatePercentage (string.Empty);
				}
			}
			else if (_sButtonName == "ChangeControls")
			{
				if(!isHandInsAvaliable)
				{
					SoundsManager.Instance.OnButtonClickPlaySound();
					ChangeInputControls ();
				}
			}
			else if (_sButtonName == "ChangeVehicle")
			{
				// Flipping isIdleSound makes PlaySoundForVehicle restart with the newly selected
				// vehicle's clip on the next frame.
				if(!isHandInsAvaliable ||(isHandInsAvaliable && _mHandInsEnum==HandInsEnum.ChangeVehicle))
				{
					ChangeVehicleButtonClick ();
					isIdleSound=!isIdleSound;
				}
			}
			else if (_sButtonName == "StartToolActivity")
			{
				if(!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum==HandInsEnum.ToolAction))
				{
					SoundsManager.Instance.OnButtonClickPlaySound();
					OnStartToolActivityClick ();
					HandInstructions(HandInsEnum.NoIns);
				}
			}
			else if (_sButtonName == "GearBox")
			{
				if(!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum==HandInsEnum.Gear))
				{
					SoundsManager.Instance.OnGearSound();
					HandInstructions(HandInsEnum.NoIns);
					OnChangeGearClick ();
				}
			}
			else if(_sButtonName== "Pause")
			{
				if(!isHandInsAvaliable)
				{
                    Debug.Log("Pause");
					SoundsManager.Instance.OnButtonClickPlaySound();
					OnPauseClick();
				}
			}
			else if(_sButtonName== "ShopButton")
			{
				if(!isHandInsAvaliable)
				{
				SoundsManager.Instance.OnButtonClickPlaySound();
                ShowShopPopUp();
				}
			}
			else if(_sButtonName== "TaskButton")
			{
				if(!isHandInsAvaliable)
				{
				SoundsManager.Instance.OnButtonClickPlaySound();
				if(isTaskOpened)
					OnCloseTask();
				else
					OnOpenTask();
				}
			}
			else if(_sButtonName== "Maps")
			{
				if(!isHandInsAvaliable || (isHandInsAvaliable && _mHandInsEnum==HandInsEnum.Maps))
				{
					// The Maps hint is cleared before OnEnablePopUp runs, so if the 5 s cooldown
					// drops the request, the hint is gone while the map stays closed.
					if(isHandInsAvaliable && _mHandInsEnum==HandInsEnum.Maps)
						HandInstructions(HandInsEnum.NoIns);
					OnEnablePopUp(eGAME_STATE.IN_MAPS);
				}
			}
			else if(_sButtonName== "Instructions")
			{
				if(!isHandInsAvaliable)
				{
					ShowInstruction(201);
				}
			}


			else if (_sButtonName == "UnityBackButton")
			{
				if (!isHandInsAvaliable && !GlobalVariables.mb_IsIntroScene)
				{
					ShowInGameExitPopUp ();
				}
			}
			
			break;
		case eGAME_STATE.IN_REFILL:

			if (_sButtonName == "Yes")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnRefillYesClick ();
			}
			else if (_sButtonName == "No" || _sButtonName == "UnityBackButton")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnRefillNoClick ();
			}
			break;
			
		case eGAME_STATE.IN_ANIMALSPCHS:
			if (_sButtonName == "BuyHen")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnBuyHenClick ();
				
			}
			else if (_sButtonName == "BuyCow")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnBuyCowClick ();
			}
			else if (_sButtonName == "Cancel" || _sButtonName == "UnityBackButton")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				CloseAnimalPurchasePopUp ();
			}
			else if (_sButtonName == "OK")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnAnimalPurchaseOkClick ();
			}
			break;
			
		case eGAME_STATE.IN_ANIMALPURCHSFIN:
			
			if (_sButtonName == "Close")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnAnimalPurchaseFinishedClose ();
			}
			break;
			
		case eGAME_STATE.WOOD_LOADING:
			
			if (_sButtonName == "AddWood")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				AddWood ();
			}
			else if (_sButtonName == "RemoveWood")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				RemoveWood ();
			}
			else if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				WoodLoadingPopUpClose ();
			}
			else if(_sButtonName=="ok")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				WoodLoadOkClick();
			}
			break;
			
		case eGAME_STATE.SELLING_WOOD:
			
			if (_sButtonName == "Sell")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnSellWoodClick ();
			}
			else if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				closeWoodSellingPopUp ();
			}
			break;
			
		case eGAME_STATE.IN_PAUSE:
			
			if (_sButtonName == "Resume" || _sButtonName == "UnityBackButton")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnResumeClick ();
			}
			else if (_sButtonName == "Retry")
			{ 
				SoundsManager.Instance.OnButtonClickPlaySound();
				ShowInGameExitPopUp ();
			}
			else if (_sButtonName == "Home")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnHomeClick ();
			}
			else if (_sButtonName == "Sound")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnSoundClick ();
			}
			break;
		case eGAME_STATE.IN_SHOP:
			if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnShopClose ();
			}
			break;
		case eGAME_STATE.INSTRUCTIONS:
			if (_sButtonName == "OkButton" || _sButtonName == "UnityBackButton")
			{
				closeInstruction();
			}
			break;
		case eGAME_STATE.IN_LEVELFAIL:
			if (_sButtonName == "Home")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnHomeClick ();
			}
			else if(_sButtonName=="Retry")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnRetryClick();
			}
			else if (_sButtonName == "UnityBackButton")
			{
				if(!GlobalVariables.mb_IsIntroScene)
				{
					// The state is saved before showExitPopUp replaces it, so CloseExitPopUp can
					// restore this screen.
					_prevState = GlobalVariables.mGameState;
					showExitPopUp ();
				}
			}
			else if (_sButtonName == "FeedBack")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				ShowFeedBackPopUp ();
			}
			break;
		case eGAME_STATE.IN_LEVELCOMPLETE:
			
			if (_sButtonName == "Share")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnShareClick ();
			}
			else if(_sButtonName=="NextLevel")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnNextLevel();
			}
			else if (_sButtonName == "Home")
			{
				
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnHomeClick ();
			}
			else if(_sButtonName=="Retry")
			{
				// OnLevelCompleted has already advanced iCurrentLevel, so Retry goes back to the
				// level just completed before reloading.
				GlobalVariables.iCurrentLevel=iCompletedLevel;
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnRetryClick();
			}
			else if (_sButtonName == "UnityBackButton")
			{
				if(!GlobalVariables.mb_IsIntroScene)
				{
					_prevState = GlobalVariables.mGameState;
					showExitPopUp ();
				}
			}
			else if (_sButtonName == "Like")
			{
				OnLikeClick();
			}
			break;
			
		case eGAME_STATE.IN_GIFTING:
			if (_sButtonName == "Wheat")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnWheatClick ();
			}
			else if(_sButtonName == "Corn")
			{
				SoundsManager.Instance.OnButtonClickPlaySound();
				OnCornClick ();
			}
			break;

		case eGAME_STATE.IN_MAPS:
			if (_sButtonName == "Close" || _sButtonName == "UnityBackButton")
			{
				OnCloseMaps();
			}
			break;

		case eGAME_STATE.IN_EXITSCREEN:
			
			if (_sButtonName == "Exit")
			{
				Debug.Log("ExitGame");
			}
			else if (_sButtonName == "PlayOn" || _sButtonName == "UnityBackButton")
			{
				CloseExitPopUp();
			}
			else if(_sButtonName=="FeedBack")
			{

			}
			break;

		case eGAME_STATE.IN_RATEPOPUP:
			if (_sButtonName == "Yes")
			{
				OnRateItclick();
			}
			else if(_sButtonName=="No")
			{
				OnNoclick();
			}
			else if(_sButtonName=="Later" || _sButtonName == "UnityBackButton")
			{
				OnLaterclick();
			}
			break;
		case eGAME_STATE.IN_GAMEEXITPOPUP:
			if (_sButtonName == "Exit")
				OnInGameExitYes();
			else if (_sButtonName == "PlayOn" || _sButtonName == "UnityBackButton")
				CloseInGameExitPopUp();
			break;
		case eGAME_STATE.IN_FREEROAM_EXITSCREEN:
			// In this pop-up, Exit returns to the menu and PlayOn continues free roam.
			if (_sButtonName == "Exit")
                OnExitFreeroamClick();
			else if (_sButtonName == "PlayOn")
				OnContinueFreeRoamClick();
			break;
		default:
			break;
		}
	}
	#endregion


#region Level Complete

	/// <summary>
	/// Asks AdsManager for a rewarded video with a coin reward. This method does not change any
	/// state.
	/// </summary>
	public void LCRewardClick()
	{
		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);

	}

#endregion

#region Private Functions
	
	/// <summary>
	/// Only the tractor or the combiner can detach through its controller. With the truck selected,
	/// _temp stays null and only the tool animation is stopped.
	/// </summary>
	private void OnRemoveJointClick ()
	{
		VehicleUserController _temp = null;
		switch (GlobalVariables.mVehicleType)
		{
		case eVEHICLETYPES.TRACTOR:
			_temp = g_Tractor.GetComponent<VehicleUserController>();
			break;
			
		case eVEHICLETYPES.COMBINER:
			_temp = g_Combiner.GetComponent<VehicleUserController>();
			break;
		}
		
		// Needs an attached tool on the selected vehicle. The RemoveJoint button is only made
		// visible while one is.
		g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mg_AttachedTool.GetComponent<ToolsHandler>().StopPlowingAnimation();

		if (_temp)
		{
			_temp.OnRemoveJoint();
		}
	}
	
	/// <summary>
	/// Cycles BUTTON, then STEERING, then TILT, then back to BUTTON. Any other current value falls
	/// back to BUTTON.
	/// </summary>
	private void ChangeInputControls ()
	{
		eVEHICLECONTROLS _temp = eVEHICLECONTROLS.BUTTON;
		switch (GlobalVariables.mVehicleControls)
		{
		case eVEHICLECONTROLS.BUTTON:
			_temp = eVEHICLECONTROLS.STEERING;
			break;
		case eVEHICLECONTROLS.STEERING:
			_temp = eVEHICLECONTROLS.TILT;
			break;
		case eVEHICLECONTROLS.TILT:
			_temp = eVEHICLECONTROLS.BUTTON;
			break;
		}
		
		OnInputChangeVehicleController (_temp);
	}
	private void OnInputChangeVehicleController (eVEHICLECONTROLS _ctrl)
	{
		// All three handlers are turned off first, so exactly one stays active after the switch.
		g_VehicleInputHandler_Button.SetActive (false);
		g_VehicleInputHandler_Steering.SetActive (false);
		g_VehicleInputHandler_Tilt.SetActive (false);

		GlobalVariables.mVehicleControls = _ctrl;
		
		switch (GlobalVariables.mVehicleControls)
		{
		case eVEHICLECONTROLS.BUTTON:
			g_ChangeControlsButton.GetComponent<GUITexture>().texture = _ChangeControlsTexture[1];
			g_VehicleInputHandler_Button.SetActive (true);
			break;
			
		case eVEHICLECONTROLS.STEERING:
			g_ChangeControlsButton.GetComponent<GUITexture>().texture = _ChangeControlsTexture[2];
			g_VehicleInputHandler_Steering.SetActive (true);
			break;
			
		case eVEHICLECONTROLS.TILT:
			g_ChangeControlsButton.GetComponent<GUITexture>().texture = _ChangeControlsTexture[0];
			g_VehicleInputHandler_Tilt.SetActive (true);
			break;
		}
	}
	/// <summary>
	/// Only farming tools (harvester, seeder, cultivator and plower) start work. Loader tools
	/// ignore the click.
	/// </summary>
	private void OnStartToolActivityClick ()
	{
		if (GlobalVariables.mToolType == eTOOLTYPE.HARVESTER || GlobalVariables.mToolType == eTOOLTYPE.SEEDER || GlobalVariables.mToolType == eTOOLTYPE.CULTIVATOR ||GlobalVariables.mToolType == eTOOLTYPE.PLOWER)
		{
			g_CurrentlySelectedObj.GetComponent<VehicleUserController>().StartFarming ();
			g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mg_AttachedTool.GetComponent<ToolsHandler>().StartPlowingAnimation();
			ChangeTextureForStartActivityButton ();
		}
	}
	
	/// <summary>
	/// Cycles tractor, then combiner, then truck, then tractor. eVEHICLETYPES.TRAILOR is the value
	/// used while g_Truck is selected. Each step gives wheel physics only to the new vehicle and
	/// records its name in PlayerPrefs.
	/// </summary>
	private void ChangeVehicleButtonClick ()
	{
		if (GlobalVariables.mVehicleType == eVEHICLETYPES.TRACTOR)
		{
			g_CurrentlySelectedObj = g_Combiner;
			GlobalVariables.mVehicleType = eVEHICLETYPES.COMBINER;
			SoundsManager.Instance.PlayTractorEngineStart();
			g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
			g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
			g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);
			
			PlayerPrefs.SetString("Vehicle", "Combiner");

			// Only in the scene loaded at build index 4 are bl_MiniMap and bl_MMCompass
			// retargeted.
			if(Application.loadedLevel==4)
			{
				bl_MiniMap.instance.ChangeTarget();
				bl_MMCompass.instance.ChangeTarget();
			}

			g_ChangeVehicleButton.GetComponent<GUITexture>().texture = _ChangeVehicleTexture[2];

		}
		else if (GlobalVariables.mVehicleType == eVEHICLETYPES.TRAILOR)
		{
			g_CurrentlySelectedObj = g_Tractor;
			GlobalVariables.mVehicleType = eVEHICLETYPES.TRACTOR;
			SoundsManager.Instance.PlayTractorEngineStart();
			g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
			g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
			g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);
			
			PlayerPrefs.SetString("Vehicle", "Tractor");

			if(Application.loadedLevel==4)
			{
				bl_MiniMap.instance.ChangeTarget();
				bl_MMCompass.instance.ChangeTarget();
			}
			g_ChangeVehicleButton.GetComponent<GUITexture>().texture = _ChangeVehicleTexture[1];

		}
		else if (GlobalVariables.mVehicleType == eVEHICLETYPES.COMBINER)
		{
			g_CurrentlySelectedObj = g_Truck;
			GlobalVariables.mVehicleType = eVEHICLETYPES.TRAILOR;
			SoundsManager.Instance.PlayCarEngineStart();
			g_Combiner.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
			g_Tractor.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(false);
			g_Truck.GetComponent<VehicleUserController>().ChangeVehiclesWheelPhysics(true);

			PlayerPrefs.SetString("Vehicle", "Truck");

			if(Application.loadedLevel==4)
			{
				bl_MiniMap.instance.ChangeTarget();
				bl_MMCompass.instance.ChangeTarget();
			}
			g_ChangeVehicleButton.GetComponent<GUITexture>().texture = _ChangeVehicleTexture[0];

		}

		OnChangeVehicle ();

		// Level 3 clears the hint when the combiner is reached at stage 1 or the tractor at stage
		// 5. Level 4 clears it on reaching the truck and shows the Maps hint 1 s later.
		if(isHandInsAvaliable && GlobalVariables.iCurrentLevel==3)
		{
			if((handInsCount==1 && GlobalVariables.mVehicleType==eVEHICLETYPES.COMBINER) || (handInsCount==5 && GlobalVariables.mVehicleType==eVEHICLETYPES.TRACTOR))
				HandInstructions(HandInsEnum.NoIns);
		}
		else if(isHandInsAvaliable && GlobalVariables.iCurrentLevel==4)
		{
			if(handInsCount==1 && GlobalVariables.mVehicleType==eVEHICLETYPES.TRAILOR)
			{
				HandInstructions(HandInsEnum.NoIns);
				Invoke("invokdeMapIns",1f);
			}
		}
	}
	
	void invokdeMapIns()
	{
		HandInstructions(HandInsEnum.Maps);
	}
	
	/// <summary>
	/// Points AutoCam at the new vehicle and derives the tool type from its HingeJoint. The tool
	/// type is whatever ToolsHandler sits on the joint's connected body, and NONE when there is no
	/// joint. Button visibility is then refreshed from that.
	/// </summary>
	private void OnChangeVehicle ()
	{
		bool _toolAttached = false;
		AutoCam.Instance.target = g_CurrentlySelectedObj.transform;
		GlobalVariables.mToolType = eTOOLTYPE.NONE;

		if (g_CurrentlySelectedObj.GetComponent<HingeJoint>())
		{
			GlobalVariables.mToolType = g_CurrentlySelectedObj.GetComponent<HingeJoint>().connectedBody.gameObject.GetComponent<ToolsHandler>().mToolTypeLocal;
			_toolAttached = true;
		}
		
		CameraTouchMovementControl.Instance.OnChangeCameraPosition (_toolAttached);
		
		SetBreakJointButtonVisibilityBasedOnVehicles ();
		SetStartActivityButtonVisibilityBasedOnCollision ();

	

	}

	//THIS IF UNLOADER FOR COMBINER IS ACTIVE
	//UPDATE THE TUTORIAL ONCE COMBINER GOT COMPLETELY UPLOADED
	//SO WE CAN NOTIFY IT TO CHANGE THE CAMERA TO TRACTOR
	public void OnCombinerLoaded ()
	{
		// Instruction 10 always pauses gameplay. The unloader is enabled only if the combiner is
		// the selected vehicle at that moment.
		ShowInstruction (10);
		if (GlobalVariables.mVehicleType == eVEHICLETYPES.COMBINER)
		{
			g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnUnoaderEnable();
		}
	}
	
	/// <summary>
	/// The combiner-related calls below each do nothing when g_Combiner is null.
	/// </summary>
	public void OnUnloadEntryAnimation ()
	{
		if (g_Combiner)
		{
			g_Combiner.GetComponent<VehicleUserController>().UnloaderEntryAnimation();
		}
	}
	
	public void OnUnloadExitAnimation (bool isUnloader)
	{
		if (g_Combiner)
		{
			g_Combiner.GetComponent<VehicleUserController>().UnloaderDisableAnimation(isUnloader);
		}
	}

	public void OnCombinerUnload ()
	{
		if (g_Combiner)
		{
			g_Combiner.GetComponent<VehicleUserController>().OnUnloaderDisable();
		}
	}

	public void IncreaseStorageForTrailor()
	{
		if (g_Trailor)
		{
			g_Trailor.GetComponent<ToolsHandler>().OnTrailorIncreaseLoaderValue();
		}
	}
	
	/// <summary>
	/// Opens a pop-up only if the 5 s cooldown has run out. Example: a trigger opens the refill
	/// pop-up, and any request in the next 5 s, of any type, is dropped. States with an empty case
	/// still start the cooldown.
	/// </summary>
	public void OnEnablePopUp (eGAME_STATE mPopUpState)
	{
		if (enablePopUpTimer > 0)
			return;

		enablePopUpTimer = 5;

		switch (mPopUpState) 
		{
		case eGAME_STATE.IN_REFILL:
			ShowRefillGasPopUp ();
			break;
			
		case eGAME_STATE.IN_MENU:
			break;
		case eGAME_STATE.IN_LEVELFAIL:
			break;
		case eGAME_STATE.IN_PAUSE:
			break;
		case eGAME_STATE.IN_SHOP:
			break;
		case eGAME_STATE.IN_ANIMALPURCHSFIN:
			ShowAnimalPurchaseFinished ();
			break;
		case eGAME_STATE.IN_ANIMALSPCHS:
			ShowAnimalPurchaseClick ();
			break;
		case eGAME_STATE.WOOD_LOADING:
			ShowWoodLoadingAreaPopUp ();
			break;
		case eGAME_STATE.SELLING_WOOD:
			ShowWoodSellingPopUp ();
			break;
		case eGAME_STATE.IN_GIFTING:
			ShowSeederPopUp ();
			break;
		case eGAME_STATE.IN_MAPS:
			OnShowMaps ();
			break;
		default:
			break;
		}
		
	}
	/// <summary>
	/// Deducts the amount only if the balance covers it. A balance of exactly the required amount
	/// is allowed and leaves 0. On failure nothing changes and false is returned.
	/// </summary>
	private bool CheckForCoins (int coinReq)
	{
		int _coinCount = PlayerPrefs.GetInt (GlobalVariables.sCoinsAvaliable);
		
		if (coinReq > _coinCount)
			return false;
		
		ChangeCoinCount (-coinReq);
		setCoinsData ();
		return true;
	}
	
	/// <summary>
	/// Negative values deduct and positive values add. Only a gain made while the state is GAMEPLAY
	/// in LEVELS mode is forwarded to LevelsManager for levels 3, 7, 9 and 10.
	/// </summary>
	private void ChangeCoinCount (int changeVal)
	{
		int _newValue = PlayerPrefs.GetInt (GlobalVariables.sCoinsAvaliable);
		_newValue += changeVal;
		PlayerPrefs.SetInt (GlobalVariables.sCoinsAvaliable, _newValue);

		// Most callers change coins while a pop-up state is set (selling, delivery, level
		// complete), so those gains are not forwarded. Only gains made while the state reads
		// GAMEPLAY are.
		if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS && GlobalVariables.mGameState==eGAME_STATE.GAMEPLAY && changeVal>0)
		{
			if(GlobalVariables.iCurrentLevel==3 ||GlobalVariables.iCurrentLevel==7 ||GlobalVariables.iCurrentLevel==9 ||GlobalVariables.iCurrentLevel==10)
				LevelsManager.Instance.UpdateCoin(changeVal);
		}
		setCoinsData ();
	}
#endregion

	#region SEEDER CALLS
	/// <summary>
	/// The pop-up is placed in IN_GIFTING, where the Wheat and Corn buttons set mSelectedSeed and
	/// close it.
	/// </summary>
	private void ShowSeederPopUp ()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_GIFTING;
		DisableGameplay ();
		_SeederPopUp.CallAllAnims ();
		SetEnablingUI (_SeederPopUp.gameObject);
	}

	private void CloseSeederPopUp ()
	{
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_SeederPopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _SeederPopUp.gameObject));
	}

	private void OnCornClick ()
	{
		mSelectedSeed = eCrop.CORN;
		CloseSeederPopUp ();
	}
	
	private void OnWheatClick ()
	{
		mSelectedSeed = eCrop.WHEAT;
		CloseSeederPopUp ();
	}
	#endregion

#region REFILL GAS CALLS
	/// <summary>
	/// Shown through OnEnablePopUp. Yes pays and refills, and No or back just closes.
	/// </summary>
	private void ShowRefillGasPopUp ()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_REFILL;
		DisableGameplay ();
		_RefillPopUp.CallAllAnims ();
		SetEnablingUI (_RefillPopUp.gameObject);
	}

	private void CloseRefilGasPopUp ()
	{
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_RefillPopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _RefillPopUp.gameObject));
	}

	private void OnRefillYesClick ()
	{
		// Without enough coins the pop-up stays open and nothing is refilled or counted.
		if(!CheckForCoins(GlobalVariables.iCoinsRequiredForPetrol))
			return;
		if (g_CurrentlySelectedObj)
		{
			g_CurrentlySelectedObj.GetComponent<VehicleUserController>().RefillPetrol ();
		}
		//increase achievement count
		int _fuelCount=PlayerPrefs.GetInt(AchievementsHandler.Instance.FuelCount);
		// The achievement counter increases only after a paid refill.
		_fuelCount++;
		PlayerPrefs.SetInt(AchievementsHandler.Instance.FuelCount,_fuelCount);
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.fuel);

		CloseRefilGasPopUp ();
	}
	
	private void OnRefillNoClick ()
	{
		CloseRefilGasPopUp ();
	}
#endregion
#region ANIMAL PCHASE CALLS

	private void ShowAnimalPurchaseClick ()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_ANIMALSPCHS;
		DisableGameplay ();
		_AnimalPurchasePopUp.CallAllAnims ();
		SetEnablingUI (_AnimalPurchasePopUp.gameObject);
	}

	/// <summary>
	/// Acts as a toggle. If cows are already loaded, the cow price is refunded, the cows are
	/// unloaded and the method returns. If hens are loaded, they are refunded and unloaded, and the
	/// method goes on to buy cows.
	/// </summary>
	private void OnBuyCowClick ()
	{

		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		if (_loader.mLoadedObj == eLOADER.Cow)
		{
			ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingCow);
			_user.OnSellCow();
			
			_tickImg.GetComponent<GUITexture>().enabled = false;
			
			return;
		}
		else if (_loader.mLoadedObj == eLOADER.Hen)
		{
			ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingHen);
			_user.OnSellHen();
			_tickImg.GetComponent<GUITexture>().enabled = false;
		}

		// After a hen refund, a failed payment leaves the vehicle empty with the tick hidden.
		if(!CheckForCoins(GlobalVariables.iCoinRequiredForBuyingCow))
			return;
			
		if(_loader!=null)
		{
			_user.OnBuyCow();
		}
		
		_tickImg.GetComponent<GUITexture>().enabled = true;
		_tickImg.transform.localPosition = _TickPos[1];
	}

	/// <summary>
	/// Mirrors OnBuyCowClick: loaded hens are refunded as a deselect, and loaded cows are refunded
	/// before buying hens.
	/// </summary>
	private void OnBuyHenClick ()
	{
		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();

		if (_loader.mLoadedObj == eLOADER.Cow)
		{
			ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingCow);
			_user.OnSellCow();
			_tickImg.GetComponent<GUITexture>().enabled = false;

		}
		else if(_loader.mLoadedObj == eLOADER.Hen)
		{
			ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingHen);
			_user.OnSellHen();

			_tickImg.GetComponent<GUITexture>().enabled = false;
			return;
		}

		if(!CheckForCoins(GlobalVariables.iCoinRequiredForBuyingHen))
			return;

		if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>())
		{
			g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnBuyHen();
		}
		
		_tickImg.GetComponent<GUITexture>().enabled = true;
		_tickImg.transform.localPosition = _TickPos[0];
	}

	/// <summary>
	/// Keeps whatever was bought and closes the pop-up. AdsManager is given the level-complete page
	/// and then set back to in-game.
	/// </summary>
	private void OnAnimalPurchaseOkClick ()
	{
		AdsManager.Instance.SetStatus(ReachedPage.LevelComplete,GlobalVariables.iCurrentLevel);

		_tickImg.GetComponent<GUITexture>().enabled = false;
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_AnimalPurchasePopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _AnimalPurchasePopUp.gameObject));
		AdsManager.Instance.SetStatus(ReachedPage.InGame,GlobalVariables.iCurrentLevel);
	}

	/// <summary>
	/// Cancelling refunds and unloads whatever is on the vehicle, so the purchase is undone.
	/// </summary>
	private void CloseAnimalPurchasePopUp ()
	{
		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		if (_loader.mLoadedObj == eLOADER.Cow)
		{
			ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingCow);
			_user.OnSellCow();

			_tickImg.GetComponent<GUITexture>().enabled = false;

		}
		else if(_loader.mLoadedObj == eLOADER.Hen)
		{
			ChangeCoinCount(GlobalVariables.iCoinRequiredForBuyingHen);
			_user.OnSellHen();

			_tickImg.GetComponent<GUITexture>().enabled = false;
		}


		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_AnimalPurchasePopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _AnimalPurchasePopUp.gameObject));
	}

	/// <summary>
	/// Reached when the loaded animals are delivered. The reward and the load count are captured
	/// before OnSellCow or OnSellHen empties the loader. The coins are only paid when the pop-up
	/// closes.
	/// </summary>
	private void ShowAnimalPurchaseFinished ()
	{
		if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>())
		{
			if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mLoadedObj == eLOADER.Cow)
			{
				rewardAmount = GlobalVariables.iRewardForCow;
                // The farm totals grow by a fixed 2 cows or 10 hens, whatever count is loaded.
                GlobalVariables.iAvailableCow += 2;
                isHen = false;
				woodCount=g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mi_LoadedObjectCount;
				Debug.Log("Cow Coujnt-- "+woodCount);
				g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnSellCow();
			}
			else if (g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mLoadedObj == eLOADER.Hen)
			{
                rewardAmount = GlobalVariables.iRewardForHen;
                GlobalVariables.iAvaliableHen += 10;
                isHen = true;
				woodCount=g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader>().mi_LoadedObjectCount;
				Debug.Log("Hen Coujnt-- "+woodCount);
				g_CurrentlySelectedObj.GetComponent<VehicleUserController>().OnSellHen();
			}
		}
		_rewardAmountText.text = rewardAmount.ToString ();
		
		GlobalVariables.mGameState = eGAME_STATE.IN_ANIMALPURCHSFIN;
		DisableGameplay ();
		SetEnablingUI (_AnimalsPurchaseFinsihedPopUp.gameObject);
		_AnimalsPurchaseFinsihedPopUp.CallAllAnims ();
	}


	/// <summary>
	/// Pays the reward fixed when the pop-up opened. WaitBeforeStarting then passes the captured
	/// count to LevelsManager after the 1 s delay.
	/// </summary>
	private void OnAnimalPurchaseFinishedClose ()
	{
		ChangeCoinCount (rewardAmount);
		
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_AnimalsPurchaseFinsihedPopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _AnimalsPurchaseFinsihedPopUp.gameObject));
	}

	/// <summary>
	/// The coin-shop UI is hidden while the map is open and made visible again on close, even if it
	/// was hidden before.
	/// </summary>
	private void OnShowMaps()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_MAPS;

		SetEnablingUI(_MapsUI);
		SetDisablingUI(g_CoinShopUI);
		DisableGameplay ();

	}

	private void OnCloseMaps()
	{
		SetEnablingUI(g_CoinShopUI);
		SetDisablingUI (_MapsUI);
		EnableGamePlay ();
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
	}
	#endregion
#region WOOD LOAD FUNCTIONS
	/// <summary>
	/// The loaded count label is reset to 0 when the pop-up opens.
	/// </summary>
	private void ShowWoodLoadingAreaPopUp ()
	{


		GlobalVariables.mGameState = eGAME_STATE.WOOD_LOADING;
		DisableGameplay ();
		SetEnablingUI (_WoodLoadPopUp.gameObject);
		_WoodLoadPopUp.CallAllAnims ();
		UpdateWoodCount (0);
	}

	/// <summary>
	/// Close cancels loading: every loaded unit goes back to mi_AvailableWood and SellWood empties
	/// the truck, with no coins paid.
	/// </summary>
	private void WoodLoadingPopUpClose ()
	{

		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		mi_AvailableWood += _loader.mi_LoadedObjectCount;
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		_user.SellWood();

		UpdateWoodCount (0);

		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_WoodLoadPopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _WoodLoadPopUp.gameObject));


	}
	/// <summary>
	/// OK keeps the wood on the truck and closes the pop-up, with the same AdsManager page switch
	/// as the animal OK button.
	/// </summary>
	private void WoodLoadOkClick ()
	{
		AdsManager.Instance.SetStatus(ReachedPage.LevelComplete,GlobalVariables.iCurrentLevel);

		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		EnableGamePlay ();
		_WoodLoadPopUp.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _WoodLoadPopUp.gameObject));
		AdsManager.Instance.SetStatus(ReachedPage.InGame,GlobalVariables.iCurrentLevel);
	}
	/// <summary>
	/// A unit is loaded only while wood is available and the truck has a free bunch slot. The
	/// labels are refreshed in any case.
	/// </summary>
	private void AddWood ()
	{
		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		if (_loader && _user && mi_AvailableWood > 0 && _loader.mi_LoadedObjectCount < _loader.WoodBunchArray.Length)
		{
			_user.OnLoadWood();
			// The capacity is computed from the loaded count after OnLoadWood. Example: 5 of 20
			// bunches on a truck with a total capacity of 100 gives 25.
			_user.mi_FilledCapacityOfTruck = Mathf.RoundToInt ((float)_loader.mi_LoadedObjectCount / (float)_loader.WoodBunchArray.Length * _user.mi_TotalCapacityOfTruck);
			
			mi_AvailableWood--;
		}
		
		UpdateWoodCount (_loader.mi_LoadedObjectCount);
	}

	/// <summary>
	/// Returns one loaded unit to the pool and recomputes the filled capacity the same way as
	/// AddWood.
	/// </summary>
	private void RemoveWood ()
	{
		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		if (_loader && _user && _loader.mi_LoadedObjectCount > 0)
		{
			mi_AvailableWood ++;
			_user.OnUnloadWood();
			_user.mi_FilledCapacityOfTruck = Mathf.RoundToInt ((float)_loader.mi_LoadedObjectCount / (float)_loader.WoodBunchArray.Length * _user.mi_TotalCapacityOfTruck);
		}
		
		UpdateWoodCount (_loader.mi_LoadedObjectCount);
	}
	
	private void updateAvalaibaleWoodCount ()
	{
		gAvailableWood.text = string.Empty + mi_AvailableWood;
	}
	
	/// <summary>
	/// The maximum label is always "20", whatever the length of WoodBunchArray.
	/// </summary>
	private void UpdateWoodCount (int woodLoaded)
	{
		gAvailableWood.text = string.Empty + mi_AvailableWood;
		gLoadedWood.text = string.Empty + woodLoaded;
		gMaxWoodLoaded.text = "20";
	}

	/// <summary>
	/// The price is calculated while the pop-up opens, and Sell later pays that figure.
	/// </summary>
	private void ShowWoodSellingPopUp ()
	{
		DisableGameplay ();
		SetEnablingUI (_SellingPointPopUp.gameObject);
		_SellingPointPopUp.CallAllAnims ();
		GlobalVariables.mGameState = eGAME_STATE.SELLING_WOOD;

		SetCostForSellingGoods ();
	}

	/// <summary>
	/// Example: 10 logs at a selling cost of 50 each give a totalCoinGained of 500.
	/// </summary>
	private void SetCostForSellingGoods ()
	{
		VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		// Prices are only set for wood. For any other load nothing is paid, and the labels keep
		// their previous values.
		totalCoinGained = 0;
		if (_loader && _user && _loader.mLoadedObj == eLOADER.Wood)
		{
			totalCoinGained = _loader.mi_LoadedObjectCount * GlobalVariables.iWoodSellingCost;
			
			_gSellingCost.text = GlobalVariables.iWoodSellingCost.ToString ();
			_gSellingCount.text = _loader.mi_LoadedObjectCount.ToString ();
			_gSellingTotalCost.text = totalCoinGained.ToString ();
		}
	}


	private void closeWoodSellingPopUp ()
	{
		EnableGamePlay ();
		_SellingPointPopUp.ReverseAll ();
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		StartCoroutine (WaitBeforeStarting (1, _SellingPointPopUp.gameObject));
	}

	/// <summary>
	/// Pays first, then closes, then captures the loaded count before SellWood empties the truck.
	/// The count reaches LevelsManager 1.5 s later, in LEVELS mode only.
	/// </summary>
	private void OnSellWoodClick ()
	{
		// The state is still SELLING_WOOD here, so ChangeCoinCount does not forward this gain to
		// LevelsManager.
		ChangeCoinCount (totalCoinGained);

		UpdateWoodCount (0);
		closeWoodSellingPopUp ();
		VehicleUserController _user = g_CurrentlySelectedObj.GetComponent<VehicleUserController>();

		if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.LEVELS)
		{
			VehiclesAnimalLoader _loader = g_CurrentlySelectedObj.GetComponent<VehiclesAnimalLoader> ();
			woodCount=_loader.mi_LoadedObjectCount;
			Invoke("CehckForLevleCompleteWood",1.5f);
		}
		_user.SellWood();

	}

	/// <summary>
	/// These three hand the count captured in woodCount to LevelsManager. They are only called by
	/// Invoke or WaitBeforeStarting.
	/// </summary>
	private void CehckForLevleCompleteWood()
	{
		LevelsManager.Instance.UpdateWood(woodCount);
	}
	private void CehckForLevleCompleteHen()
	{
		LevelsManager.Instance.UpdateHen(woodCount);
	}
	private void CehckForLevleCompleteCow()
	{
		LevelsManager.Instance.UpdateCow(woodCount);
	}

#endregion

#region Exit 

	private void ShowFeedBackPopUp ()
	{
		
	}

	/// <summary>
	/// Hides the level-complete or level-fail panel under the exit pop-up, and only those two,
	/// based on _prevState.
	/// </summary>
	private void showExitPopUp ()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_EXITSCREEN;
		if(_prevState== eGAME_STATE.IN_LEVELCOMPLETE)
			SetDisablingUI (LevelCompleted.gameObject);
		else if(_prevState== eGAME_STATE.IN_LEVELFAIL)
			SetDisablingUI (LevelFailed.gameObject);
		
		SetEnablingUI (_UIExitPopUp.gameObject);
		_UIExitPopUp.CallAllAnims ();
	}

	/// <summary>
	/// Restores the panel and the state saved in _prevState before OnButtonClick handles the next
	/// click.
	/// </summary>
	private void CloseExitPopUp ()
	{
		if(_prevState== eGAME_STATE.IN_LEVELCOMPLETE)
			SetEnablingUI (LevelCompleted.gameObject);
		else if(_prevState== eGAME_STATE.IN_LEVELFAIL)
			SetEnablingUI (LevelFailed.gameObject);
		GlobalVariables.mGameState = _prevState;
		_UIExitPopUp.ReverseAll ();
		SetDisablingUI (_UIExitPopUp.gameObject);
	}

	/// <summary>
	/// Pausing switches only UI layers and mGameState. Physics and Time.timeScale are left running.
	/// </summary>
	private void OnPauseClick ()
	{
		SteeringWheel.SetActive(false);
		DisableGameplay ();
		SetEnablingUI (_pausePage.gameObject);
		_pausePage.CallAllAnims ();
		GlobalVariables.mGameState = eGAME_STATE.IN_PAUSE;
	}

	/// <summary>
	/// Entered from UpdateFunctionalities when the free-roam timer reaches its threshold. The ad
	/// status is sent 0.75 s later.
	/// </summary>
	private void ShowInFreeRoamExitPopUp()
	{
		Debug.Log("-------- FR ------ AD");
       
        SteeringWheel.SetActive(false);
        DisableGameplay();
        SetEnablingUI(FreeRoamExitPopUp.gameObject);
        FreeRoamExitPopUp.CallAllAnims();
        GlobalVariables.mGameState = eGAME_STATE.IN_FREEROAM_EXITSCREEN;

		Invoke("ShowFreeRoam_Ad",0.75f);
	}
	/// <summary>
	/// Uses the level-fail page with level 0 for the free-roam ad.
	/// </summary>
	public void ShowFreeRoam_Ad()
	{
		Debug.LogError("ADD");
		AdsManager.Instance.SetStatus(ReachedPage.LevelFail,0);

	}

	private void OnExitFreeroamClick()
	{
		OnHomeClick();
	}

	/// <summary>
	/// The pop-up is hidden 0.5 s after GAMEPLAY is restored, through WaitBeforeStarting.
	/// </summary>
	private void OnContinueFreeRoamClick()
	{
        SteeringWheel.SetActive(true);
        EnableGamePlay();
        FreeRoamExitPopUp.ReverseAll();
        GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
        StartCoroutine(WaitBeforeStarting(0.5f, FreeRoamExitPopUp.gameObject));
	}

	/// <summary>
	/// Also reached from Retry on the pause page, so the pause page is hidden as well.
	/// </summary>
	private void ShowInGameExitPopUp()
	{
        SteeringWheel.SetActive(false);
		DisableGameplay ();
		// Closing this pop-up returns to GAMEPLAY, not to the pause page.
		SetDisablingUI(_pausePage.gameObject);
		SetEnablingUI (InGameExitPopUp.gameObject);
		InGameExitPopUp.CallAllAnims ();
		GlobalVariables.mGameState = eGAME_STATE.IN_GAMEEXITPOPUP;
	}

	/// <summary>
	/// Confirming the exit counts as failing the level.
	/// </summary>
	private void OnInGameExitYes()
	{
		SetDisablingUI(InGameExitPopUp.gameObject);
		GlobalVariables.mGameState=eGAME_STATE.IN_LEVELFAIL;
		OnLevelFailed();
	}

	private void CloseInGameExitPopUp()
	{
        SteeringWheel.SetActive(true);
        EnableGamePlay ();
		InGameExitPopUp.ReverseAll ();
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
        StartCoroutine (WaitBeforeStarting (0.5f, InGameExitPopUp.gameObject));
    }

    #endregion

    #region Button Events
    /// <summary>
    /// Loading always goes through LoadingScene, which reads sSceneToBeLoaded. The fade takes 0.75
    /// s, but the scene change is invoked after 0.5 s.
    /// </summary>
    private void OnHomeClick ()
	{
		isTouchEnabled=false;
		iTween.CameraFadeTo (0.85f, 0.75f);
		GlobalVariables.sSceneToBeLoaded = "MenuScene";
		Invoke ("ChangeScene", 0.5f);
	}
	
	void ChangeScene ()
	{
        Application.LoadLevel("LoadingScene");			
	}
	
	/// <summary>
	/// The pause page is hidden 1 s after gameplay resumes, through WaitBeforeStarting.
	/// </summary>
	private void OnResumeClick ()
	{
		SteeringWheel.SetActive (true);
		EnableGamePlay ();
		_pausePage.ReverseAll ();
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		StartCoroutine (WaitBeforeStarting (1, _pausePage.gameObject));
	}
	
	/// <summary>
	/// Retry reloads through the vehicle selection page with the current iCurrentLevel. On the
	/// complete screen, that level is restored first.
	/// </summary>
	private void OnRetryClick ()
	{
		isTouchEnabled=false;
		iTween.CameraFadeTo (0.85f, 0.75f);
		GlobalVariables.sSceneToBeLoaded = "VehicleSelectionPage";
		Invoke ("ChangeScene", 0.5f);
	}
	
	private void OnSoundClick ()
	{
		GetComponent<MuteSound>().OnSoundButtonclick();
	}

	/// <summary>
	/// iCurrentLevel was already advanced by OnLevelCompleted. No fade is used here and touch is
	/// not disabled.
	/// </summary>
	private void OnNextLevel()
	{
        Debug.Log ("Next LEvel No -- " + GlobalVariables.iCurrentLevel);
		
		GlobalVariables.sSceneToBeLoaded = "VehicleSelectionPage";
        Application.LoadLevel("LoadingScene");
    }

	private void OnShareClick ()
	{
		FacebookHandler.Instance.Share();
	}

	private void OnLikeClick()
	{
		Application.OpenURL("https://developer.example/");

	}

#endregion

#region Shop

	/// <summary>
	/// ShopPageChangeText refreshes the shop texts each time the page opens.
	/// </summary>
	private void ShowShopPopUp ()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_SHOP;
		DisableGameplay ();
		SetEnablingUI (_ShopPage.gameObject);
		_ShopPage.CallAllAnims ();
		_ShopPage.gameObject.GetComponent<ShopPageChangeText>().OnStartChangeTextForShop();
	}

	private void OnShopClose ()
	{
		EnableGamePlay ();
		GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
		_ShopPage.ReverseAll ();
		StartCoroutine (WaitBeforeStarting (1, _ShopPage.gameObject));

		// The coin label is re-read from PlayerPrefs after the shop closes.
		setCoinsData ();
	}
#endregion
#region TASK
	/// <summary>
	/// Slides the task panel to the origin in 0.25 s. OnCloseTask moves it to y 0.4.
	/// </summary>
	private void OnOpenTask ()
	{
		isTaskOpened=true;
		iTween.MoveTo (_TaskPopUp, iTween.Hash ("position", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.linear));
	}
	
	private void OnCloseTask ()
	{
		isTaskOpened=false;
		iTween.MoveTo (_TaskPopUp, iTween.Hash ("position", new Vector3(0,0.4f,0), "time", 0.25f, "easetype", iTween.EaseType.linear));
	}
#endregion


#region GamePLAYSTATES

	/// <summary>
	/// Shows the fail screen, stops the engine sound and sends the level-fail ad status 0.9 s
	/// later.
	/// </summary>
	public void OnLevelFailed ()
	{
		DisableGameplay ();
		SoundsManager.Instance.OnShutterOpenSound();
		GlobalVariables.mGameState = eGAME_STATE.IN_LEVELFAIL;
		SetDisablingUI (g_CoinShopUI);
		
		SetEnablingUI (LevelFailed.gameObject);
		LevelFailed.CallAllAnims ();
		stopSound ();

		PlayerPrefs.SetString(Mygameprefs.Is_GameNew,"false");

		Invoke("levelFailAdd",0.9f);
	}

	private void levelCompleteAdd()
	{
		Debug.Log("LC ---- AD --- ");
		AdsManager.Instance.SetStatus(ReachedPage.LevelComplete,GlobalVariables.iCurrentLevel);
	}
	
	private void levelFailAdd()
	{
		Debug.Log("LF ---- AD --- ");
		AdsManager.Instance.SetStatus(ReachedPage.LevelFail,GlobalVariables.iCurrentLevel);
	}
	public void OnLevelCompleted ()
	{
		// Called here and again by Invoke after 1 s, so levelCompleteAdd runs at about 0.5 s and
		// at about 1.5 s.
		CallRateAfterLEvelComplete();
		if(Application.loadedLevelName!="IntroScene")
			LCVideoCanvas.SetActive(true);
		Debug.LogError ("Revive");
		// The state is set before ChangeCoinCount, so the level reward is not forwarded to
		// LevelsManager.
		GlobalVariables.mGameState = eGAME_STATE.IN_LEVELCOMPLETE;
		int _prevReward=PlayerPrefs.GetInt("TotalRewardsInGame");
		_prevReward+=iLevelCompleteReward;
		PlayerPrefs.SetInt("TotalRewardsInGame",_prevReward);
		_LevelCompleteReward.text="$"+iLevelCompleteReward;
		ChangeCoinCount(iLevelCompleteReward);

		PlayerPrefs.SetString(Mygameprefs.Is_GameNew,"false");

		DisableGameplay ();
		SetDisablingUI (g_CoinShopUI);
		SoundsManager.Instance.OnShutterCloseSound();

		SetEnablingUI (LevelCompleted.gameObject);
		LevelCompleted.CallAllAnims ();
		
		stopSound ();
		//increase off level completed
		if(GlobalVariables.iCurrentLevel==1)
		{
			AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Com_1st_Levels);
		}

		//Save score to leader board
		PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(PlayerPrefs.GetInt("TotalRewardsInGame"),null);

		// When _NextLevelBtn is not assigned, the method returns here, and the level is neither
		// advanced nor unlocked.
		iCompletedLevel=GlobalVariables.iCurrentLevel;
		if(_NextLevelBtn==null)
			return;
		
		// The next button is hidden only on the last level.
		if (GlobalVariables.iCurrentLevel == GlobalVariables.iTotalLevels)
		{
			_NextLevelBtn.enabled = false;
		}
		else
		{
			_NextLevelBtn.enabled = true;
		}
		//For checking whether the new level is unlocked
		if(GlobalVariables.iCurrentLevel==2)
			GlobalVariables.iCurrentLevel+=2;
		else
			GlobalVariables.iCurrentLevel++;

		// Example: completing level 2 gives 4, because level 2 advances by two. Completing the
		// last level gives iTotalLevels + 1, which is clamped back to iTotalLevels.
		if (GlobalVariables.iCurrentLevel > GlobalVariables.iTotalLevels)
		{
			GlobalVariables.iCurrentLevel = GlobalVariables.iTotalLevels;
		}
		// The unlocked count is only raised, never lowered, so replaying an earlier level keeps
		// later unlocks.
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalUnlockedLevels) < GlobalVariables.iCurrentLevel)
		{
			PlayerPrefs.SetInt (GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iCurrentLevel);
			Debug.Log ("Levels Unlocked" + PlayerPrefs.GetInt (GlobalVariables.sTotalUnlockedLevels));
		}
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Unlock_5Levels);
		AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Unlock_AllLevels);
		Debug.Log ("Level Competed");

		Invoke("CallRateAfterLEvelComplete",1f);

	}
	
	/// <summary>
	/// Sends the level-complete ad status 0.5 s after each call.
	/// </summary>
	private void CallRateAfterLEvelComplete()
	{
		Invoke("levelCompleteAdd",0.5f);
	}
	private void ratePopUpEnable(int ratePopUpNo)
	{
	}

	private void OnRateItclick()
	{
		PlayerPrefs.SetInt("RateGame",1);
		CloseRatePopUp();
		Debug.Log("Rate called");
	}

	private void OnNoclick()
	{
		PlayerPrefs.SetInt("RateGame",0);
		PlayerPrefs.SetInt("CallRateAfterExit",1);
		CloseRatePopUp();
	}

	private void OnLaterclick()
	{
		PlayerPrefs.SetInt("RateGame",0);
		PlayerPrefs.SetInt("CallRateAfterExit",1);
		CloseRatePopUp();
	}

	/// <summary>
	/// Each rate answer returns to the level-complete screen and its state.
	/// </summary>
	private void CloseRatePopUp()
	{
		GlobalVariables.mGameState = eGAME_STATE.IN_LEVELCOMPLETE;
		SetDisablingUI(_ratePopUP.gameObject);
		SetEnablingUI(LevelCompleted.gameObject);
		_ratePopUP.ReverseAll();
	}

	#endregion
	#region Audio SOurces 

	/// <summary>
	/// Plays the moving clip while the absolute vertical input is above 0.05 and the idle clip
	/// otherwise. Clips are only swapped when isIdleSound flips. The truck (TRAILOR type) uses the
	/// car clips and every other vehicle uses the tractor clips.
	/// </summary>
	private void PlaySoundForVehicle()
	{
		// No sound is changed once the level has failed or completed, or while no vehicle is
		// selected.
		if (GlobalVariables.mGameState == eGAME_STATE.IN_LEVELFAIL || GlobalVariables.mGameState == eGAME_STATE.IN_LEVELCOMPLETE ||g_CurrentlySelectedObj==null)
			return;
		VehicleUserController _user=g_CurrentlySelectedObj.GetComponent<VehicleUserController>();
		if(_user==null)
			return;

		// Example: an input of -0.6 gives a volume of 0.6 while moving. Dropping back to idle
		// resets the volume to 1.
		float _clampedValue=Mathf.Abs(_user.f_VerticalInput);
		if(_clampedValue>0.05f)
		{
			if(isIdleSound)
			{
				isIdleSound=false;
				if(_user.mVehicleTypeLocal==eVEHICLETYPES.TRAILOR)
				{
					_AudSource.clip=_carMoving;
				}
				else
				{
					_AudSource.clip=_TractorMoving;
				}
				_AudSource.Play();
			}
			_AudSource.volume=_clampedValue;
		}
		else
		{
			if(!isIdleSound)
			{
				isIdleSound=true;
				_AudSource.volume=1f;
				if(_user.mVehicleTypeLocal==eVEHICLETYPES.TRAILOR)
				{
					_AudSource.clip=_carIdle;	
				}
				else
				{
					_AudSource.clip=_TractorIdle;
				}
				_AudSource.Play();
			}
		}
	}

	/// <summary>
	/// Stops the source once. PlaySoundForVehicle does not restart it while the level-end states
	/// hold.
	/// </summary>
	private void stopSound()
	{
		_AudSource.Stop();
	}

#endregion



}
