using UnityEngine;

public class Movement : MonoBehaviour
{
    public CharacterController controller;      //Set up unitys character controller
    public float speed = 12f;       //Controller's speed
    public float gravity = -9.1f;   //Controller's gravity force
    Vector3 fallVelocity;       //Empty vector

    public Transform groundcheck;
    public LayerMask collidable;

    float x; float z;       
    void Update()
    {
        x = Input.GetAxis("Horizontal");        
        z = Input.GetAxis("Vertical");        //Get player WSAD movement

    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed does not depend on frame
    /// rate.
    /// </summary>
    void FixedUpdate()
    {
        bool grounded = Physics.CheckSphere(groundcheck.position, 0.4f, collidable);        //Check if the player is grounded

        Vector3 move = transform.right * x + transform.forward * z;     //Set up movement vector from directions x (right) and z (forward)
        controller.Move(move * speed * Time.deltaTime);     //Move the controller using said controller's method of 'Move'

        // Fall speed builds only while airborne and resets on landing, so each fall starts from
        // rest.
        if (!grounded)      //If player is airborne
        {

            fallVelocity.y += gravity * Time.deltaTime;     //Increase fall velocity according to gravity
            controller.Move(fallVelocity * Time.deltaTime);     //Move the controller again, but by using a method called 'Move' that comes with the controller itself

        }
        else {      //If Grounded
            fallVelocity.y = 0;     //Set fall velocity to zero
        }

    }
}
