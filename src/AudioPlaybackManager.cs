/*
 * Drives two independent audio channels, background and voiceover, on the AudioSources held by
 * globalAudioSource, each tied to its own set of UI controls. A play method first calls a
 * conditions check that loads the clip of LocalGallery.currentImageBlueCat into the source. It
 * then starts playback and launches HandleTimelineSlider, which syncs the timeline slider and time
 * labels every frame until playback ends and then brings back the play button. Timeline and volume
 * callbacks push slider values into the sources, and the clear methods blank the image's file and
 * clip along with that channel's UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AudioPlaybackManager : MonoBehaviour
{
    /// <summary>
    /// Background channel controls; the timeline slider works in seconds once HandleTimelineSlider
    /// sets its maxValue to the clip length.
    /// </summary>
    public Button backgroundPlayButton;
    public Button backgroundStopButton;
    public Toggle backgroundLoopButton;
    public Image backgroundVolumeIcon;
    public Slider backgroundVolumeSlider;
    public Slider backgroundTimelineSlider;
    public TMP_InputField backgroundAudioInputField;
    public TextMeshProUGUI backgroundElapsedText;
    public TextMeshProUGUI backgroundTotalLengthText;
    public TextMeshProUGUI backgroundVolumePercentage;
    public TMP_Dropdown builtInSounds;

    /// <summary>
    /// Voiceover channel controls, matching the background set but without a built-in sounds
    /// dropdown.
    /// </summary>
    public Button voiceoverPlayButton;
    public Button voiceoverStopButton;
    public Toggle voiceoverLoopButton;
    public Image voiceoverVolumeIcon;
    public Slider voiceoverVolumeSlider;
    public Slider voiceoverTimelineSlider;
    public TMP_InputField voiceoverAudioInputField;
    public TextMeshProUGUI voiceoverElapsedText;
    public TextMeshProUGUI voiceoverTotalLengthText;
    public TextMeshProUGUI voiceoverVolumePercentage;


    /// <summary>
    /// Holds the backgroundAudio and voiceoverAudio sources that every method here reads or drives.
    /// </summary>
    public GlobalAudioSource globalAudioSource;

    public void BackgroundAudioStop()
    {
        // If the source is already silent, nothing changes, including the buttons.
        if (globalAudioSource.backgroundAudio.isPlaying)
            {
            globalAudioSource.backgroundAudio.Stop();
            backgroundPlayButton.gameObject.SetActive(true);
            backgroundStopButton.gameObject.SetActive(false);
            StopCoroutine(HandleTimelineSlider(globalAudioSource.backgroundAudio, backgroundPlayButton, backgroundStopButton, backgroundTimelineSlider, backgroundElapsedText, backgroundTotalLengthText));
        }
    }

    public void BackgroundAudioPlay()
    {
        // The conditions check also assigns the current image's clip to the source, so it has to
        // run before Play; when it fails, the source and buttons stay as they are.
        if (GlobalAudioConditionsBackground())
            if (!globalAudioSource.backgroundAudio.isPlaying)
            {
                globalAudioSource.backgroundAudio.Play();
                backgroundPlayButton.gameObject.SetActive(false);
                backgroundStopButton.gameObject.SetActive(true);
                // The isPlaying guard above keeps a second click during playback from starting
                // another timeline loop.
                StartCoroutine(HandleTimelineSlider(globalAudioSource.backgroundAudio, backgroundPlayButton, backgroundStopButton, backgroundTimelineSlider, backgroundElapsedText, backgroundTotalLengthText));
            }
    }

    public void VoiceoverAudioStop()
    {
        if (globalAudioSource.voiceoverAudio.isPlaying)
            {
            globalAudioSource.voiceoverAudio.Stop();
            voiceoverPlayButton.gameObject.SetActive(true);
            voiceoverStopButton.gameObject.SetActive(false);
            StopCoroutine(HandleTimelineSlider(globalAudioSource.voiceoverAudio, voiceoverPlayButton, voiceoverStopButton, voiceoverTimelineSlider, voiceoverElapsedText, voiceoverTotalLengthText));
        }
    }

    void Start()
    {
        // Pushes the sliders' starting values into both sources and percentage labels so they
        // agree before any user input.
        AdjustBackgroundVolume();
        AdjustVoiceoverVolume();
    }

    public string GetVolumePercentage(Slider slider)
    {
       // Scales the slider value by 100 and rounds, so a value of 0.42 shows as "42%".
       return Mathf.RoundToInt(slider.value * 100f).ToString() + "%";
    }

    public bool GlobalAudioConditionsVoiceover()
    {
        // Reads the static gallery selection; with no selected image or no voiceover clip, the
        // check fails.
        ImageBlueCat currentImage = LocalGallery.currentImageBlueCat;
        if (currentImage == null)
        {
            return false;
        }

        if (!currentImage || !currentImage.audioVoiceOverClip)
        {
            return false;
        }

        // Swaps in the selected image's clip when the source holds a different one, so after
        // changing the image, Play starts the new clip.
        if (globalAudioSource.voiceoverAudio.clip != currentImage.audioVoiceOverClip)
        {
            globalAudioSource.voiceoverAudio.clip = currentImage.audioVoiceOverClip;
        }


        // Check for any other required conditions
        if (!currentImage.audioVoiceOverClip)
        {
            return false;
        }
        return true;
    }
    public void ClearBackgroundAudio()
    {
        // Runs only when the stored file name is not empty; a null file name also passes this
        // test.
        if (LocalGallery.currentImageBlueCat.audioBackgroundFile != "")
        {
            // Resets the channel to empty: no clip on the image, cleared path, timeline at zero,
            // source stopped, both labels at 00:00 and the dropdown on its first entry.
            LocalGallery.currentImageBlueCat.audioBackgroundFile = "";
            LocalGallery.currentImageBlueCat.audioBackgroundClip = null;
            backgroundAudioInputField.text = "";
            backgroundTimelineSlider.value = 0;
            globalAudioSource.backgroundAudio.Stop();
            backgroundElapsedText.text = "00:00";
            backgroundTotalLengthText.text = "00:00";
            builtInSounds.value = 0;
        }
    }

    public void OnBackgroundTimelineSliderValueChanged()
    {
        // The slider value is in seconds, so it seeks directly; a value of 30 jumps to 0:30 in the
        // clip.
        float timeInSeconds = backgroundTimelineSlider.value;
        globalAudioSource.backgroundAudio.time = timeInSeconds;
    }

    public void VoiceoverAudioPlay()
    {
        if (GlobalAudioConditionsVoiceover())
            if (!globalAudioSource.voiceoverAudio.isPlaying)
            {
                // Same order as the background channel: the conditions check has already loaded
                // the clip.
                globalAudioSource.voiceoverAudio.Play();
                voiceoverPlayButton.gameObject.SetActive(false);
                voiceoverStopButton.gameObject.SetActive(true);
                StartCoroutine(HandleTimelineSlider(globalAudioSource.voiceoverAudio, voiceoverPlayButton, voiceoverStopButton, voiceoverTimelineSlider, voiceoverElapsedText, voiceoverTotalLengthText));
            }
    }

    public static string FormatTime(float timeInSeconds) // Example: 180f = 03:00
    {
        // For 75.9 seconds, minutes is floor(1.265) = 1 and seconds is floor(15.9) = 15, giving
        // "01:15"; past 99 minutes, the minutes field simply grows, as in "100:00".
        int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
        int seconds = Mathf.FloorToInt(timeInSeconds % 60f);
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void AdjustBackgroundVolume()
    {
        float volume = backgroundVolumeSlider.value;
        // The slider value goes straight into AudioSource.volume.
        globalAudioSource.backgroundAudio.volume = volume;
        backgroundVolumePercentage.text = GetVolumePercentage(backgroundVolumeSlider);
    }

    // Handles the timeline for the audio files
    public IEnumerator HandleTimelineSlider(AudioSource audioSource, Button playButton, Button stopButton, Slider timelineSlider, TextMeshProUGUI elapsedText, TextMeshProUGUI totalLengthText)
    {
        // Set the initial timeline length equal to the audioclip
        timelineSlider.maxValue = audioSource.clip.length;

        // While the audioSource is playing the timeline will continue
        while (audioSource.isPlaying)
        {
            // Moves the slider without raising its onValueChanged event, so the per-frame sync is
            // not handled like a user seek.
            timelineSlider.SetValueWithoutNotify(audioSource.time);
            UpdateTimelineDisplay(timelineSlider, timelineSlider.value, timelineSlider.maxValue, elapsedText, totalLengthText);
            // Resumes on the next frame; if the source loops, isPlaying stays true and the loop
            // keeps tracking as the time wraps.
            yield return null;
        }

        // Reached once the source stops, either because the clip finished or because a stop method
        // ran; it rewinds the display and shows the play button again even if the stop button was
        // never pressed.
        timelineSlider.value = 0;
        elapsedText.text = FormatTime(timelineSlider.minValue);
        totalLengthText.text = FormatTime(timelineSlider.maxValue);
        stopButton.gameObject.SetActive(false);
        playButton.gameObject.SetActive(true);
    }

    public void OnVoiceoverTimelineSliderValueChanged()
    {
        float timeInSeconds = voiceoverTimelineSlider.value;
        // Seeks the voiceover source to the slider's value in seconds.
        globalAudioSource.voiceoverAudio.time = timeInSeconds;
    }

    private void UpdateTimelineDisplay(Slider slider, float currentTime, float maxTime, TextMeshProUGUI elapsedText, TextMeshProUGUI totalLengthText)
    {
        // Per-frame display update; both labels are rebuilt as mm:ss, and the total is read from
        // the slider's maxValue.
        slider.value = currentTime;
        string elapsed = FormatTime(currentTime);
        string total = FormatTime(slider.maxValue);
        elapsedText.text = elapsed;
        totalLengthText.text = total;
    }

    public void AdjustVoiceoverVolume()
    {
        float volume = voiceoverVolumeSlider.value;
        // Applies the voiceover slider to the source volume and refreshes its percentage label.
        globalAudioSource.voiceoverAudio.volume = volume;
        voiceoverVolumePercentage.text = GetVolumePercentage(voiceoverVolumeSlider);
    }

    public bool GlobalAudioConditionsBackground()
    {
        // Same checks as GlobalAudioConditionsVoiceover, using the image's background clip.
        ImageBlueCat currentImage = LocalGallery.currentImageBlueCat;
        if (currentImage == null)
        {
            return false;
        }

        if (!currentImage || !currentImage.audioBackgroundClip)
        {
            return false;
        }

        if (globalAudioSource.backgroundAudio.clip != currentImage.audioBackgroundClip)
        {
            globalAudioSource.backgroundAudio.clip = currentImage.audioBackgroundClip;
        }


        // Check for any other required conditions
        if (!currentImage.audioBackgroundClip)
        {
            return false;
        }
        return true;
    }

    public void ClearVoiceoverdAudio()
    {
        // Same reset as ClearBackgroundAudio for the voiceover channel, but it does not touch the
        // built-in sounds dropdown.
        if (LocalGallery.currentImageBlueCat.audioVoiceOverFile != "")
        {
            LocalGallery.currentImageBlueCat.audioVoiceOverFile = "";
            LocalGallery.currentImageBlueCat.audioVoiceOverClip = null;
            voiceoverAudioInputField.text = "";
            voiceoverTimelineSlider.value = 0;
            globalAudioSource.voiceoverAudio.Stop();
            voiceoverElapsedText.text = "00:00";
            voiceoverTotalLengthText.text = "00:00";
        }
    }
}
