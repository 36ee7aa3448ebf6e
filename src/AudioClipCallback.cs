/*
 * Callback given a sound once it is loaded, with the object it plays on (null for none).
 */
using UnityEngine;

public delegate void AudioClipCallback(AudioClip clip, GameObject parent);
