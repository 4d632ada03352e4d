/*
 * Fetches a web page at start, takes the version text between two fixed phrases, and compares it
 * part by part with the running app's version. If the remote version is higher, it shows a pop-up
 * naming both versions and the page address, then hides it after ten seconds. Otherwise it hides
 * the pop-up at once. In both cases the component then disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;
using TMPro;

public class VersionChecker : MonoBehaviour
{
    // Start is called before the first frame update
	public TextMeshProUGUI versionText;
	private string versionUrl = "https://updates.example/ixvatixGenerator.html";
    public GameObject newVersionPopUp;
    void Start()
    {
    	StartCoroutine(getVersionFromWebsite());
    
    }

    IEnumerator getVersionFromWebsite(){
    	
      UnityWebRequest request = UnityWebRequest.Get(versionUrl);
      // Yielding suspends the coroutine until the response arrives, so the result check below sees
      // a finished request.
      yield return request.SendWebRequest();

      if (request.result != UnityWebRequest.Result.Success)
      {
        Debug.Log(request.error);
      }
      else
      {
      
	      	string html = request.downloadHandler.text;
	      	string latestVersion = extractVersion(html);
	       
	 		checkVersion(latestVersion);
 		
      }
    }

    private string extractVersion(string html){
			string startMarker = "Download ixvatixGenerator ";
			string endMarker = " for Microsoft Windows";

			int startIndex = html.IndexOf(startMarker) + startMarker.Length;
			int endIndex = html.IndexOf(endMarker);

			// Trim removes spaces around the version, so "Download ixvatixGenerator 1.2 for" yields
			// "1.2".
			return html.Substring(startIndex, endIndex-startIndex).Trim();
    }

	private bool isNewerVersion(string remoteVersion, string localVersion)
    {
        string[] remoteParts = remoteVersion.Split('.');
        string[] localParts = localVersion.Split('.');
        
        // Missing parts count as zero, so "1.2" against "1.2.0" is not newer. Parts compare as
        // integers, so "1.10" beats "1.9". Equal versions fall through to false.
        int partCount = Math.Max(remoteParts.Length, localParts.Length);
        for (int i = 0; i < partCount; ++i)
        {
            int num1 = i < remoteParts.Length ? Convert.ToInt32(remoteParts[i]) : 0;
            int num2 = i < localParts.Length ? Convert.ToInt32(localParts[i]) : 0;
            
            if (num1 > num2)
                return true;
            if (num1 < num2)
                return false;
        }
        return false;
    }
	
	private void checkVersion(string latestVersion){
		if(isNewerVersion(latestVersion, Application.version)){
			newVersionPopUp.SetActive(true);
			versionText.text = "There is a new version " + latestVersion + " of ixvatixGenerator available. Your version is: "+Application.version + ". Download it at "+versionUrl;

			StartCoroutine(hideNotification());
		}else{
			newVersionPopUp.SetActive(false);
			this.enabled = false;
		}
	}

	IEnumerator hideNotification(){
		// The pop-up stays visible for ten seconds before it is hidden.
		yield return new WaitForSeconds(10);
		
		newVersionPopUp.SetActive(false);
		this.enabled = false;
	}
	
}
