/*
 * Drives a farming tool or trailer hitched to a vehicle: lowering and raising tool parts, filling
 * its storage, and the timed unloading sequence. OnTriggerEnter routes contacts. An unload area
 * starts unloading, crop triggers fill storage through CheckIsCombiner, and land triggers forward
 * to the field. Unloading sets the global game state to UNLOADING_STORAGE, shrinks the load mesh
 * from Update, and after two Invoke delays returns the state to GAMEPLAY. The unloading tweens use
 * the inner rod and initial poses saved in Start, and both steps are gated by the same three
 * trailer types.
 */
using UnityEngine;

public class ToolsHandler : StorageProperties
{

    [SerializeField]
    private GameObject g_Truck;
    [SerializeField]
    private GameObject g_Rod;
    [SerializeField]
    private GameObject g_TruckDoor;
    private GameObject g_InnerRod;

    [SerializeField]
    private float _fRodRotation;
    [SerializeField]
    private float _fTruckRotation;
    [SerializeField]
    private float _fTruckDoorRotation;
    [SerializeField]
    private float _fRodMovementInY;

    [SerializeField]
    private GameObject g_JointTrigger;
    [SerializeField]
    private GameObject g_CombinerLoaderTrigger;
    [SerializeField]
    private GameObject g_loadForTrailor;

    [Space(10)]
    [SerializeField]
    private GameObject _gToolParticle;

    // Public References
    public eVEHICLETYPES mAttachableVehicle;
    public eTOOLTYPE mToolTypeLocal;

    [HideInInspector]
    public bool b_IsToolRemoved;

    [HideInInspector]
    public bool b_IsToolEnabedForItsFunctions;

    // Private Variables
    private Vector3 v_InitialRotationOfTruck;
    private Vector3 v_InitialRotationOfRod;
    private Vector3 v_InitialRotationOfTruckDoor;
    private Vector3 v_InitialPositionOfInnerRod;

    public GameObject g_DeviceName;

    public ParticleSystem _TrailorParticle;
    private Transform m_Transform;

    private bool b_IsTractorUnloading;
    private float timerForTractorUnloadingMesh;
    private float targertTimerForTractorUnloading;
    private float scaleValForLoadMesh;

    [SerializeField]
    private bool b_IsstorageFull;
    /// <summary>
    /// Replaced in Start: 10 for TYPE_MIDDLE vehicles, 7 for all others.
    /// </summary>
    private float distanceToEnableTrigger = 10f;

    /// <summary>
    /// Seconds from the start of unloading to StartUnloadFinishAnimation; divided by 100 it also
    /// sets the shrink tick, 6/100 = 0.06 s per 0.01 of scale.
    /// </summary>
    private float fDelayForUnloading = 6.0f;
    // Use this for initialization
    void Start()
    {
        m_Transform = transform;
        if (mToolTypeLocal == eTOOLTYPE.TOOL_TRAILOR ||
            mToolTypeLocal == eTOOLTYPE.TOOL_TRAILOR_BIG ||
            mToolTypeLocal == eTOOLTYPE.TOOL_TRAILOR_BIG_CORN)
        {
            saveDatasOnStart();
        }

        if (mAttachableVehicle == eVEHICLETYPES.TYPE_MIDDLE)
        {
            distanceToEnableTrigger = 10f;
        }
        else
        {
            distanceToEnableTrigger = 7f;
        }
    }

    private void saveDatasOnStart()
    {
        // Requires the rod to have at least one child; the first child is the rod part moved
        // during unloading.
        g_InnerRod = g_Rod.transform.GetChild(0).gameObject;

        //save the rotation datas
        v_InitialRotationOfTruck = g_Truck.transform.localEulerAngles;
        v_InitialRotationOfRod = g_Rod.transform.localEulerAngles;
        v_InitialRotationOfTruckDoor = g_TruckDoor.transform.localEulerAngles;
        v_InitialPositionOfInnerRod = g_InnerRod.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // After the tool is removed, its joint trigger stays off until the selected vehicle of the
        // matching type is farther away than distanceToEnableTrigger, so the tool cannot re-attach
        // while that vehicle is still close.
        if (b_IsToolRemoved)
        {
            if (GlobalVariables.mGameState == eGAME_STATE.GAMEPLAY)
            {
                if (mAttachableVehicle == GamePlayManager.Instance.g_CurrentlySelectedObj.GetComponent<VehicleUserController>().mVehicleTypeLocal)
                {
                    float fDistance = Vector3.Distance(m_Transform.position, GamePlayManager.Instance.g_CurrentlySelectedObj.transform.position);

                    if (fDistance > distanceToEnableTrigger)
                    {
                        b_IsToolRemoved = false;
                        g_JointTrigger.GetComponent<Collider>().enabled = true;
                    }
                }
            }
        }

        // The load mesh shrinks only while the global state is UNLOADING_STORAGE and this tool
        // started the unload.
        if (GlobalVariables.mGameState == eGAME_STATE.UNLOADING_STORAGE)
        {
            if (b_IsTractorUnloading)
                OnUnloadingChangeMesh();
        }
    }

