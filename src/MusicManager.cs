/*
 * Crossfades three music sources. Each Change method fades its chosen source up to maxVolumen and
 * the other two down to zero over speedFade seconds, so only one track stays audible after a
 * switch.
 */
using UnityEngine;
using DG.Tweening;

public class MusicManager : MonoBehaviour
{
    public AudioSource musicAnimal;
    public AudioSource musicHumam;
    public AudioSource musicParque;
    public float speedFade = 0.3f;
    public float maxVolumen = 0.5f;

    public void ChangeHuman()
    {
        musicHumam.DOFade(maxVolumen, speedFade);
        musicAnimal.DOFade(0,speedFade);
        musicParque.DOFade(0, speedFade);
    }

    public void ChangeAnimal()
    {
        musicAnimal.DOFade(maxVolumen, speedFade);
        musicHumam.DOFade(0, speedFade);
        musicParque.DOFade(0, speedFade);
    }

    public void ChangeParque()
    {
        musicParque.DOFade(maxVolumen, speedFade);
        musicHumam.DOFade(0, speedFade);
        musicAnimal.DOFade(0, speedFade);
    }
}
