/*
 * Ferries a vehicle on an animated boat: an entering vehicle loses control and engine sound, is
 * parented to the boat and slid into place, and gets both back five and a half seconds later.
 */
using UnityEngine;
using System.Collections;

public class BoatScript : MonoBehaviour 
{
    [Header("Animator")]
    public Animator boat;
    public Vector3 localPos;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle"))
        {
            other.gameObject.GetComponent<Player>().DisableControls();
            other.gameObject.GetComponent<Player>().EnableEngineSound(false);
            // Keeping the world position avoids a jump; while parented, the vehicle rides the
            // boat's animation.
            other.gameObject.transform.SetParent(this.gameObject.transform, true);
            other.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);

            StartCoroutine(SmoothPosition(other.gameObject));
            StartCoroutine(FinishAnimation(other.gameObject));
        }
    }

    IEnumerator SmoothPosition(GameObject player)
    {
        // Slides 0.2 local units per frame until reaching localPos.x, pinning y and z; from x 0.5
        // with localPos.x 2 this takes 8 frames and stops near 2.1.
        while (player.transform.localPosition.x < localPos.x)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x + 0.2f, localPos.y, localPos.z);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FinishAnimation(GameObject other)
    {
        yield return new WaitForSeconds(0.5f);
        boat.SetBool("isReady", true);
        SoundManager.instance.PlaySound(SoundManager.instance.BoatSound);

        yield return new WaitForSeconds(5f);
        other.gameObject.transform.SetParent(null);
        other.gameObject.GetComponent<Player>().EnableControls();
        other.gameObject.GetComponent<Player>().EnableEngineSound(true);
    }
}
