/*
 * When a Player-tagged body leaves it, this piece is destroyed and its parent gets a Rigidbody2D,
 * which makes it fall.
 */
using UnityEngine;

public class DestroyingBridge : MonoBehaviour
{
    [Header("Bridge Element")]
    public GameObject parent;

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            parent.AddComponent<Rigidbody2D>();
            Destroy(this.gameObject);
        }
    }
}
