using UnityEngine;

public enum eCURRENTSCENE { MAINSCENE, CARSHOPSCENE, PLAYSCENE, _01_VEHICLE_SELECTION_SCENE, GAMEPLAY }

public enum eGAME_STATE
{
	GAMEPLAY, INSTRUCTIONS, IN_MENU, IN_PAUSE, IN_SHOP, IN_REFILL, IN_ANIMALSPCHS, IN_ANIMALPURCHSFIN,
	WOOD_LOADING, SELLING_WOOD, IN_GIFTING, IN_MAPS, IN_LEVELCOMPLETE, IN_LEVELFAIL, IN_EXITSCREEN,
	IN_RATEPOPUP, IN_GAMEEXITPOPUP, IN_FREEROAM_EXITSCREEN, UNLOADING_STORAGE
}

public enum eGAMEPLAY_MODE { LEVELS, FREE_ROAM, NORMAL }

public enum eVEHICLETYPES { TRACTOR, COMBINER, TRAILOR, TYPE_MIDDLE }

public enum eVEHICLECONTROLS { BUTTON, STEERING, TILT }

public enum eHARVESTER { WHEAT }

public enum eTRACTOR { TRACTOR_1 }

public enum eTRUCK { TRUCK_1 }

public enum eCrop { WHEAT, CORN }

public enum eLOADER { None, Cow, Hen, Wood }

public enum eSelectedTool { Tractor, MiniTruck, Plower, Seeder, Trailor, WheatHarvester, CornHarvester }

/// <summary>
/// Tools set the TOOL_ names and gameplay reads the short ones: each pair is one tool.
/// </summary>
public enum eTOOLTYPE
{
	NONE,
	TOOL_PLOWER, PLOWER = TOOL_PLOWER,
	TOOL_RIDGE, CULTIVATOR = TOOL_RIDGE,
	TOOL_SPRAYER, SEEDER = TOOL_SPRAYER,
	TOOL_COMBINER, HARVESTER = TOOL_COMBINER,
	TOOL_TRAILOR, TOOL_TRAILOR_BIG, TOOL_TRAILOR_BIG_CORN,
	COWLOADER, HENLOADER, WOODLOADER
}

public class GlobalVariables
{
	public static eCURRENTSCENE mGameScene;
	public static eGAME_STATE mGameState;
	public static eGAMEPLAY_MODE mGameMode;
	public static eVEHICLETYPES mVehicleType;
	public static eVEHICLECONTROLS mVehicleControls;
	public static eHARVESTER mHarverterType;
	public static eTRACTOR mTractor;
	public static eTRUCK mTruck;
	public static eTOOLTYPE mToolType;
	public static bool mbIsToolActivityStarted;
	public static bool mb_IsIntroScene;

	public static int iCurrentLevel = 1;
	public static int iTotalLevels = 10;
	public static int iInstructionCount;
	public static string sSceneToBeLoaded;

	// Vehicles and tools chosen on the selection page
	public static int iTractorID;
	public static int iTruckID;
	public static int iPlowerID;
	public static int iSeederID;
	public static int iTrailorID;
	public static int iWheatHarID;
	public static int iCornHarID;

	// Layers that show and hide the UI
	public static int iVisibleLayer = 0;
	public static int iInvisibleLayer = 8;

	// Prices and rewards
	public static int iCoinsRequiredForPetrol = 100;
	public static int iCoinRequiredForBuyingCow = 500;
	public static int iCoinRequiredForBuyingHen = 200;
	public static int iRewardForCow = 1000;
	public static int iRewardForHen = 400;
	public static int iWoodSellingCost = 50;
	public static int iAvailableCow;
	public static int iAvaliableHen;

	// Pref keys
	public static string sCoinsAvaliable = "CoinsAvaliable";
	public static string sShowButtonIns = "ShowButtonIns";
	public static string sSound = "Sound";
	public static string sTotalUnlockedLevels = "TotalUnlockedLevels";
	public static string sUnlockAllVehicles = "UnlockAllVehicles";
}

public class Mygameprefs
{
	public static string Is_GameNew = "Is_GameNew";
}
