/*
 * Plays each clip one-shot on a single shared AudioSource.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
 
    public void playSoundEffect(AudioClip clip) {
        audioSource.PlayOneShot(clip);
    }
}
