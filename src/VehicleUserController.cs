using UnityEngine;

/// <summary>
/// Drives a vehicle (tractor, combiner or truck) while it is the selected one, burns its fuel, and
/// handles what it meets: tools to attach, the petrol bunk, animal and wood points, and the
/// combiner's unloader.
/// </summary>
public class VehicleUserController : VehicleProperties
{
	public eVEHICLETYPES mVehicleTypeLocal;
	[HideInInspector]
	public float f_VerticalInput;

	// Turn rate in degrees per second at full steering, fuel burnt per second at full throttle
	public float mf_TurnSpeed = 45f;
	public float mf_FuelPerSecond = 1f;

	[SerializeField]
	private GameObject g_UnloaderPipe;
	[SerializeField]
	private GameObject g_TriggerForUnloading;

	private bool b_IsSelected;
	private bool b_IsFrozen;

	void Awake()
	{
		mf_MaxSpeed = 10f;
		RefillPetrol();
	}

	void Update()
	{
		f_VerticalInput = 0f;
		if (!b_IsSelected || b_IsFrozen || GlobalVariables.mGameState != eGAME_STATE.GAMEPLAY || mf_PetrolAvaliable <= 0f)
			return;

		f_VerticalInput = Input.GetAxis("Vertical");
		// A positive wheel angle turns left, a positive axis right.
		float _steer = GlobalVariables.mVehicleControls == eVEHICLECONTROLS.STEERING ? -Steering.SteerAngle : Input.GetAxis("Horizontal");
		float _direction = GamePlayManager.Instance.mb_IsReverse ? -1f : 1f;
		float _speed = f_VerticalInput * _direction * mf_MaxSpeed;

		if (f_VerticalInput != 0f)
		{
			Vector3 _angles = transform.eulerAngles;
			transform.eulerAngles = new Vector3(_angles.x, _angles.y + _steer * mf_TurnSpeed * _direction * Time.deltaTime, _angles.z);
		}
		transform.position = transform.position + transform.rotation * Vector3.forward * (_speed * Time.deltaTime);
		// The accelerator hint ends once the throttle is used.
		if (f_VerticalInput > 0f && GamePlayManager.Instance.isHandInsAvaliable && GamePlayManager.Instance._mHandInsEnum == GamePlayManager.HandInsEnum.Accel)
			GamePlayManager.Instance.HandInstructions(GamePlayManager.HandInsEnum.NoIns);

		mf_PetrolAvaliable -= Mathf.Abs(f_VerticalInput) * mf_FuelPerSecond * Time.deltaTime;
		if (mf_PetrolAvaliable < 0f)
			mf_PetrolAvaliable = 0f;
		mf_PetrolAvaliablePercentage = mf_PetrolAvaliable / mf_PetrolCapacity * 100f;
	}

	public void RefillPetrol()
	{
		mf_PetrolAvaliable = mf_PetrolCapacity;
		mf_PetrolAvaliablePercentage = 100f;
	}

	/// <summary>
	/// True for the vehicle the player drives; the others stand still.
	/// </summary>
	public void ChangeVehiclesWheelPhysics(bool isSelected)
	{
		b_IsSelected = isSelected;
	}

	/// <summary>
	/// True holds the vehicle still, as while its trailer unloads.
	/// </summary>
	public void ChangeRigidBodyStatus(bool isFrozen)
	{
		b_IsFrozen = isFrozen;
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().isKinematic = isFrozen;
	}

