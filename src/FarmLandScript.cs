using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A land tile: ploughed once by a plower or cultivator, then seeded once by a seeder.
/// </summary>
public class FarmLandScript : MonoBehaviour
{
	private static List<FarmLandScript> mLandTiles = new List<FarmLandScript>();
	public bool b_IsPlowed;
	public bool b_IsSeeded;

	void Awake()
	{
		// Tiles of an earlier scene are destroyed and compare equal to null.
		mLandTiles.RemoveAll(_tile => _tile == null);
		mLandTiles.Add(this);
	}

	public void OnTriggerWithTools()
	{
		eTOOLTYPE _tool = GlobalVariables.mToolType;
		if (!b_IsPlowed && (_tool == eTOOLTYPE.PLOWER || _tool == eTOOLTYPE.CULTIVATOR))
		{
			b_IsPlowed = true;
			GamePlayManager.Instance.UpdatePercentage(GetPercentage(false).ToString());
		}
		else if (b_IsPlowed && !b_IsSeeded && _tool == eTOOLTYPE.SEEDER)
		{
			b_IsSeeded = true;
			int _percentage = GetPercentage(true);
			GamePlayManager.Instance.UpdatePercentage(_percentage.ToString());

			// Levels 2 and 6 are won once a fifth of the land is seeded; level 6 asks for corn.
			if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.LEVELS && (GlobalVariables.iCurrentLevel == 2 || (GlobalVariables.iCurrentLevel == 6 && GamePlayManager.Instance.mSelectedSeed == eCrop.CORN)) && _percentage >= 20)
			{
				GamePlayManager.Instance.OnLevelCompleted();
			}
		}
	}

	int GetPercentage(bool seeded)
	{
		mLandTiles.RemoveAll(_tile => _tile == null);
		int _done = mLandTiles.FindAll(_tile => seeded ? _tile.b_IsSeeded : _tile.b_IsPlowed).Count;
		return _done * 100 / mLandTiles.Count;
	}
}
