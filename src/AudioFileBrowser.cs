/*
 * Lets the user pick one audio file for the currently selected image, either as background audio
 * or as a voiceover. Each public open method subscribes its own completion handler to the shared
 * file browser singleton and opens an asynchronous single-file dialog. When the dialog completes,
 * the handler filters the path, stores it on the static current image object, starts the sound
 * loader coroutine and shows the path in the matching input field.
 */
using System;

using Crosstales.Common.Util;
using Crosstales.FB;
using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class AudioFileBrowser : MonoBehaviour
{
	public LocalGallery localGallery;
	public TMP_InputField backgroundAudioInputField;
	public SoundLoader soundLoader;
	public TMP_InputField voiceoverInputField;
	public GlobalAudioSource globalAudioSource;
	public AudioPlaybackManager audioPlaybackManager;
	/// <summary>
	/// Filters handed to the dialog; the first entry combines all three audio types, and the rest
	/// offer them one at a time.
	/// </summary>
	private ExtensionFilter[] imageAudioExtensions = new[]
		{
			 new ExtensionFilter("All audio (*.mp3, *.ogg, *.wav)", "mp3", "ogg", "wav"),
			 new ExtensionFilter("mp3 (*.mp3)", "mp3"),
			 new ExtensionFilter("ogg (*.ogg)", "ogg"),
			 new ExtensionFilter("wav (*.wav)", "wav")
		};

	private void OnEnable()
	{

	}

	private void OnDisable()
	{

	}

	// Use this for initialization
	void Start()
	{

	}

	private void OnOpenBackgroundAudioFilesComplete(bool selected, string path, string[] paths)
	{
		// Both handlers listen on the same browser event, so each one unsubscribes itself first,
		// whatever was picked. Otherwise a later pick would also run this handler.
		Singleton<FileBrowser>.Instance.OnOpenFilesComplete -= OnOpenBackgroundAudioFilesComplete;
		// Only the path decides what happens; the selected flag and the paths array are never
		// read. An empty or null path is ignored, and so is one ending in an image or video
		// extension in any case, such as clip.MP4.
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		else if (
			path.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".mp4", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".mkv", StringComparison.OrdinalIgnoreCase)
			)
		{ return; }
		// Audio is attached to the static current image object, so with none selected nothing is
		// stored or loaded.
		if (!LocalGallery.currentImageBlueCat)
		{
			Debug.Log("onOpenBackgroundFilesComplete. Background Audio cannot be loaded unless image selected");
			return;
		}
		LocalGallery.currentImageBlueCat.audioBackgroundFile = path;
		// The third argument is true here and false in the voiceover handler, and that is the only
		// difference between the two loads.
		StartCoroutine(soundLoader.loadClip(path, LocalGallery.currentImageBlueCat, true));
		Debug.Log("onOpenBackgroundFilesComplete. Background Audio selection is " + path);
		backgroundAudioInputField.text = path;
	}

	/// <summary>
	/// Works like the background handler, but writes the audioVoiceOverFile field and updates the
	/// voiceover field.
	/// </summary>
	private void OnOpenVoiceOverAudioFilesComplete(bool selected, string path, string[] paths)
	{
		Singleton<FileBrowser>.Instance.OnOpenFilesComplete -= OnOpenVoiceOverAudioFilesComplete;
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		else if (
			path.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".mp4", StringComparison.OrdinalIgnoreCase) ||
			path.EndsWith(".mkv", StringComparison.OrdinalIgnoreCase)
			)
		{ return; }
		if (!LocalGallery.currentImageBlueCat)
		{
			Debug.Log("onOpenVoiceOverFilesComplete. VoiceOver Audio cannot be loaded unless image selected");
			return;
		}
		LocalGallery.currentImageBlueCat.audioVoiceOverFile = path;
		StartCoroutine(soundLoader.loadClip(path, LocalGallery.currentImageBlueCat, false));
		Debug.Log("onOpenVoiceOverFilesComplete. VoiceOver Audio selection is " + path);
		voiceoverInputField.text = path;
	}

	public void OpenVoiceOverAudioFile()
	{
		// The handler is added before the asynchronous dialog opens, so it is already listening
		// when the completion event fires.
		Singleton<FileBrowser>.Instance.OnOpenFilesComplete += OnOpenVoiceOverAudioFilesComplete;
		Singleton<FileBrowser>.Instance.OpenSingleFileAsync(
			"Open file",
			"",
			"",
			imageAudioExtensions);
	}

	public void OpenBackgroundAudioFile()
	{
		Singleton<FileBrowser>.Instance.OnOpenFilesComplete += OnOpenBackgroundAudioFilesComplete;
		Singleton<FileBrowser>.Instance.OpenSingleFileAsync(
			"Open file",
			"",
			"",
			imageAudioExtensions);
	}
}
