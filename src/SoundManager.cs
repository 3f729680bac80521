using UnityEngine;

/// <summary>
/// Plays the clips by name through one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip[] clips;

    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlaySound(string name)
    {
        PlaySound(name, 1f, 1f, false);
    }

    // randomPitch varies the pitch a little, so quickly repeated sounds such as block hits differ.
    public void PlaySound(string name, float volume, float pitch, bool randomPitch)
    {
        foreach (var clip in clips)
        {
            if (clip.name == name)
            {
                audioSource.pitch = randomPitch ? pitch * Random.Range(0.9f, 1.1f) : pitch;
                audioSource.PlayOneShot(clip, volume);
                return;
            }
        }

        Debug.LogWarning("[SoundManager] There is no sound named '" + name + "'.");
    }
}
