/*
 * Loads audio clips by URL for ImageBlueCat objects and caches them in a list keyed by the URL
 * string, so a URL whose entry is still loaded is not fetched again. The loadClip coroutine finds
 * or creates the entry through GetSoundData and waits if another coroutine is already loading it.
 * It then loads the clip from Resources or through UnityWebRequest and hands it to
 * SetClipInImageList, which puts it in the background or voice-over slot. clearLoadedSounds
 * destroys the cached clips and empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;                // For UnityWebRequest

public class SoundLoader: MonoBehaviour {


	public enum LoadState {
		notLoading = 0,
		loading,
		loaded,
		error
	}

	public class SoundData {
		public string Url;
		public AudioClip AudioClip;
		public LoadState State;
	}


	/// <summary>
	/// Searched linearly by Url; entries are added on first request and removed only by
	/// clearLoadedSounds.
	/// </summary>
	private List <SoundData> soundDataList = new List <SoundData> ();




	private void PrintSoundDataList () {

		for (int i = 0; i < soundDataList.Count; i++) {
			if ( soundDataList [i].AudioClip ) {
				Debug.Log ("soundDataList["+i+"].url: " + soundDataList[i].Url + " audioClip ID: " + soundDataList[i].AudioClip.GetInstanceID() + " soundStatus: " + soundDataList [i].State);
			} else {
				Debug.Log ("soundDataList["+i+"].url: " + soundDataList[i].Url + " audioClip ID: null. soundStatus: " + soundDataList [i].State);
			}
		}
	}




	/// <summary>
	/// Returns early when either argument is null; backgroundAudio selects audioBackgroundClip,
	/// otherwise audioVoiceOverClip is set.
	/// </summary>
	private void SetClipInImageList (AudioClip clip, ImageBlueCat imageBlueCat, bool backgroundAudio) {

		if ( !clip ) {
			Debug.Log ("setClipInImageList. clip is null");
			return;
		}

		if ( !imageBlueCat ) {
			Debug.Log("setClipInImageList. imageBlueCat is null");
			return;
		}

		if (backgroundAudio) {
			if (imageBlueCat.audioBackgroundClip != clip) {

				imageBlueCat.audioBackgroundClip = clip;
			}
		} else {
			if (imageBlueCat.audioVoiceOverClip != clip) {

				imageBlueCat.audioVoiceOverClip = clip;
			}
		}

	}




	/// <summary>
	/// Returns the entry whose Url equals key by exact, case-sensitive comparison, or appends and
	/// returns a new notLoading entry, so it never returns null.
	/// </summary>
	private SoundData GetSoundData (string key) {

		for (int i = 0; i < soundDataList.Count; i++) {

			if (soundDataList[i].Url.Equals(key)) {
				return soundDataList [i];
			}
		}

		SoundData newSoundData = new SoundData () {
			Url = key,
			AudioClip = null,
			State = LoadState.notLoading
		};

		soundDataList.Add (newSoundData);
		return newSoundData;
	}




	public IEnumerator loadClip ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) {

		SoundData soundData = GetSoundData (url);


		// load faster from list
		if (soundData.State == LoadState.loaded ) {
			SetClipInImageList (soundData.AudioClip, imageBlueCat, backgroundAudio);
			yield break;
		}



		int loopCount = 0;
		// Waits one frame per pass while another coroutine loads the same entry; after 5000 frames
		// it gives up without assigning a clip and leaves the state as loading.
		while (soundData.State == LoadState.loading) {

			loopCount++;
			if (loopCount > 5000) {
				Debug.Log ("loadClip: looped too long for: " + url);
				yield break;
			}

			yield return null;
		}


		// load faster from list
		if (soundData.State == LoadState.loaded ) {
			SetClipInImageList (soundData.AudioClip, imageBlueCat, backgroundAudio);
			yield break;
		}



		soundData.State = LoadState.loading;


		AudioType audioType = AudioType.UNKNOWN;

		// Extensions are matched anywhere in the url in the order wav, ogg, mp3, so "a.wav.ogg"
		// gets WAV; with no match the type stays UNKNOWN and the load still proceeds.
		if (url.Contains (".wav", System.StringComparison.OrdinalIgnoreCase)) {
			audioType = AudioType.WAV;
		} else if (url.Contains (".ogg", System.StringComparison.OrdinalIgnoreCase)) {
			audioType = AudioType.OGGVORBIS;
		} else if (url.Contains (".mp3", System.StringComparison.OrdinalIgnoreCase)) {
			audioType = AudioType.MPEG;
		} else {
			Debug.Log ("loadClip. audioType is unknown for " + url);
		}




		// LOAD FROM RESOURCE
		if (FileHelper.isResourceFile (url)) {
			// The cache entry stays keyed by the url passed in; only the path given to
			// Resources.Load and the clip name use the rewritten string.
			url = FileHelper.modifyStringForResourceLoading (url);

			soundData.AudioClip = Resources.Load<AudioClip> (url);


			if (soundData.AudioClip) {

				soundData.AudioClip.name = url;
				soundData.State = LoadState.loaded;

				Debug.Log ("loadClip. Resource loading " + url + " WORKED. audioType: " + audioType.ToString () + " url: " + url);

				SetClipInImageList (soundData.AudioClip, imageBlueCat, backgroundAudio);
				yield break;

			} else {

				soundData.State = LoadState.error;

				Debug.Log ("loadClip. Resource loading " + url + " FAILED. audioType: " + audioType.ToString () + " url: " + url);
			}

			yield break;
		}





		//LOAD with UnityWebRequest
		if (!FileHelper.isFileStream (url)) {
			Debug.Log ("loadClip. Adding file:// to url: " + url);
			url = "file://" + url;
		}


		using (
			UnityWebRequest www_audio = UnityWebRequestMultimedia.GetAudioClip (url, audioType)
		) {

			((DownloadHandlerAudioClip)www_audio.downloadHandler).streamAudio = true;
			www_audio.SendWebRequest ();


			// Wait for download to complete
			while (!www_audio.isNetworkError && !www_audio.isDone && www_audio.downloadedBytes < 1024) {
				yield return null;
			}


			// On a network or HTTP error the entry is marked as error, so later calls for this url
			// load it again.
			if (www_audio.isNetworkError || www_audio.isHttpError) {
				Debug.LogError ("loadClip www_audio.error: " + www_audio.error + " for url: " + url);
				soundData.State = LoadState.error;
				yield break;
			}

			// Success! Store the clip
			soundData.AudioClip = ((DownloadHandlerAudioClip)www_audio.downloadHandler).audioClip;
			if (!soundData.AudioClip) {
				Debug.LogError ("loadClip no clip for url: " + url + " " + www_audio.error);
				soundData.State = LoadState.error;
				yield break;
			}
			soundData.AudioClip.name = url;
			soundData.State = LoadState.loaded;


			// Set the clip on the image settings
			SetClipInImageList (soundData.AudioClip, imageBlueCat, backgroundAudio);

			// Keep the request alive while the streamed clip finishes downloading
			while (!www_audio.isDone) {
				yield return null;
			}

			yield break;

		}

	}




	// Only scrambled copies in ProjectManager call these; they are loadClip.
	public IEnumerator CreateAudioLoader ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) { return loadClip(url, imageBlueCat, backgroundAudio); }
	public IEnumerator CreateClipLoader ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) { return loadClip(url, imageBlueCat, backgroundAudio); }
	public IEnumerator CreateFileClipLoader ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) { return loadClip(url, imageBlueCat, backgroundAudio); }
	public IEnumerator CreateDeferredStreamLoader ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) { return loadClip(url, imageBlueCat, backgroundAudio); }
	public IEnumerator CreateMediaLoader ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) { return loadClip(url, imageBlueCat, backgroundAudio); }
	public IEnumerator CreateDeferredFileLoader ( string url, ImageBlueCat imageBlueCat, bool backgroundAudio) { return loadClip(url, imageBlueCat, backgroundAudio); }

	/// <summary>
	/// Entries are removed as well, so the next loadClip for any url starts from a new notLoading
	/// entry.
	/// </summary>
	public void clearLoadedSounds () {
		// Destroy all downloaded unity audioclips to free memory
		for (int i = 0; i < soundDataList.Count; i++) {
			if (soundDataList [i].AudioClip) {
				UnityEngine.Object.Destroy ( soundDataList [i].AudioClip );
			}
		}
		soundDataList.Clear ();
	}

}
