/*
 * Counts Windows waveform-output devices at startup and tells this GameObject's scripts whether
 * none exist.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
public class SoundCardTest : MonoBehaviour
{
    [DllImport("winmm.dll", EntryPoint = "waveOutGetNumDevs")]
    private static extern int waveOutGetNumDevs();

    public virtual void Start()
    {
        var deviceCount = waveOutGetNumDevs();
        // Passes true when the count is below one, to each NotCard method on this GameObject.
        SendMessage("NotCard", deviceCount < 1);
    }
}
