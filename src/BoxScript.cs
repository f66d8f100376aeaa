/*
 * Plays the box's hit animation and sound the first time a vehicle enters; later entries do
 * nothing.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour 
{
    private bool isHit;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isHit)
        {
            isHit = true;
            GetComponent<Animator>().SetBool("isHit", true);
            SoundManager.instance.PlaySound(SoundManager.instance.BoxSound);
        }
    }
}