    void OnTriggerEnter(Collider _col)
    {
        // The percentage is zeroed before unloading starts, so entering the area again fails the
        // >5 test and cannot restart the sequence. Tools that are not trailers also lose their
        // percentage here, but play no animation.
        if (_col.gameObject.name == "UnloadArea" && mp_PercentageStored > 5f)
        {
            mp_PercentageStored = 0f;
            if (mToolTypeLocal == eTOOLTYPE.TOOL_TRAILOR ||
                mToolTypeLocal == eTOOLTYPE.TOOL_TRAILOR_BIG ||
                mToolTypeLocal == eTOOLTYPE.TOOL_TRAILOR_BIG_CORN)
            {
                StartUnloadingAnimation();
            }
        }
        else if (_col.gameObject.name == "TriggerForUnloading")
        {
            GamePlayManager.Instance.OnUnloadEntryAnimation();
        }

        // Land and crop contacts are ignored until the global tool activity flag is set.
        if (!GlobalVariables.mbIsToolActivityStarted)
            return;

        if (_col.gameObject.tag == "LandTrigger")
        {
            onCollisionWithLandObjects(_col);
        }
        if (_col.gameObject.tag == "CropTrigger")
        {
            OnCollisionWithCrops(_col);
        }
    }


    void CheckForUnloadingValuesFromCombiner(GameObject _collidedObj)
    {
        GameObject _connectedTo = _collidedObj.transform.parent.gameObject;
        GameObject _farmingTool = null;

        if (_connectedTo.GetComponent<HingeJoint>() == null)
            return;

        _farmingTool = _connectedTo.GetComponent<HingeJoint>().connectedBody.gameObject;

        if (mf_FilledStorageCapacity > 0)
        {

        }
    }

    void OnTriggerExit(Collider _col)
    {
        // Leaving the unloading trigger plays the exit animation and clears the full flag if
        // storage is below capacity.
        if (_col.gameObject.name == "TriggerForUnloading")
        {
            GamePlayManager.Instance.OnUnloadExitAnimation(false);
            ResetStorageBool();
        }
    }

    #region FARMING_TOOLS_FUNCTIONS

    public void OnToolAttachedSetToDefalutAnimation()
    {
        StopPlowingAnimation();
        b_IsToolEnabedForItsFunctions = false;
    }

