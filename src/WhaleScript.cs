/*
 * When a "Vehicle" first enters the trigger, takes its controls and engine sound, parents it to
 * the whale with zero rotation and slides it toward localPos. The whale animation starts 0.1
 * seconds later and the sound 1.5 seconds after that. Three seconds later the vehicle gets control
 * and sound back and is unparented.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WhaleScript : MonoBehaviour
{
    [Header("Animation Elements")]
    public Animator whaleAnim;
    public Vector3 localPos;
    private bool isStarted;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!isStarted && other.gameObject.name.Contains("Vehicle"))
        {
            other.gameObject.GetComponent<Player>().DisableControls();
            other.gameObject.GetComponent<Player>().EnableEngineSound(false);
            other.transform.SetParent(this.gameObject.transform);
            other.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            StartCoroutine(SmoothPosition(other.gameObject));
            isStarted = true;
            StartCoroutine(EnableControls(other.gameObject));
        }
    }

    /// <summary>
    /// Moves 0.2 local units per frame until x reaches localPos.x, and sets y and z at once, the
    /// same slide TrainScript uses.
    /// </summary>
    IEnumerator SmoothPosition(GameObject player)
    {
        while (player.transform.localPosition.x < localPos.x)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x + 0.2f, localPos.y, localPos.z);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator EnableControls(GameObject player)
    {
        yield return new WaitForSeconds(0.1f);
        whaleAnim.SetBool("isStarted",true);
        yield return new WaitForSeconds(1.5f);
        SoundManager.instance.PlaySound(SoundManager.instance.WhaleSound);
        yield return new WaitForSeconds(3);
        player.GetComponent<Player>().EnableControls();
        player.GetComponent<Player>().EnableEngineSound(true);
        player.transform.SetParent(null);
    }
}
