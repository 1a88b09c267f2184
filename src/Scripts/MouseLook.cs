/*
 * Turns the player body by mouse X and pitches the camera by mouse Y within 90 degrees either way,
 * publishing the pitch as Pubrotate. It then casts a ray forward on the interactable layers and
 * flags any hit object's InteractableController as activated.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float MouseSensitivity = 100f;
    public Transform playerbody;
    public float Pubrotate;
    Camera PlayerCamera;

    float xrotation = 0f;
    public RaycastHit rayinfo;
    public float ReachDistance;
    public LayerMask interactable;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Update()
    {
        float MouseX = Input.GetAxis("Mouse X") * MouseSensitivity;     //Get Player's Mouse movement
        float MouseY = Input.GetAxis("Mouse Y") * MouseSensitivity * Time.deltaTime;        //Extra deltas for Y axis as we limit this
        playerbody.Rotate(Vector3.up * MouseX * Time.deltaTime);  


        xrotation -= MouseY;       //Essentially limit and record rotation in later functions
        // Clamping the stored angle, not the input, stops the camera turning past straight up or
        // straight down.
        xrotation = Mathf.Clamp(xrotation, -90f, 90f);
        transform.localRotation = Quaternion.Euler(xrotation, 0, 0);
        Pubrotate = xrotation;

        Debug.DrawRay(transform.position, transform.forward, Color.blue);

        // The hit is kept in rayinfo so InteractableController can compare it against its own
        // collider each frame.
        Physics.Raycast(transform.position, transform.forward, out rayinfo, ReachDistance, interactable);
        if(rayinfo.collider != null)
        {
            InteractableController RayItem = rayinfo.collider.gameObject.GetComponent<InteractableController>();
            RayItem.IsActivated = true;
        }
    }
}