    /// <summary>
    /// Works as a toggle: a second call while the tool is active stops it instead.
    /// </summary>
    public void StartPlowingAnimation()
    {
        if (b_IsToolEnabedForItsFunctions)
        {
            StopPlowingAnimation();
            return;
        }

        b_IsToolEnabedForItsFunctions = true;

        // Plower and ridge tools swing the rod and lower the truck; sprayer and combiner tools
        // tilt the truck 10 degrees, and the sprayer also starts its rod spinning. Other tool
        // types only set the flag and the particle.
        if (mToolTypeLocal == eTOOLTYPE.TOOL_PLOWER)
        {

            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(-6, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0, -0.21f, -0.2723093f), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));

        }
        else if (mToolTypeLocal == eTOOLTYPE.TOOL_RIDGE)
        {
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(-7, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0, -0.13f, -0.55f), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));

        }
        else if (mToolTypeLocal == eTOOLTYPE.TOOL_SPRAYER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(10, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
            g_Rod.GetComponent<RotationScript>().isStartRotation = true;
        }
        else if (mToolTypeLocal == eTOOLTYPE.TOOL_COMBINER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(10, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
        }

        // The particle object is optional; it is started only when not already playing.
        if ((_gToolParticle) && !_gToolParticle.GetComponent<ParticleSystem>().isPlaying)
        {
            _gToolParticle.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Returns each tool type to its raised pose with 1 s local tweens and clears the active flag.
    /// </summary>
    public void StopPlowingAnimation()
    {
        if (mToolTypeLocal == eTOOLTYPE.TOOL_PLOWER)
        {
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(6, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0, 0f, -0.2723093f), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));

        }
        else if (mToolTypeLocal == eTOOLTYPE.TOOL_RIDGE)
        {
            iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(4, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
            iTween.MoveTo(g_Truck, iTween.Hash("position", new Vector3(0, 0.017f, -0.55f), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));

        }
        else if (mToolTypeLocal == eTOOLTYPE.TOOL_SPRAYER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(-20, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
            g_Rod.GetComponent<RotationScript>().isStartRotation = false;
        }
        else if (mToolTypeLocal == eTOOLTYPE.TOOL_COMBINER)
        {
            iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(-20, 0, 0), "time", 1, "easetype", iTween.EaseType.linear, "islocal", true));
        }

        if ((_gToolParticle) && _gToolParticle.GetComponent<ParticleSystem>().isPlaying)
        {
            _gToolParticle.GetComponent<ParticleSystem>().Stop();
        }

        b_IsToolEnabedForItsFunctions = false;
    }

    #endregion

    #region NEW_UNLOADING_FUNCTIONS
    private void StartUnloadingAnimation()
    {
        // The state is set first, so Update begins the mesh shrink as soon as b_IsTractorUnloading
        // is set below.
        GlobalVariables.mGameState = eGAME_STATE.UNLOADING_STORAGE;
        GamePlayManager.Instance.OnUnloadingStopVehicleMovement();

        iTween.RotateTo(g_Truck, iTween.Hash("rotation", new Vector3(_fTruckRotation, 0, 0), "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_Rod, iTween.Hash("rotation", new Vector3(_fRodRotation, 0, 0), "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_TruckDoor, iTween.Hash("rotation", new Vector3(_fTruckDoorRotation, 0, 0), "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));

        if (_TrailorParticle != null)
        {
            _TrailorParticle.Play();
        }

        // The same positive-Y test guards the return tween in StartUnloadFinishAnimation, so the
        // inner rod only returns if it moved.
        if (_fRodMovementInY > 0f)
        {
            iTween.MoveTo(g_InnerRod, iTween.Hash("position", new Vector3(0f, _fRodMovementInY, 0f), "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        }

        if (g_loadForTrailor != null)
        {
            // The shrink starts from the load mesh's current x scale; with no mesh, the previous
            // value is kept.
            scaleValForLoadMesh = g_loadForTrailor.transform.localScale.x;
        }
        // Example: with a 6 s delay the mesh loses 0.01 of scale every 0.06 s, so a full 1.0 scale
        // reaches about 0 just as the finish step runs. The timer resets to zero instead of
        // subtracting, so on slow frames the steps fall behind.
        targertTimerForTractorUnloading = fDelayForUnloading / 100f;

        if (GamePlayManager.Instance.isCorn)
            AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Sell_Corn);
        else
            AchievementsHandler.Instance.CheckForAchievements(eACHIEVEMENT_TAGS.Sell_Wheat);

        // Invoke calls the method by name, so renaming StartUnloadFinishAnimation would leave it
        // uncalled.
        b_IsTractorUnloading = true;
        Invoke("StartUnloadFinishAnimation", fDelayForUnloading);
    }

    private void OnUnloadingChangeMesh()
    {
        timerForTractorUnloadingMesh += Time.deltaTime;
        if (timerForTractorUnloadingMesh >= targertTimerForTractorUnloading)
        {
            timerForTractorUnloadingMesh = 0f;
            scaleValForLoadMesh -= 0.01f;
            // Clamped so the scale never goes negative.
            if (scaleValForLoadMesh <= 0f)
            {
                scaleValForLoadMesh = 0f;
            }
            if (g_loadForTrailor != null)
            {
                g_loadForTrailor.transform.localScale = new Vector3(scaleValForLoadMesh, scaleValForLoadMesh, scaleValForLoadMesh);
            }
        }
    }

    private void StartUnloadFinishAnimation()
    {
        // Clearing the flag stops Update's shrink. Storage is emptied and 0 percent is sent to the
        // game manager before the parts tween back over 3 s.
        b_IsTractorUnloading = false;
        mf_FilledStorageCapacity = 0f;
        SetStoragePercentage();
        scaleValForLoadMesh = 0f;
        if (g_loadForTrailor != null)
            g_loadForTrailor.transform.localScale = new Vector3(scaleValForLoadMesh, scaleValForLoadMesh, scaleValForLoadMesh);

        iTween.RotateTo(g_Truck, iTween.Hash("rotation", v_InitialRotationOfTruck, "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_Rod, iTween.Hash("rotation", v_InitialRotationOfRod, "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.RotateTo(g_TruckDoor, iTween.Hash("rotation", v_InitialRotationOfTruckDoor, "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        if (_TrailorParticle != null)
        {
            _TrailorParticle.Stop();
        }
        if (_fRodMovementInY > 0f)
        {
            iTween.MoveTo(g_InnerRod, iTween.Hash("position", v_InitialPositionOfInnerRod, "time", 3, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        // Gameplay resumes 3 s later, so a full unload takes 6 + 3 = 9 s.
        Invoke("EnableGameplayAfterStorageUnloaded", 3);
    }

    private void EnableGameplayAfterStorageUnloaded()
    {
        if (g_loadForTrailor != null)
        {
            g_loadForTrailor.transform.localScale = Vector3.zero;
        }
        // Returning to GAMEPLAY also turns off Update's unloading branch.
        GlobalVariables.mGameState = eGAME_STATE.GAMEPLAY;
        GamePlayManager.Instance.OnUnloadingFinishStartVehicleMovement();
    }
    #endregion

    #region COLLISION_FUNCTIONS

    void onCollisionWithLandObjects(Collider _col)
    {
        _col.gameObject.GetComponent<FarmLandScript>().OnTriggerWithTools();
    }

    void OnCollisionWithCrops(Collider _col)
    {
        // Once storage is full, crop hits stop affecting the crops until ResetStorageBool clears
        // the flag.
        if (b_IsstorageFull)
            return;
        _col.gameObject.GetComponent<CropsScript>().OnTriggerWithTools(0.15f);
        CheckIsCombiner();
    }
    #endregion
    #region HANDLE_COMBINER_FUNCTIONS

    public void ResetStorageBool()
    {
        // The flag is cleared only if capacity is left, so a full tool stays blocked after leaving
        // the unloading trigger.
        if (mf_FilledStorageCapacity < mf_TotalStorageCapacity)
        {
            b_IsstorageFull = false;
        }
    }

    void CheckIsCombiner()
    {
        // Each crop hit adds one unit to a tool with storage. Example: total 50, filled 49, so a
        // hit makes it 50 and the flag stays false; the next hit finds it full, notifies the
        // manager and sets the flag. Tools without storage always end with the flag false.
        if (b_IsStorageAvaliable)
        {
            if (mf_FilledStorageCapacity >= mf_TotalStorageCapacity)
            {
                GamePlayManager.Instance.OnCombinerLoaded();
                b_IsstorageFull = true;
                return;
            }
            else
            {
                mf_FilledStorageCapacity += 1f;
                SetStoragePercentage();
            }
        }
        b_IsstorageFull = false;
    }

    public void OnTrailorIncreaseLoaderValue()
    {
        // Full is checked before adding, so with a total of 10 the tenth call fills it to 10/10
        // and the eleventh takes this branch.
        if (mf_FilledStorageCapacity >= mf_TotalStorageCapacity)
        {
            // close the trigger and allow acceleration
            g_CombinerLoaderTrigger.SetActive(false);
            GamePlayManager.Instance.OnUnloadExitAnimation(true);

            if (GlobalVariables.iCurrentLevel == 6)
            {
                Debug.Log("Change showing direction --- ");
                // On level 6 the parking indicator is pointed at destination 5 and enabled once
                // the trailer is full.
                GamePlayManager.Instance.gParkingTrigger.GetComponent<LookAtDestination>().SetDestination(5);
                GamePlayManager.Instance.gParkingTrigger.GetComponent<LookAtDestination>().EnableAndDisable(true);
            }
        }
        else
        {
            mf_FilledStorageCapacity += 1f;
            SetStoragePercentage();
            // The load mesh scales with the fill ratio, for example 30/60 gives a scale of 0.5.
            float _fFilledRatio = mf_FilledStorageCapacity / mf_TotalStorageCapacity;
            g_loadForTrailor.transform.localScale = new Vector3(_fFilledRatio, _fFilledRatio, _fFilledRatio);
        }
    }
    #endregion
    #region OTHER_FUNCTIONS

    void SetStoragePercentage()
    {
        // Example: 37 of 50 gives 74 percent, shown as "74"; the int cast drops any fraction.
        float _fTempPercentage = (mf_FilledStorageCapacity / mf_TotalStorageCapacity) * 100f;
        mp_PercentageStored = _fTempPercentage;
        GamePlayManager.Instance.UpdatePercentage(((int)_fTempPercentage).ToString());

        //waiting for trailor in level 3
        if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.NORMAL)
        {
            // In normal mode, level 3 completes once storage reaches 70 percent.
            if (GlobalVariables.iCurrentLevel == 3 && _fTempPercentage >= 70)
            {
                GamePlayManager.Instance.OnLevelCompleted();
            }
        }
    }
    #endregion
}
