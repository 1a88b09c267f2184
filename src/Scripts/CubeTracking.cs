/*
 * Sets this transform's local y from the camera pitch that MouseLook publishes, and shifts its z
 * toward zPeakOffset as y nears the vertical limits.
 */
using UnityEngine;

public class CubeTracking : MonoBehaviour
{

    public float zPeak;
    public float zPickupOffset;
    public float zPeakOffset;
    public float Yboundry;
    public float Ypeak;

    MouseLook Ml;
    private void Start()
    {
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        Ml = cam.GetComponent<MouseLook>();
    }
    private void LateUpdate()
    {
        float zVal;


        // z eases from zPickupOffset to zPeakOffset as y moves from zPeak to Yboundry on its own
        // side, using last frame's y; e.g. zPeak 0.5, Yboundry 1 and y 0.75 give the midpoint.
        if (Mathf.Abs(transform.localPosition.y) > zPeak)
        {
            zVal = Mathf.Lerp(zPickupOffset, zPeakOffset, Mathf.InverseLerp(zPeak * Mathf.Sign(transform.localPosition.y), Yboundry * Mathf.Sign(transform.localPosition.y), transform.localPosition.y));
        }
        else
        {
            zVal = zPickupOffset;
        }

        // Pitch 90 maps to -Ypeak and pitch -90 to +Ypeak, then y is clamped to within Yboundry.
        transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Clamp(Mathf.Lerp(-Ypeak, Ypeak, Mathf.InverseLerp(90, -90, Ml.Pubrotate)), -Yboundry, Yboundry), zVal);
    }
}
