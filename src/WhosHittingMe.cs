/*
 * Counts a coin once when the Player-tagged object touches it: through GameManager in Classic mode
 * and through BonusGameManager in any other mode.
 */
using UnityEngine;

public class WhosHittingMe : MonoBehaviour
{
    private bool collected;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!collected)
            {
                collected = true;
                if (DataStorage.current.gameMode == "Classic")
                {
                    GameManager.instance.CollectCoin();
                }
                else
                {
                    BonusGameManager.instance.CollectCoin();
                }
            }
            // The pickup trigger fires on every Player entry, not only on the first one.
            GetComponent<Animator>().SetTrigger("isPickedUp");
        }
    }
}
