using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    static GamePlayManager Manager => GamePlayManager.Instance;
    static VehicleUserController Vehicle(string name) => Find(name).GetComponent<VehicleUserController>();
    static ToolsHandler Tool(string name) => Find(name).GetComponent<ToolsHandler>();
    static bool Shown(string name) => Find(name).GetComponent<GUITexture>().enabled;
    static int LightsOn() => System.Array.FindAll(Find("PetrolLights").GetComponentsInChildren<GUITexture>(), l => l.enabled).Length;

    static void Click(string button) => Send("GamePlayManager", "OnButtonClick", button);

    /// <summary>Enters the level with the tips already seen and closes its task text.</summary>
    static void StartLevel(int level, eGAMEPLAY_MODE mode = eGAMEPLAY_MODE.LEVELS)
    {
        PlayerPrefs.SetInt(GlobalVariables.sShowButtonIns, 1);
        GlobalVariables.iCurrentLevel = level;
        GlobalVariables.mGameMode = mode;
        Load("GameScene");
        for (int i = 0; i < 10 && GlobalVariables.mGameState == eGAME_STATE.INSTRUCTIONS; i++) Click("OkButton");
    }

    static void DriveTruck()
    {
        Click("ChangeVehicle");
        Click("ChangeVehicle");
    }

    [Fact]
    public void ALevelStartsWithTheChosenToolsTheTaskAndTheTips()
    {
        GlobalVariables.iPlowerID = 2;
        GlobalVariables.iCurrentLevel = 2;
        Load("GameScene");
        Assert.Equal(eTOOLTYPE.TOOL_RIDGE, Tool("Plower").mToolTypeLocal);
        Assert.Equal(new Vector3(40, 0, -6), Find("Plower").transform.position);
        Assert.Equal(new Vector3(40, 0, 0), Find("Tractor").transform.position);
        Assert.Equal(eGAME_STATE.INSTRUCTIONS, GlobalVariables.mGameState);
        Assert.True(Find("InstructionPanel").activeSelf);
        Assert.StartsWith("TASK : Attach the PLOWER", Text("_InstructionText"));
        Assert.Same(Find("Tractor").transform, Find("ParkingTrigger").transform.parent);
        Assert.True(Find("ParkingTrigger").GetComponent<Renderer>().enabled);

        Click("OkButton");
        Assert.Equal("Tap to Change Controls", Text("_InstructionText"));
        for (int tip = 102; tip <= 105; tip++) Click("OkButton");
        Assert.StartsWith("TASK : Attach the PLOWER", Text("_InstructionText"));
        Click("OkButton");
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Assert.False(Find("InstructionPanel").activeSelf);
        Assert.Equal(GlobalVariables.iVisibleLayer, Find("g_CoinShopUI").layer);
    }

    [Fact]
    public void AHandHintLetsOnlyItsOwnButtonWork()
    {
        StartLevel(4);
        Assert.True(Manager.isHandInsAvaliable);
        Click("Pause");
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        DriveTruck();
        Assert.False(Manager.isHandInsAvaliable);
        Run(1.1f);
        Assert.Equal(GamePlayManager.HandInsEnum.Maps, Manager._mHandInsEnum);
        Assert.NotNull(Find("_HandTexture").GetComponent<iTween>());

        StartLevel(1);
        Assert.Equal(GamePlayManager.HandInsEnum.Accel, Manager._mHandInsEnum);
        Input.SetAxis("Vertical", 1);
        Run(0.2f);
        Assert.Equal(new Vector3(-1, -1, 1), Find("_HandTexture").transform.position);
        Click("Pause");
        Assert.Equal(eGAME_STATE.IN_PAUSE, GlobalVariables.mGameState);
    }

    [Fact]
    public void DrivingSteersReversesBurnsFuelAndPlaysTheEngine()
    {
        StartLevel(5);
        Click("ChangeControls");
        Assert.Equal(eVEHICLECONTROLS.STEERING, GlobalVariables.mVehicleControls);
        Assert.True(Find("SteeringInput").activeSelf);
        Input.SetTouch(0, new Vector2(167, 300), TouchPhase.Began);
        Run(0.1f);
        Input.SetTouch(0, new Vector2(300, 173), TouchPhase.Moved);
        Input.SetAxis("Vertical", 1);
        Run(1);
        Transform tractor = Find("Tractor").transform;
        Assert.True(Steering.SteerAngle < 0);
        Assert.InRange(tractor.eulerAngles.y, 1, 90);
        Assert.InRange(tractor.position.magnitude, 9, 11);
        Assert.Equal("_TractorMoving", Find("_AudSource").GetComponent<AudioSource>().clip.name);

        Vector3 before = tractor.position;
        Vector3 forwardGear = Find("g_GearBoxLight").transform.position;
        Click("GearBox");
        Assert.True(Manager.mb_IsReverse);
        Assert.NotEqual(forwardGear, Find("g_GearBoxLight").transform.position);
        Run(1);
        Assert.True(Vector3.Distance(tractor.position, before) > 9);
        Assert.True(Vector3.Distance(tractor.position, Vector3.zero) < before.magnitude);
        Assert.InRange(Vehicle("Tractor").mf_PetrolAvaliablePercentage, 97.5f, 98.5f);
        Assert.Equal(9, LightsOn());
    }

    [Fact]
    public void PetrolLightsShowTensOfFuelAndOneForANearlyEmptyTank()
    {
        StartLevel(5);
        var tractor = Vehicle("Tractor");
        foreach (var (percentage, lights) in new[] { (47.6f, 4), (3f, 1), (0f, 0), (100f, 10) })
        {
            tractor.mf_PetrolAvaliablePercentage = percentage;
            Run(0.02f);
            Assert.Equal(lights, LightsOn());
        }
    }

    [Fact]
    public void ChangingVehicleCyclesTractorCombinerTruckAndRetargetsCameraAndMaps()
    {
        StartLevel(5);
        Click("ChangeVehicle");
        Assert.Equal(eVEHICLETYPES.COMBINER, GlobalVariables.mVehicleType);
        Assert.Same(Find("Combiner1").transform, AutoCam.Instance.target);
        Assert.Same(Find("Combiner1").transform, bl_MMCompass.instance.Target);
        Assert.Same(Find("Combiner1").transform, bl_MiniMap.instance.Target);
        Assert.Equal("_ChangeVehicleTexture2", Find("ChangeVehicleButton").GetComponent<GUITexture>().texture.name);
        Click("ChangeVehicle");
        Assert.Equal("Truck", PlayerPrefs.GetString("Vehicle"));
        Assert.Same(Find("Truck").transform, bl_MMCompass.instance.Target);
        Click("ChangeVehicle");
        Assert.Same(Find("Tractor"), Manager.g_CurrentlySelectedObj);
    }

    [Fact]
    public void AToolAttachesStartsItsWorkAndDetaches()
    {
        StartLevel(2);
        Enter("Tractor", "Plower/JointTrigger");
        var tractor = Vehicle("Tractor");
        Assert.True(tractor.mb_IsToolAttached);
        Assert.Equal(eTOOLTYPE.PLOWER, GlobalVariables.mToolType);
        Assert.True(Shown("BreakJointButton"));
        Assert.True(Shown("StartToolActivityButton"));
        Assert.Equal(new Vector3(0, 7, -14), Find("CameraControl").transform.localPosition);

        Click("StartToolActivity");
        Assert.True(GlobalVariables.mbIsToolActivityStarted);
        Assert.True(Shown("StartToolActivityLight"));
        Assert.True(Find("Plower/Particle").GetComponent<ParticleSystem>().isPlaying);
        Run(1.1f);
        Assert.Equal(354, Find("Plower/Rod").transform.localEulerAngles.x, 1);

        Click("RemoveJoint");
        Assert.False(tractor.mb_IsToolAttached);
        Assert.Null(Find("Tractor").GetComponent<HingeJoint>());
        Assert.False(Shown("BreakJointButton"));
        Assert.False(Find("Plower/JointTrigger").GetComponent<Collider>().enabled);
        Input.SetAxis("Vertical", 1);
        Run(1);
        Assert.True(Find("Plower/JointTrigger").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void PloughingThenSeedingAFifthOfTheLandWinsLevelTwo()
    {
        StartLevel(2);
        Enter("Tractor", "Plower/JointTrigger");
        Click("StartToolActivity");
        Enter("Plower", "Land0");
        Enter("Plower", "Land0");
        Assert.Equal("10", Text("_PercentageFinished"));
        Enter("Plower", "Land1");
        Assert.Equal("20", Text("_PercentageFinished"));
        Click("RemoveJoint");

        Enter("Tractor", "Seeder/JointTrigger");
        Assert.Equal(eGAME_STATE.IN_GIFTING, GlobalVariables.mGameState);
        Click("Corn");
        Assert.Equal(eCrop.CORN, Manager.mSelectedSeed);
        Run(1.1f);
        Click("StartToolActivity");
        Assert.True(Find("Seeder/Rod").GetComponent<RotationScript>().isStartRotation);
        Enter("Seeder", "Land5");
        Enter("Seeder", "Land0");
        Assert.Equal("10", Text("_PercentageFinished"));
        Enter("Seeder", "Land1");
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
        Assert.Equal(4, GlobalVariables.iCurrentLevel);

        foreach (var (seed, won) in new[] { ("Wheat", false), ("Corn", true) })
        {
            StartLevel(6);
            Enter("Tractor", "Plower/JointTrigger");
            Click("StartToolActivity");
            Enter("Plower", "Land0");
            Enter("Plower", "Land1");
            Click("RemoveJoint");
            Enter("Tractor", "Seeder/JointTrigger");
            Click(seed);
            Run(1.1f);
            Click("StartToolActivity");
            Enter("Seeder", "Land0");
            Enter("Seeder", "Land1");
            Assert.Equal(won, GlobalVariables.mGameState == eGAME_STATE.IN_LEVELCOMPLETE);
        }
    }

    static void Harvest(int hits, string harvester = "WheatHarvester")
    {
        for (int i = 0; i < hits; i++) Enter(harvester, "Crop" + i / 7);
    }

    [Fact]
    public void HarvestFillsTheCombinerWhoseUnloaderFillsTheTrailerThatTipsAtTheUnloadArea()
    {
        StartLevel(5);
        Click("ChangeVehicle");
        Enter("Combiner1", "WheatHarvester/JointTrigger");
        Click("StartToolActivity");
        Harvest(21);
        Assert.False(Find("Crop0").activeSelf);
        Assert.Equal(20, Tool("WheatHarvester").mf_FilledStorageCapacity);
        Assert.Equal(eGAME_STATE.INSTRUCTIONS, GlobalVariables.mGameState);
        Assert.True(Find("Combiner1/UnloaderPipe").activeSelf);
        Click("OkButton");

        Enter("Tractor_Trailor", "Combiner1/TriggerForUnloading");
        Run(2);
        var trailer = Tool("Tractor_Trailor");
        Assert.Equal(15, trailer.mf_FilledStorageCapacity);
        Assert.Equal(5, Tool("WheatHarvester").mf_FilledStorageCapacity);
        Assert.False(Find("Combiner1/UnloaderPipe").activeSelf);
        Assert.False(Find("Tractor_Trailor/g_CombinerLoaderTrigger").activeSelf);

        Assert.Contains("check Sell_Wheat", Output(() => Enter("Tractor_Trailor", "UnloadArea")));
        Assert.Equal(eGAME_STATE.UNLOADING_STORAGE, GlobalVariables.mGameState);
        Run(3.1f);
        Assert.Equal(0.5f, Find("Tractor_Trailor/Rod/InnerRod").transform.localPosition.y, 2);
        Run(6.1f);
        Assert.Equal(0, trailer.mf_FilledStorageCapacity);
        Assert.Equal(0f, Find("Tractor_Trailor/Rod/InnerRod").transform.localPosition.y, 2);
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);

        StartLevel(3);
        Click("ChangeVehicle");
        Enter("Combiner1", "CornHarvester/JointTrigger");
        Click("StartToolActivity");
        Harvest(21, "CornHarvester");
        Click("OkButton");
        Enter("Tractor_Trailor", "Combiner1/TriggerForUnloading");
        Run(2);
        Assert.Contains("check Sell_Corn", Output(() => Enter("Tractor_Trailor", "UnloadArea")));
    }

    [Fact]
    public void SeventyPercentHarvestedWinsLevelThreeInNormalMode()
    {
        StartLevel(3, eGAMEPLAY_MODE.NORMAL);
        Click("ChangeVehicle");
        Enter("Combiner1", "WheatHarvester/JointTrigger");
        Click("StartToolActivity");
        Harvest(13);
        Assert.Equal("65", Text("_PercentageFinished"));
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Harvest(1);
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
    }

    [Fact]
    public void RefuellingCostsCoinsFillsTheTankAndPopUpsWaitFiveSeconds()
    {
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 150);
        StartLevel(5);
        Input.SetAxis("Vertical", 1);
        Run(3);
        Input.SetAxis("Vertical", 0);
        Enter("Tractor", "PetrolBunk");
        Assert.Equal(eGAME_STATE.IN_REFILL, GlobalVariables.mGameState);
        Click("Yes");
        Assert.Equal(50, Coins);
        Assert.Equal(100, Vehicle("Tractor").mf_PetrolAvaliablePercentage);
        Assert.Equal(1, PlayerPrefs.GetInt("FuelCount"));
        Run(1.1f);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);

        Enter("Tractor", "PetrolBunk");
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Run(5);
        Enter("Tractor", "PetrolBunk");
        Click("Yes");
        Assert.Equal(eGAME_STATE.IN_REFILL, GlobalVariables.mGameState);
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void AnimalsAreBoughtRefundedCancelledAndDeliveredForAReward()
    {
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 1000);
        StartLevel(5);
        DriveTruck();
        var loader = Find("Truck").GetComponent<VehiclesAnimalLoader>();
        Enter("Truck", "AnimalFarm");
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Enter("Truck", "AnimalPoint");
        Click("BuyHen");
        Assert.Equal(800, Coins);
        Assert.Equal((eLOADER.Hen, 10), (loader.mLoadedObj, loader.mi_LoadedObjectCount));
        Click("BuyCow");
        Assert.Equal(500, Coins);
        Assert.Equal((eLOADER.Cow, 2), (loader.mLoadedObj, loader.mi_LoadedObjectCount));
        Click("BuyCow");
        Assert.Equal(1000, Coins);
        Assert.Equal(eLOADER.None, loader.mLoadedObj);
        Click("BuyCow");
        Click("Cancel");
        Assert.Equal(1000, Coins);
        Assert.Equal(eLOADER.None, loader.mLoadedObj);

        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 100);
        Run(5);
        Enter("Truck", "AnimalPoint");
        Click("BuyCow");
        Assert.Equal((100, eLOADER.None), (Coins, loader.mLoadedObj));
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 200);
        Click("BuyHen");
        Click("BuyCow");
        Assert.Equal((200, eLOADER.None), (Coins, loader.mLoadedObj));
        Assert.False(Shown("tickImg"));
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 100);
        Click("BuyHen");
        Assert.Equal(eLOADER.None, loader.mLoadedObj);
        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 200);
        Click("BuyHen");
        Click("OK");
        Run(5);
        Enter("Truck", "AnimalFarm");
        Assert.Equal("400", Text("_rewardAmountText"));
        Assert.Equal(eLOADER.None, loader.mLoadedObj);
        Assert.Equal(10, GlobalVariables.iAvaliableHen);
        Click("Close");
        Assert.Equal(400, Coins);
        Run(1.1f);
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
    }

    [Fact]
    public void WoodIsLoadedIntoFreeSlotsUnloadedAndSold()
    {
        StartLevel(5);
        DriveTruck();
        var loader = Find("Truck").GetComponent<VehiclesAnimalLoader>();
        Enter("Truck", "SellingPoint");
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Enter("Truck", "WoodPoint");
        for (int i = 0; i < 22; i++) Click("AddWood");
        Assert.Equal(20, loader.mi_LoadedObjectCount);
        Assert.Equal(30, Manager.mi_AvailableWood);
        Assert.Equal("20", Text("gLoadedWood"));
        Assert.Equal(100, Vehicle("Truck").mi_FilledCapacityOfTruck);
        Click("RemoveWood");
        Assert.Equal(19, loader.mi_LoadedObjectCount);
        Assert.False(loader.WoodBunchArray[19].activeSelf);
        Assert.True(loader.WoodBunchArray[18].activeSelf);
        Click("ok");
        Run(5);
        Enter("Truck", "SellingPoint");
        Assert.Equal("950", Text("_gSellingTotalCost"));
        Click("Sell");
        Assert.Equal(950, Coins);
        Assert.Equal(0, loader.mi_LoadedObjectCount);
        Assert.False(loader.WoodBunchArray[0].activeSelf);
    }

    [Fact]
    public void LevelTargetsCompleteWhenTheTaskIsMet()
    {
        StartLevel(4);
        DriveTruck();
        Enter("Truck", "WoodPoint");
        for (int i = 0; i < 10; i++) Click("AddWood");
        Click("ok");
        Run(5);
        Enter("Truck", "SellingPoint");
        Click("Sell");
        Run(1.6f);
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);

        PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, 1000);
        StartLevel(8);
        DriveTruck();
        foreach (int wood in new[] { 20, 20, 10 })
        {
            Enter("Truck", "WoodPoint");
            for (int i = 0; i < wood; i++) Click("AddWood");
            Click("ok");
            Run(5);
            Enter("Truck", "SellingPoint");
            Click("Sell");
            Run(5);
        }
        for (int delivery = 1; delivery <= 5; delivery++)
        {
            Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
            Enter("Truck", "AnimalPoint");
            Click("BuyHen");
            Click("OK");
            Run(5);
            Enter("Truck", "AnimalFarm");
            Click("Close");
            Run(5);
        }
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);

        StartLevel(10);
        LevelsManager.Instance.UpdateCoin(2999);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        LevelsManager.Instance.UpdateCoin(1);
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
    }

    [Fact]
    public void ThePauseMenuTogglesSoundAndResumes()
    {
        StartLevel(5);
        Assert.Equal(GlobalVariables.iInvisibleLayer, Find("_pausePage").layer);
        Click("Pause");
        Assert.Equal(eGAME_STATE.IN_PAUSE, GlobalVariables.mGameState);
        Assert.Equal(GlobalVariables.iVisibleLayer, Find("_pausePage").layer);
        Assert.False(Find("SteeringWheel").activeSelf);
        Click("Sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sSound));
        Click("Resume");
        Run(1.1f);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Assert.Equal(GlobalVariables.iInvisibleLayer, Find("_pausePage").layer);

        Click("Pause");
        Click("Resume");
        Click("ShopButton");
        Run(1.1f);
        Assert.Equal(eGAME_STATE.IN_SHOP, GlobalVariables.mGameState);
        Assert.False(Find("SteeringWheel").activeSelf);
        Click("Close");
        Run(1.1f);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
    }

    [Fact]
    public void TheInGameShopTaskPanelAndMapsOpenAndClose()
    {
        PlayerPrefs.SetString("product3", "$0.99");
        StartLevel(5);
        Click("ShopButton");
        Assert.Equal(eGAME_STATE.IN_SHOP, GlobalVariables.mGameState);
        Assert.Equal("$0.99", Text("_PriceTexts0"));
        Assert.Equal("BUY", Text("_PriceTexts1"));
        Click("Close");
        Run(1.1f);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);

        Assert.Equal(new Vector3(0, 0.4f, 0), Find("_TaskPopUp").transform.position);
        Click("TaskButton");
        Run(0.3f);
        Assert.Equal(Vector3.zero, Find("_TaskPopUp").transform.position);
        Click("TaskButton");
        Run(0.3f);
        Assert.Equal(new Vector3(0, 0.4f, 0), Find("_TaskPopUp").transform.position);

        Click("Maps");
        Assert.Equal(eGAME_STATE.IN_MAPS, GlobalVariables.mGameState);
        Assert.Equal(GlobalVariables.iVisibleLayer, Find("_MapsUI").layer);
        Click("Close");
        Assert.Equal(GlobalVariables.iInvisibleLayer, Find("_MapsUI").layer);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
    }

    [Fact]
    public void ACompletedLevelPaysAdvancesAndOffersNextRetryAndExit()
    {
        PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, 7);
        StartLevel(1);
        Enter("Tractor", "Plower/JointTrigger");
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
        Assert.Equal("$1000", Text("_LevelCompleteReward"));
        Assert.Equal(1000, Coins);
        Assert.Equal(2, GlobalVariables.iCurrentLevel);
        Assert.Equal(7, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Click("UnityBackButton");
        Assert.Equal(eGAME_STATE.IN_EXITSCREEN, GlobalVariables.mGameState);
        Click("PlayOn");
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
        Click("Retry");
        Assert.Equal(1, GlobalVariables.iCurrentLevel);
        Run(0.6f);
        Assert.Equal("VehicleSelectionPage", Application.loadedLevelName);
        Send("VehicleSelectionManager", "OnButtonClick", "Play");
        Run(0.6f);
        Assert.StartsWith("TASK : Attach the PLOWER to the Tractor.\n", Text("_InstructionText"));

        GlobalVariables.iPlowerID = 2;
        StartLevel(1);
        Enter("Tractor", "Plower/JointTrigger");
        Assert.Equal(eGAME_STATE.IN_LEVELCOMPLETE, GlobalVariables.mGameState);
        Click("NextLevel");
        Run(0.1f);
        Assert.Equal("VehicleSelectionPage", Application.loadedLevelName);
        Assert.Equal(2, GlobalVariables.iCurrentLevel);
    }

    [Fact]
    public void LevelTwoLeadsToFourAndTheLastLevelHasNoNext()
    {
        StartLevel(2);
        Manager.OnLevelCompleted();
        Assert.Equal(4, GlobalVariables.iCurrentLevel);
        Assert.Equal(4, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Assert.True(Find("_NextLevelBtn").GetComponent<GUITexture>().enabled);
        Click("Retry");
        Run(0.6f);
        Send("VehicleSelectionManager", "OnButtonClick", "Play");
        Run(0.6f);
        Assert.Contains("then\nplow the field", Text("_InstructionText"));

        StartLevel(10);
        Manager.OnLevelCompleted();
        Assert.Equal(10, GlobalVariables.iCurrentLevel);
        Assert.Equal(10, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Assert.False(Find("_NextLevelBtn").GetComponent<GUITexture>().enabled);
    }

    [Fact]
    public void LeavingMidLevelFailsItAndRetryReturnsToVehicleSelection()
    {
        StartLevel(5);
        Click("Pause");
        Click("Retry");
        Assert.Equal(eGAME_STATE.IN_GAMEEXITPOPUP, GlobalVariables.mGameState);
        Click("PlayOn");
        Run(0.6f);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Click("Pause");
        Click("Retry");
        Click("Exit");
        Assert.Equal(eGAME_STATE.IN_LEVELFAIL, GlobalVariables.mGameState);
        Assert.Equal(GlobalVariables.iVisibleLayer, Find("LevelFailed").layer);
        Assert.Equal("false", PlayerPrefs.GetString(Mygameprefs.Is_GameNew));
        Click("Retry");
        Run(0.6f);
        Assert.Equal("VehicleSelectionPage", Application.loadedLevelName);
        Assert.Equal(5, GlobalVariables.iCurrentLevel);
    }

    [Fact]
    public void TheTimerOffersOneReviveThenFailsTheLevel()
    {
        StartLevel(5);
        Assert.Equal("5:00", Text("_TimerText"));
        Scenes.Set(GameTimerHandler.Instance, "f_TimeLeft", 1f);
        Run(1.1f);
        Assert.True(Manager.VideoCanvas.activeSelf);
        Assert.False(Manager.SteeringWheel.activeSelf);
        Send("GamePlayManager", "VideoAdd15Sec");
        Assert.False(Manager.VideoCanvas.activeSelf);
        Assert.True(Manager.SteeringWheel.activeSelf);
        Assert.Equal("0:15", Text("_TimerText"));
        Run(15.1f);
        Assert.False(Manager.VideoCanvas.activeSelf);
        Assert.Equal(eGAME_STATE.IN_LEVELFAIL, GlobalVariables.mGameState);
    }

    [Fact]
    public void FreeRoamAsksToExitAfterTwoMinutesAndPlayOnContinues()
    {
        StartLevel(5, eGAMEPLAY_MODE.FREE_ROAM);
        Assert.Equal(0, GlobalVariables.iCurrentLevel);
        PlayerLoop.Run(121, 0.5f);
        Assert.Equal(eGAME_STATE.IN_FREEROAM_EXITSCREEN, GlobalVariables.mGameState);
        Click("PlayOn");
        Run(0.6f);
        Assert.Equal(eGAME_STATE.GAMEPLAY, GlobalVariables.mGameState);
        Assert.Equal("GameScene", Application.loadedLevelName);
        PlayerLoop.Run(181, 0.5f);
        Assert.Equal(eGAME_STATE.IN_FREEROAM_EXITSCREEN, GlobalVariables.mGameState);
        Click("Exit");
        Run(0.6f);
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }
}
