/*
 * Turns a touch drag on an on-screen wheel texture into a steering value. Update either follows
 * the captured finger, changing wheelAngle by how far the finger's angle around the wheel center
 * moved, or, with no finger held, waits for a touch inside the wheel and spins back toward zero.
 * OnGUI draws the texture rotated by wheelAngle, and the static fields let other code read the
 * result.
 */
using UnityEngine;

public class Steering : MonoBehaviour
{
    public Texture2D wheelTexture;
    public static float wheelAngle;
    bool wheelBeingHeld;
    Rect wheelPosition;
    Vector2 wheelCenter;
    float wheelTempAngle;
    Vector2 touchPosition;
    private float maximumAngle = 100f;
    public float wheelSize = 128f;
    public Vector2 deltaPivot = Vector2.zero;

    // Public Function variables
    public static float SteerAngle;

    // Private variables
    private float wheelFreeSpeed = 220f;
    private int touchId = -1;

    void Start()
    {
        wheelBeingHeld = false;
        wheelPosition = new Rect((Screen.width / 50), Screen.height / 1.65f, Screen.width / 4.5f, Screen.width / 4.5f);
        // GUI rects measure y from the top but touches measure it from the bottom, so the center
        // is flipped into touch coordinates: on a 1000x500 screen the rect sits at y≈303 with
        // height≈222, giving a center y of 500−303−111≈86.
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * .5f, Screen.height - wheelPosition.y - wheelPosition.height * .5f);
        wheelAngle = 0f;
    }

    public float GetAngle()
    {
        return Steering.wheelAngle;
    }

    void Update()
    {
        // Computed before this frame's update, so it holds the previous frame's wheelAngle, scaled
        // to −1..1 by the ±100 clamp.
        SteerAngle = wheelAngle / 100f;

        Input.multiTouchEnabled = true;
        if (wheelBeingHeld)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == touchId)
                {
                    touchPosition = t.position;

                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        wheelBeingHeld = false;
                    }
                };
            }
            // the angle from our wheel position to the current touch position
            float angle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);

            // Vector2.Angle is unsigned (0 to 180), so the side of the touch picks the sign, and
            // touches within 20 pixels of the center are ignored. Example: the angle was 30 last
            // frame and is 40 now, with the touch right of center, so wheelAngle drops by 10.
            if (Vector2.Distance(touchPosition, wheelCenter) > 20)
            {
                if (touchPosition.x > wheelCenter.x)
                {
                    wheelAngle -= (angle - wheelTempAngle);
                }
                else
                {
                    wheelAngle += (angle - wheelTempAngle);
                }
            }

            if (wheelAngle > maximumAngle)
            {
                wheelAngle = maximumAngle;
            }
            else if (wheelAngle < -maximumAngle)
            {
                wheelAngle = -maximumAngle;
            }

            // Stored even inside the dead zone, so the next frame measures change from here
            // instead of jumping.
            wheelTempAngle = angle;
        }
        else
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                {
                    // Touch y is flipped into GUI coordinates to test against the rect, and the
                    // finger id is kept so only that finger steers.
                    if (wheelPosition.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    {
                        wheelBeingHeld = true;
                        wheelTempAngle = Vector2.Angle(Vector2.up, t.position - wheelCenter);
                        touchId = t.fingerId;
                    }
                }
            }

            // spin back to zero
            if (!Mathf.Approximately(0f, wheelAngle))
            {
                // Spin wheel back to 0
                float deltaAngle = wheelFreeSpeed * Time.deltaTime;
                // At 220 degrees per second and 60 frames per second a step is about 3.7, so an
                // angle of 2 snaps to zero instead of overshooting past it.
                if (Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle))
                {
                    wheelAngle = 0;
                }
                else if (wheelAngle > 0)
                {
                    wheelAngle -= deltaAngle;
                }
                else
                {
                    wheelAngle += deltaAngle;
                }
            }
        }

    }

    void OnGUI()
    {
        Matrix4x4 guiMatrix = GUI.matrix;
        // The rotation goes into GUI.matrix, which is restored afterwards so GUI drawn later is
        // not rotated.
        GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
        GUI.DrawTexture(wheelPosition, wheelTexture);
        GUI.matrix = guiMatrix;
    }

}
