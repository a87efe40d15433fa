/*
 * Binds a UI slider to the master mixer's SFXVolume parameter. The slider is seeded from the
 * mixer, pushes each change back to it, and the final value is saved to PlayerPrefs on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SFXSlider : MonoBehaviour
{
    Slider slider;
    public void Start()
    {
        slider = gameObject.GetComponent<Slider>();
        float val = 0;
        Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer.GetFloat("SFXVolume", out val);
        // A value below -24 holds the -100 offset of OnValueChanged, which the slider leaves out.
        slider.value = val < -24 ? val + 100 : val;
    }
    public void OnValueChanged(float newVal)
    {
        float offset = 0;
        // Values below -24 are shifted down by 100. For example, a slider at -30 sets the mixer to
        // -130, while -20 passes through unchanged.
        if (slider.value < -24)
        {
            offset = -100;
        }
        Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer.SetFloat("SFXVolume", slider.value+ offset);
    }
    private void OnDestroy()
    {
        float vol = 0;
        Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer.GetFloat("SFXVolume", out vol);
        PlayerPrefs.SetFloat("SFXVolume", vol);
    }
}
