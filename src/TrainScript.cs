/*
 * When a "Vehicle" first enters the trigger, takes away its controls and engine sound, parents it
 * to the train with zero rotation and slides it toward localPos. The train animation and sound
 * start half a second later. After 8 seconds the vehicle is unparented and gets its controls and
 * sound back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrainScript : MonoBehaviour
{
    [Header("Animator")]
    public Animator trainAnimator;
    public Vector3 localPos;

    private bool isStarted;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            other.GetComponent<Player>().DisableControls();
            other.gameObject.GetComponent<Player>().EnableEngineSound(false);
            other.transform.SetParent(this.gameObject.transform);
            other.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            StartCoroutine(SmoothPosition(other.gameObject));
            StartCoroutine(FinishAnimation(other.gameObject));
        }
    }

    /// <summary>
    /// Moves 0.2 local units per frame until x reaches localPos.x, and sets y and z to localPos at
    /// once. A vehicle already past localPos.x is not moved.
    /// </summary>
    IEnumerator SmoothPosition(GameObject player)
    {
        while (player.transform.localPosition.x < localPos.x)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x + 0.2f, localPos.y, localPos.z);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FinishAnimation(GameObject other)
    {
        yield return new WaitForSeconds(0.5f);
        trainAnimator.SetBool("isStarted", true);
        SoundManager.instance.PlaySound(SoundManager.instance.TrainSound);
        yield return new WaitForSeconds(8);
        other.gameObject.transform.SetParent(null);
        other.gameObject.GetComponent<Player>().EnableControls();
        other.gameObject.GetComponent<Player>().EnableEngineSound(true);
    }
}
