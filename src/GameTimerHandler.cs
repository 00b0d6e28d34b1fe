using UnityEngine;

/// <summary>
/// Counts the level's time down in LEVELS mode. At zero the revive video is offered once, else the
/// level is failed.
/// </summary>
public class GameTimerHandler : MonoBehaviour
{
	public static GameTimerHandler Instance;
	public GUIText _TimerText;
	// Seconds for each level, level 1 first
	public float[] mf_LevelTimes;
	private float f_TimeLeft;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.LEVELS && GlobalVariables.iCurrentLevel > 0)
		{
			f_TimeLeft = mf_LevelTimes[GlobalVariables.iCurrentLevel - 1];
		}
		ShowTime();
	}

	void Update()
	{
		if (GlobalVariables.mGameMode != eGAMEPLAY_MODE.LEVELS || GlobalVariables.mGameState != eGAME_STATE.GAMEPLAY || f_TimeLeft <= 0)
			return;

		f_TimeLeft -= Time.deltaTime;
		if (f_TimeLeft <= 0)
		{
			f_TimeLeft = 0;
			OnTimeOver();
		}
		ShowTime();
	}

	void OnTimeOver()
	{
		GamePlayManager.Instance.OntimeZero();
		if (GamePlayManager.CanShowRevive)
		{
			GamePlayManager.CanShowRevive = false;
			GamePlayManager.Instance.VideoCanvas.SetActive(true);
		}
		else
		{
			GlobalVariables.mGameState = eGAME_STATE.IN_LEVELFAIL;
			GamePlayManager.Instance.OnLevelFailed();
		}
	}

	void ShowTime()
	{
		int _seconds = Mathf.RoundToInt(f_TimeLeft);
		_TimerText.text = (_seconds / 60) + ":" + (_seconds % 60).ToString("00");
	}

	public void Add15Sec()
	{
		f_TimeLeft += 15;
		ShowTime();
	}
}
