/*
 * Starts its clip on the attached AudioSource at Start, then each frame enables that source only
 * while sound is on and Time.timeScale is exactly 1.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class CustomSound : MonoBehaviour
{
    public static CustomSound instance;
    public AudioClip sound;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        GetComponent<AudioSource>().clip = sound;
        GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Any other time scale, such as a slowed or paused game, disables the source.
        if (DataStorage.current.isSoundOn == true && Time.timeScale == 1)
        {
            GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            GetComponent<AudioSource>().enabled = false;
        }
    }

    public void PlaySound()
    {
        GetComponent<AudioSource>().PlayOneShot(sound);
    }
}