	void OnTriggerEnter(Collider _col)
	{
		if (!b_IsSelected)
			return;

		string _name = _col.gameObject.name;
		VehiclesAnimalLoader _loader = GetComponent<VehiclesAnimalLoader>();
		bool _isLoader = _loader != null;
		if (_name == "JointTrigger")
			OnJointTrigger(_col);
		else if (_name == "PetrolBunk")
			GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.IN_REFILL);
		else if (_name == "AnimalPoint" && _isLoader)
			GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.IN_ANIMALSPCHS);
		else if (_name == "AnimalFarm" && _isLoader && (_loader.mLoadedObj == eLOADER.Cow || _loader.mLoadedObj == eLOADER.Hen))
			GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.IN_ANIMALPURCHSFIN);
		else if (_name == "WoodPoint" && _isLoader)
			GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.WOOD_LOADING);
		else if (_name == "SellingPoint" && _isLoader && _loader.mLoadedObj == eLOADER.Wood)
			GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.SELLING_WOOD);
	}

	#region TOOLS
	void OnJointTrigger(Collider _col)
	{
		ToolsHandler _tool = _col.transform.parent.GetComponent<ToolsHandler>();
		if (mb_IsToolAttached || _tool.mAttachableVehicle != mVehicleTypeLocal)
			return;

		// The tool is towed: it hangs on a joint and follows the vehicle.
		gameObject.AddComponent<HingeJoint>().connectedBody = _tool.GetComponent<Rigidbody>();
		_tool.transform.parent = transform;
		mg_AttachedTool = _tool.gameObject;
		ms_ToolsHandler = _tool;
		mb_IsToolAttached = true;
		mb_IsToolStartActivityVisible = true;
		mb_IsToolStartActivityFarming = false;
		GlobalVariables.mToolType = _tool.mToolTypeLocal;
		_col.enabled = false;
		if (_tool.mToolTypeLocal == eTOOLTYPE.HARVESTER)
			GamePlayManager.Instance.isCorn = _tool.name == "CornHarvester";

		SoundsManager.Instance.OnJointSound();
		GamePlayManager.Instance.OnAttachingToolWithVehicle();
		GamePlayManager.Instance.SetBreakJointButtonVisibilityBasedOnVehicles();
		GamePlayManager.Instance.SetStartActivityButtonVisibilityBasedOnCollision();

		// A seeder asks which seed to sow.
		if (_tool.mToolTypeLocal == eTOOLTYPE.SEEDER)
			GamePlayManager.Instance.OnEnablePopUp(eGAME_STATE.IN_GIFTING);

		// Level 1's task is to attach the plower, the cultivator among them.
		if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.LEVELS && GlobalVariables.iCurrentLevel == 1 && (_tool.mToolTypeLocal == eTOOLTYPE.PLOWER || _tool.mToolTypeLocal == eTOOLTYPE.CULTIVATOR))
			GamePlayManager.Instance.OnLevelCompleted();
	}

	public void OnRemoveJoint()
	{
		Destroy(GetComponent<HingeJoint>());
		mg_AttachedTool.transform.parent = null;
		ms_ToolsHandler.b_IsToolRemoved = true;
		mg_AttachedTool = null;
		ms_ToolsHandler = null;
		mb_IsToolAttached = false;
		mb_IsToolStartActivityVisible = false;
		mb_IsToolStartActivityFarming = false;
		GlobalVariables.mToolType = eTOOLTYPE.NONE;

		GamePlayManager.Instance.OnRemovingToolFromVehicle();
		GamePlayManager.Instance.SetBreakJointButtonVisibilityBasedOnVehicles();
		GamePlayManager.Instance.SetStartActivityButtonVisibilityBasedOnCollision();
	}

	public void StartFarming()
	{
		mb_IsToolStartActivityFarming = !mb_IsToolStartActivityFarming;
	}
	#endregion

	#region COMBINER_UNLOADER
	public void OnUnoaderEnable()
	{
		g_UnloaderPipe.SetActive(true);
		g_TriggerForUnloading.SetActive(true);
	}

	/// <summary>
	/// A trailer stands under the pipe: the harvester's store moves into it one unit a step.
	/// </summary>
	public void UnloaderEntryAnimation()
	{
		CancelInvoke("UnloadOneUnit");
		InvokeRepeating("UnloadOneUnit", 0.1f, 0.1f);
	}

	void UnloadOneUnit()
	{
		if (ms_ToolsHandler == null || ms_ToolsHandler.mf_FilledStorageCapacity <= 0f)
		{
			CancelInvoke("UnloadOneUnit");
			return;
		}
		// A full trailer refuses the unit and stops the unloading, so the unit stays.
		GamePlayManager.Instance.IncreaseStorageForTrailor();
		if (IsInvoking("UnloadOneUnit"))
			ms_ToolsHandler.mf_FilledStorageCapacity -= 1f;
	}

	/// <summary>
	/// Stops unloading; true means the trailer is full, so the unloader closes as well.
	/// </summary>
	public void UnloaderDisableAnimation(bool isTrailorFull)
	{
		CancelInvoke("UnloadOneUnit");
		if (ms_ToolsHandler != null)
			ms_ToolsHandler.ResetStorageBool();
		if (isTrailorFull)
			OnUnloaderDisable();
	}

	public void OnUnloaderDisable()
	{
		g_UnloaderPipe.SetActive(false);
		g_TriggerForUnloading.SetActive(false);
	}
	#endregion

	#region ANIMALS_AND_WOOD
	public void OnBuyCow()
	{
		SetLoad(eLOADER.Cow, 2);
	}

	public void OnBuyHen()
	{
		SetLoad(eLOADER.Hen, 10);
	}

	public void OnSellCow()
	{
		SetLoad(eLOADER.None, 0);
	}

	public void OnSellHen()
	{
		SetLoad(eLOADER.None, 0);
	}

	public void OnLoadWood()
	{
		VehiclesAnimalLoader _loader = GetComponent<VehiclesAnimalLoader>();
		_loader.WoodBunchArray[_loader.mi_LoadedObjectCount].SetActive(true);
		SetLoad(eLOADER.Wood, _loader.mi_LoadedObjectCount + 1);
	}

	public void OnUnloadWood()
	{
		VehiclesAnimalLoader _loader = GetComponent<VehiclesAnimalLoader>();
		int _count = _loader.mi_LoadedObjectCount - 1;
		_loader.WoodBunchArray[_count].SetActive(false);
		SetLoad(_count > 0 ? eLOADER.Wood : eLOADER.None, _count);
	}

	public void SellWood()
	{
		VehiclesAnimalLoader _loader = GetComponent<VehiclesAnimalLoader>();
		foreach (GameObject _bunch in _loader.WoodBunchArray)
			_bunch.SetActive(false);
		SetLoad(eLOADER.None, 0);
		mi_FilledCapacityOfTruck = 0;
	}

	void SetLoad(eLOADER _load, int _count)
	{
		VehiclesAnimalLoader _loader = GetComponent<VehiclesAnimalLoader>();
		_loader.mLoadedObj = _load;
		_loader.mi_LoadedObjectCount = _count;
	}
	#endregion
}
