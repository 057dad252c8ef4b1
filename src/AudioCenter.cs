/*
 * Maps each named clip from the inspector list into a dictionary at Start, then plays a requested
 * clip on the first pooled AudioSource that is idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioCenter : MonoBehaviour
{

    public bool isinit;
    public List<Audio> Audios;
    public Dictionary<string, AudioClip> AudioClips = new Dictionary<string, AudioClip>();
    public List<AudioSource> Audioplayer;

    public void Start()
    {
        Init();
    }

    public void Init()
    {
        foreach (var audio in Audios)
        {
            // A repeated name makes Dictionary.Add throw, which stops the loop before isinit is
            // set.
            AudioClips.Add(audio.name, audio.audio);
        }
        isinit = true;
    }
    public void PlaySound(string name)
    {
        foreach (var AudioSource in Audioplayer)
        {
            // If every source is busy the sound is dropped, and an unknown name throws
            // KeyNotFoundException.
            if (!AudioSource.isPlaying)
            {
                AudioSource.clip = AudioClips[name];
                AudioSource.Play();
                return;
            }
        }
    }




    [System.Serializable]
    public struct Audio
    {
        public string name;
        public AudioClip audio;
    }
}
