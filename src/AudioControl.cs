using UnityEngine;

/// <summary>
/// Mutes its AudioSource whenever the voice setting changes.
/// </summary>
public class AudioControl : MonoBehaviour
{
    void Start()
    {
        SingleMono<GameManager>.Instance.saveData.VoiceSetChange += OnVoiceSetChange;
    }

    void OnVoiceSetChange(bool state)
    {
        GetComponent<AudioSource>().mute = !state;
    }

    // The save data outlives this component, so its handler is taken off again.
    void OnDestroy()
    {
        SingleMono<GameManager>.Instance.saveData.VoiceSetChange -= OnVoiceSetChange;
    }
}
