/*
 * Pinch-zooms a scrollable map. With exactly two touches, the change in finger distance becomes a
 * scale change on map. The map is then moved to cancel the shift this causes at centerObject, and
 * its scale is clamped to 0.2 to 0.5. Scrolling on the ScrollRect is turned off during a pinch and
 * back on once no finger is down.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchZoom : MonoBehaviour
{
    public Transform map;
    public Transform centerObject;

    public ScrollRect scrollRect;
    private Vector3 scale;

    private float zoomSpeed = 0.075f;  
    private float touchDuration;
    private Touch touch;
    private Touch touchZero;
    private Touch touchOne;
    private Vector2 touchZeroPrevPos;

    // Use this for initialization
    void Start()
    {
        // Replaces any ScrollRect set in the inspector with the one on the map's parent.
        scrollRect = map.parent.GetComponent<ScrollRect>();
        centerObject.position = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // A single touch changes nothing here, so scrolling stays as the previous frame left it.
        if (Input.touchCount > 0)
        {
            if (Input.touchCount == 2)
            {
                // Store both touches.
                Touch firstTouch = Input.GetTouch(0);
                Touch secondTouch = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector2 firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
                Vector2 secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (firstTouchPrevPos - secondTouchPrevPos).magnitude;
                float touchDeltaMag = (firstTouch.position - secondTouch.position).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                // Positive when the fingers move together, which shrinks the map. Fingers 200 px
                // closer give 2, and with zoomSpeed 0.075 the scale drops by 0.15.
                deltaMagnitudeDiff = deltaMagnitudeDiff / 100.0f;

                if (map != null)
                {
                    // disable autoscrolling
                    scrollRect.horizontal = false;
                    scrollRect.vertical = false;

                    //zoom whole map
                    Vector3 centerObjPosBeforeTouch = centerObject.position;

                    scale = new Vector3(map.localScale.x - deltaMagnitudeDiff * zoomSpeed, map.localScale.y - deltaMagnitudeDiff * zoomSpeed, 1);

                    map.localScale = scale;

                    Vector3 centerObjPosAfterTouch = centerObject.position;

                    // The world-space move of centerObject caused by rescaling is subtracted from
                    // map.position. centerObject is then put back at the origin for the next
                    // frame's measurement.
                    Vector3 distBetween = centerObjPosAfterTouch - centerObjPosBeforeTouch;

                    map.position = map.position - distBetween;
                    centerObject.position = Vector3.zero;

                    // Only the x scale is tested, and both axes are set together, so the map stays
                    // uniformly scaled.
                    if (map.localScale.x < 0.2)
                    {
                        map.localScale = new Vector3(0.2f, 0.2f, 1);
                    }
                    else if (map.localScale.x > 0.5)
                    {
                        map.localScale = new Vector3(0.5f, 0.5f, 1);
                    }



                }
            }
        }
        else
        {
            //enable autoscrolling
            scrollRect.horizontal = true;
            scrollRect.vertical = true;
        }
    }
}
