using UnityEngine;
using UnityEngine.UI;

public class MusicSlider : MonoBehaviour
{
    Slider slider;
    // Use this for initialization
    public void Start()
    {
        slider = GetComponent<Slider>();
        float volume = 0;
        // The slider works in the mixer's own units, so it starts from the current exposed value,
        // less the -100 offset that OnValueChanged adds below -24.
        Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer.GetFloat("MusicVolume", out volume);
        slider.value = volume < -24 ? volume + 100 : volume;
    }
    public void OnValueChanged(float newVal)
    {
        float offset = 0;
        // Below -24 the value is pushed 100 lower so the low end of the slider is effectively
        // silent.
        if (slider.value < -24)
            offset = -100;
        Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer.SetFloat("MusicVolume", slider.value + offset);
    }
    void OnDestroy()
    {
        float v = 0;
        Singleton<GameLogic>.Instance.GlobalDescriptor.masterMixer.GetFloat("MusicVolume", out v);
        // Saves the mixer value, including any -100 offset, rather than the slider position.
        PlayerPrefs.SetFloat("MusicVolume", v);
    }

}
