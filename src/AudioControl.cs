using UnityEngine;

/// <summary>
/// Mutes its AudioSource whenever the voice setting changes.
/// </summary>
public class AudioControl : MonoBehaviour
{
    void Start()
    {
        SingleMono<GameManager>.Instance.saveData.VoiceSetChange += (state) =>
        {
            GetComponent<AudioSource>().mute = !state;
        };
    }
}
