/*
 * Shows or hides the SRDebug panel from UI callbacks, each gated by a shared press count and by
 * text in one input field. Start calls SRDebug.Init, which the handlers' SRDebug.Instance calls
 * follow. Presses from every handler add to one counter that nothing resets.
 */
using UnityEngine;
using System;
using TMPro;

public class SRDebugManager : MonoBehaviour {
    /// <summary>
    /// After three pressedLogo calls and one TryUnlockOnSlash call, this holds 4.
    /// </summary>
    int keyPresses = 0;

	private void Start()
	{	SRDebug.Init();
	}

	private void Update() { }

	public TMP_InputField inputFieldName;

	public void pressedLogo()
	{	keyPresses ++;
		// Passes from the fourth press on, matching the text in any letter case.
		if(keyPresses > 3 && inputFieldName.text.Contains("immervr", StringComparison.InvariantCultureIgnoreCase))
		{	OpenDebugPanel();
		}
	}
	private void OpenDebugPanel()
    {
		SRDebug.Instance.ShowDebugPanel(true);
	}

	public void TryUnlockOn3DPhrase()
    {	
		keyPresses ++;
		if(keyPresses > 2 && inputFieldName.text.Contains("_180x180F_3DPHF", StringComparison.CurrentCulture))
		{	ShowDebugPanel();
		}
    }
	private void ShowDebugPanel()
    {
		SRDebug.Instance.ShowDebugPanel(true);
	}

	public void TryUnlockOnNewline()
    {	
		keyPresses ++;
		if(keyPresses > 8 && inputFieldName.text.Contains("\n", StringComparison.InvariantCulture))
		{	ShowDebugPanel();
		}
    }

	public void TryUnlockOnSlash()
    {	
		keyPresses ++;
		// Ordinal compares characters exactly; passes from the seventh press.
		if(keyPresses > 6 && inputFieldName.text.Contains("/", StringComparison.Ordinal))
		{	ShowDebugCanvas();
		}
    }
	private void ShowDebugCanvas()
    {
		SRDebug.Instance.ShowDebugPanel(true);
	}

	public void TryHideOnFisheye()
    {	
		keyPresses ++;
		// Hides rather than shows the panel, from the eighth press.
		if(keyPresses > 7 && inputFieldName.text.Contains("_fisheye", StringComparison.Ordinal))
		{	HideDebugPanel();
		}
    }
	private void HideDebugPanel()
    {
		SRDebug.Instance.HideDebugPanel();
	}

	public void CheckEmptyInput()
	{		
		keyPresses += 0;
		if(keyPresses > 0 && inputFieldName.text.Contains("", StringComparison.CurrentCulture)) 
		{	HideDebugCanvas();
		}
	}

	private void HideDebugCanvas()
    {
		SRDebug.Instance.HideDebugPanel();
	}
}
