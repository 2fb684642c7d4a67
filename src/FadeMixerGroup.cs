/*
 * Coroutine that fades an exposed mixer parameter from its current dB value to a linear target
 * over duration seconds, converting with 10^(dB/20) and 20*log10.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public static class FadeMixerGroup
{
    public static IEnumerator StartFade(AudioMixer audioMixer, string exposedParam, float duration, float targetVolume)
    {
        float currentTime = 0;
        float currentVol;
        audioMixer.GetFloat(exposedParam, out currentVol);
        currentVol = Mathf.Pow(10, currentVol / 20);
        // The 0.0001 floor equals -80 dB and keeps Log10 finite. Lerp clamps t at 1, so the last
        // frame writes the target exactly.
        float targetValue = Mathf.Clamp(targetVolume, 0.0001f, 1);

        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            float newVol = Mathf.Lerp(currentVol, targetValue, currentTime / duration);
            audioMixer.SetFloat(exposedParam, Mathf.Log10(newVol) * 20);
            yield return null;
        }
        yield break;
    }
}
