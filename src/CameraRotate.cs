/*
 * Orbits RotateObj around AroundObj from drag deltas: horizontal drag spins it about AroundObj's
 * up axis, and vertical drag tilts it about its own negated right axis, with the total tilt
 * clamped. Speed uses unscaled delta time, so rotation still works while the time scale is zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotate : MonoBehaviour
{
    public float RotateSpeed = 30f;

    public GameObject RotateObj;
    public GameObject AroundObj;

    private float xRotateAngel;
    private bool canRotate = true;
    /// <summary>
    /// x is the upper tilt limit and y the lower one, in degrees.
    /// </summary>
    private Vector2 xRotateRange = new Vector2(20,-90);

    public void SetCanRotate(bool _can)
    {
        canRotate = _can;
    }

    private void OnDrag(Vector2 delta)
    {
        if (!canRotate || RotateObj.activeSelf == false)
            return;

        if (delta.x != 0)
        {
            RotateObj.transform.RotateAround(AroundObj.transform.position, AroundObj.transform.up, 
                delta.x * Time.unscaledDeltaTime * RotateSpeed);
        }
        if (delta.y != 0)
        {
            float deltaValue = delta.y * Time.unscaledDeltaTime * RotateSpeed;
            xRotateRangeJudge(ref deltaValue);
            RotateObj.transform.RotateAround(AroundObj.transform.position, RotateObj.transform.right*-1, deltaValue);
        }
    }

    /// <summary>
    /// Clamps the step so the tracked tilt stays in range; e.g. tilt 15 plus step 10 gives 25 &gt;
    /// 20, so the step shrinks to 5 and the tilt becomes 20.
    /// </summary>
    private void xRotateRangeJudge(ref float delta_x)
    {
        float currentAngle = xRotateAngel;
        currentAngle += delta_x;

        if(currentAngle > xRotateRange.x)
        {
            delta_x = xRotateRange.x - xRotateAngel;
            xRotateAngel = xRotateRange.x;
        }
        else if(currentAngle < xRotateRange.y)
        {
            delta_x = xRotateRange.y - xRotateAngel;
            xRotateAngel = xRotateRange.y;
        }
        else             
            xRotateAngel = currentAngle;
    }
}
