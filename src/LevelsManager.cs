using UnityEngine;

/// <summary>
/// Adds up what the current level earns, sells and brings, and completes the level when its task
/// target is met.
/// </summary>
public class LevelsManager : MonoBehaviour
{
	public static LevelsManager Instance;
	private int mi_Coins;
	private int mi_Wood;
	private int mi_Hen;
	private int mi_Cow;

	void Awake()
	{
		Instance = this;
	}

	public void UpdateCoin(int value)
	{
		mi_Coins += value;
		CheckForLevelComplete();
	}

	public void UpdateWood(int value)
	{
		mi_Wood += value;
		CheckForLevelComplete();
	}

	public void UpdateHen(int value)
	{
		mi_Hen += value;
		CheckForLevelComplete();
	}

	public void UpdateCow(int value)
	{
		mi_Cow += value;
		CheckForLevelComplete();
	}

	void CheckForLevelComplete()
	{
		if (GlobalVariables.mGameState != eGAME_STATE.GAMEPLAY)
			return;

		bool _done = false;
		switch (GlobalVariables.iCurrentLevel)
		{
		case 4:
			_done = mi_Wood >= 10;
			break;
		case 5:
			_done = mi_Hen >= 10;
			break;
		case 7:
			_done = mi_Coins >= 1000;
			break;
		case 8:
			_done = mi_Wood >= 50 && mi_Hen >= 50;
			break;
		case 9:
			_done = mi_Coins >= 1500;
			break;
		case 10:
			_done = mi_Coins >= 3000;
			break;
		}
		if (_done)
			GamePlayManager.Instance.OnLevelCompleted();
	}
}
