using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public AudioMixer audioMixer;
    //Se guarda el valor del volume

    public void SetVolume(float volume)
    {
        // The mixer needs an exposed parameter named "Volume".
        audioMixer.SetFloat("Volume", volume);
    }

}
