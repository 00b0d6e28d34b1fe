/*
 * Runs the shop panel, keeping three pack counters and a free-cash cooldown in PlayerPrefs and
 * adding coins to the shared balance when a reward is claimed. Enabling the panel hides the menu
 * and vehicle-selection sets and starts a once-a-second countdown; closing brings them back, stops
 * it and refreshes the coin count. A pack's claim button appears when its counter reads 0 after
 * the app regains focus, and claiming resets that counter. Free cash can be claimed at first, then
 * again an hour after the time TimeCal stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHandler : MonoBehaviour
{
	public Text Pack1Txt;

	public Text Pack2Txt;

	public Text Pack3Txt;

	public static int PackCount;

	public static ShopHandler instance;

	public GameObject Pack1ClaimButton;

	public GameObject Pack2ClaimButton;

	public GameObject Pack3ClaimButton;

	public GameObject FreeCashButton;

	public Text MinTimer;

	public Text SecTimer;

	private double MinElapsed;

	private double SecElapsed;

	private double MinLeft;

	private double SecLeft;

	public GameObject MenuSet;

	public GameObject VehicleSelectionSet;

	/// <summary>
	/// Seeds each pack counter only when its key is absent, so saved progress survives restarts.
	/// </summary>
	private void Awake()
	{
		if (!PlayerPrefs.HasKey("Pack1"))
		{
			PlayerPrefs.SetInt("Pack1", 2);
		}
		if (!PlayerPrefs.HasKey("Pack2"))
		{
			PlayerPrefs.SetInt("Pack2", 6);
		}
		if (!PlayerPrefs.HasKey("Pack3"))
		{
			PlayerPrefs.SetInt("Pack3", 10);
		}
	}

	private void OnEnable()
	{
		if (MenuSet)
		{
			MenuSet.SetActive(false);
		}
		if (VehicleSelectionSet)
		{
			VehicleSelectionSet.SetActive(false);
		}
		MinElapsed = TimeCal.GetMin();
		SecElapsed = TimeCal.GetSec();
		// Shows 60 minus the elapsed time within the current minute or hour: 125 s and 2.08 min
		// elapsed display 55 and 57.
		SecLeft = 60.0 - SecElapsed % 60.0;
		MinLeft = 60.0 - MinElapsed % 60.0;
		MinTimer.text = ((int)MinLeft).ToString();
		SecTimer.text = ((int)SecLeft).ToString();
		InvokeRepeating("TimeCalInvoke", 1f, 1f);
		// OnlyOnce stays 0 until the first free claim, so the button starts usable with a zero
		// countdown.
		if (PlayerPrefs.GetInt("OnlyOnce") == 0)
		{
			FreeCashButton.GetComponent<Button>().interactable = true;
			MinTimer.text = 0.ToString();
			SecTimer.text = 0.ToString();
		}
		PacksTextUpdate();
	}

	private void Start()
	{
		// Assigned in Start, so instance is still null during the first OnEnable.
		instance = this;
	}

	public void PacksTextUpdate()
	{
		Pack1Txt.text = PlayerPrefs.GetInt("Pack1").ToString();
		Pack2Txt.text = PlayerPrefs.GetInt("Pack2").ToString();
		Pack3Txt.text = PlayerPrefs.GetInt("Pack3").ToString();
	}

	public void OnCloseClick()
	{
		if (MenuSet)
		{
			MenuSet.SetActive(true);
		}
		if (VehicleSelectionSet)
		{
			VehicleSelectionSet.SetActive(true);
		}
		if (VehicleSelectionManager.Instance != null)
		{
			VehicleSelectionManager.Instance.UpdateCoinCount();
		}
		// Stops the per-second tick started in OnEnable, so reopening the panel does not run a
		// second one alongside it.
		CancelInvoke("TimeCalInvoke");
		gameObject.SetActive(false);
	}

	public void Pack1ClaimCheck(bool Chk)
	{
		Pack1ClaimButton.SetActive(Chk);
	}

	public void Pack2ClaimCheck(bool Chk)
	{
		Pack2ClaimButton.SetActive(Chk);
	}

	public void Pack3ClaimCheck(bool Chk)
	{
		Pack3ClaimButton.SetActive(Chk);
	}

	public void Pack1ClaimClick()
	{
		PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable) + 1000);
		AdsManager.Instance.ShowToast("1000 Cash Added Successfully");
		// A nonzero counter keeps ChkVideoPack from showing this button again until the counter
		// returns to 0.
		PlayerPrefs.SetInt("Pack1", 2);
		PacksTextUpdate();
		Pack1ClaimCheck(false);
	}

	public void Pack2ClaimClick()
	{
		PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable) + 4000);
		AdsManager.Instance.ShowToast("4000 Cash Added Successfully");
		// Resets to 4 here, while first-run seeding uses 6.
		PlayerPrefs.SetInt("Pack2", 4);
		PacksTextUpdate();
		Pack2ClaimCheck(false);
	}

	public void Pack3ClaimClick()
	{
		PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable) + 7500);
		AdsManager.Instance.ShowToast("7500 Cash Added Successfully");
		PlayerPrefs.SetInt("Pack3", 8);
		PacksTextUpdate();
		Pack3ClaimCheck(false);
	}

	private void OnApplicationFocus()
	{
		// Waits 0.6 s after a focus change before checking the pack counters.
		Invoke("ChkVideoPack", 0.6f);
	}

	public void ChkVideoPack()
	{
		if (PlayerPrefs.GetInt("Pack1") == 0)
		{
			Pack1ClaimCheck(true);
		}
		if (PlayerPrefs.GetInt("Pack2") == 0)
		{
			Pack2ClaimCheck(true);
		}
		if (PlayerPrefs.GetInt("Pack3") == 0)
		{
			Pack3ClaimCheck(true);
		}
	}

	public void OnFreeCashClick()
	{
		PlayerPrefs.SetInt(GlobalVariables.sCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sCoinsAvaliable) + 500);
		AdsManager.Instance.ShowToast("500 Coins Added Successfully");
		FreeCashButton.GetComponent<Button>().interactable = false;
		PlayerPrefs.SetInt("OnlyOnce", 1);
		// Records the claim moment that the one-hour check in TimeCalInvoke measures from.
		TimeCal.StartTimer();
	}

	public void MoreGames_Click()
	{
		AdsManager.Instance.ShowMoreGames();
	}

	public void TimeCalInvoke()
	{
		MinElapsed = TimeCal.GetMin();
		SecElapsed = TimeCal.GetSec();
		SecLeft = 60.0 - SecElapsed % 60.0;
		MinLeft = 60.0 - MinElapsed % 60.0;
		MinTimer.text = ((int)MinLeft).ToString();
		SecTimer.text = ((int)SecLeft).ToString();
		double timer = TimeCal.GetTimer();
		// Re-enables free cash once at least a full hour has passed since the last claim, or if it
		// was never claimed, and zeroes the countdown.
		if (timer >= 1.0 || PlayerPrefs.GetInt("OnlyOnce") == 0)
		{
			FreeCashButton.GetComponent<Button>().interactable = true;
			MinTimer.text = 0.ToString();
			SecTimer.text = 0.ToString();
		}
	}
}
