/*
 * Scrolls a renderer's main texture sideways by adding startingSpeed per second to its x offset.
 * In Start it puts the renderer in the sorting layer named after the enum value, "Background" or
 * "MovingLayer".
 */
using UnityEngine;

public class ScrollingLayer : MonoBehaviour
{
    public Renderer mainRenderer;
    public int orderInLayer;
    public float startingSpeed;

    public SortLayer layer;

    public enum SortLayer
    {
        Background,
        MovingLayer
    }

    private Vector2 offset;
    private float width;
    private float height;

    void Start()
    {
        offset = mainRenderer.material.mainTextureOffset;
        mainRenderer.sortingOrder = orderInLayer;
        mainRenderer.sortingLayerName = layer.ToString();
    }

    void Update()
    {
        offset.x = offset.x + (startingSpeed * Time.deltaTime);
        // Keeps x from growing past 1 for positive speeds; with a repeating texture, 1.05 and 0.05
        // look the same.
        if (offset.x > 1)
        {
            offset.x--;
        }
        mainRenderer.material.SetTextureOffset("_MainTex", offset);
    }

    public void SetSpeed(float speed)
    {
        startingSpeed = speed;
    }
}
