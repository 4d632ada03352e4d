using UnityEngine;

/// <summary>
/// 全局音频管理系统
/// </summary>
public class GlobalAudioSource : MonoBehaviour
{
    /// <summary>
    /// 背景音源
    /// </summary>
    public AudioSource backgroundAudio;

    /// <summary>
    /// 旁白音源
    /// </summary>
    public AudioSource voiceoverAudio;

    /// <summary>
    /// 音乐是否已经暂停
    /// </summary>
    public bool isPaused;

    // 所有的参数均为通道参数
    private static float masterVolume = 1.0f;
    /// <summary>
    /// Static, so all GlobalAudioSource instances share these levels, and they outlive scene loads;
    /// each starts at 1.0, meaning full volume.
    /// </summary>
    private static float musicChannelVolume = 1.0f;
    private static float voiceChannelVolume = 1.0f;
    private static float sfxChannelVolume = 1.0f;

    void Start()
    {
    }
}
