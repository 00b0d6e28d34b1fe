using UnityEngine;

/// <summary>
/// The instruction panel that GamePlayManager opens with a text and closes on OK.
/// </summary>
public class InstructionHandler : MonoBehaviour
{
	public static InstructionHandler Instance;
	public GameObject g_InstructionPanel;
	public GUIText _InstructionText;

	void Awake()
	{
		Instance = this;
	}

	public void ShowInstruction(string text, int tag)
	{
		_InstructionText.text = text;
		g_InstructionPanel.SetActive(true);
	}

	public void CloseInstruction()
	{
		g_InstructionPanel.SetActive(false);
	}
}
