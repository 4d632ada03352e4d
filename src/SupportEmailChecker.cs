/*
 * Shows a success notice for a set time after a support message is sent and locks the email button
 * meanwhile through a shared flag; the gallery variant also finds a GallerySubmitter at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SupportEmailChecker : MonoBehaviour
{
	public TMP_InputField inputFieldEmail;
	public TMP_InputField inputFieldName;
	public TMP_InputField inputFieldMessage;
	public TMP_Text successNotif;
	[HideInInspector]
	public GallerySubmitter gallerySubmitter;
	[SerializeField]
	public bool isGallerySubmitterEmailChecker;
	private bool opEmailSent;
	public Button emailButton;

	void Start()
	{
		if (isGallerySubmitterEmailChecker)
		{
			gallerySubmitter = Object.FindAnyObjectByType<GallerySubmitter>();
		}
	}

		private void disablebutton(bool interactable)
		{
			if (opEmailSent)
			{
				emailButton.interactable =  false;
			}
			else
			{
				emailButton.interactable = interactable;
			}
		}

	/// <summary>
	/// Run through StartCoroutine; with seconds = 3, the notice and the button lock both last three
	/// seconds.
	/// </summary>
	public  IEnumerator showMessageSentNotification(int seconds) {
		opEmailSent = true;
		disablebutton(false);
		successNotif.gameObject.SetActive(true);

		yield return new WaitForSeconds(seconds);

		// Cleared first, or disablebutton(true) would still force the button off.
		opEmailSent = false;
		disablebutton(true);
		successNotif.gameObject.SetActive(false);
	}

}
