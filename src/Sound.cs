/*
 * Serializable pair of a name and an audio clip.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;
}
