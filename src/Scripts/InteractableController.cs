/*
 * Holds a flag that MouseLook's raycast sets while aiming at this object; Update clears it once
 * the ray's collider is no longer Col.
 */
using UnityEngine;

public class InteractableController : MonoBehaviour
{
    public bool IsActivated = false;
    MouseLook ML;
    public Collider Col;
    private void Start()
    {
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        ML = cam.GetComponent<MouseLook>();
    }
    private void Update()
    {
        if (IsActivated)
        {
            if (ML.rayinfo.collider != Col)
            {
                IsActivated = false;
            }
        }
    }
}
