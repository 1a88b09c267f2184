/*
 * Records the cube's pose in a dictionary keyed by the player's x position rounded to tenths,
 * using that x as a time axis. Start seeds every key in the range with the starting pose. While
 * the cube is held, FixedUpdate writes the pose and player position at each tenth the player
 * crosses. After a drop, the cube falls only as the player moves past the last recorded key; at or
 * behind that key, the cube and the fakeplayer object are placed from stored nodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cube : MonoBehaviour
{
    public Color baseColor;
    public Color activatedColor;
    private InteractableController IC;
    public Material cubeMaterial;
    private int lastState;

    private FixedJoint fixedJoint;
    private bool IsCubeHeld = false;
    GameObject cam;
    public float PickupOffset;
    public GameObject player;
    UnityEngine.Animations.ParentConstraint PickupConstraint;

    private Rigidbody RB;

    public float MaxHeight;
    public float MinHeight;
    private MouseLook ML;

    public int trackingSpeed;
    public Transform CubeTracker; 
    public float MaxHeightTrue;
    public float MinHeightTrue;
    public float PeakRealignmentPoint;
    public float PeakOffset;

    void Start()
    {
        IC = gameObject.GetComponent<InteractableController>();
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        PickupConstraint = GetComponent<UnityEngine.Animations.ParentConstraint>();
        RB = GetComponent<Rigidbody>();
        ML = cam.GetComponent<MouseLook>();

        // Walks keys from rangeMIN in steps of GameManager.distance, adding a node for each and
        // stopping after the first key at or past rangeMAX; e.g. 0 to 1 by 0.5 adds 0, 0.5 and 1.
        float time = rangeMIN;
        bool done = false;
        memory = new Dictionary<float, MemNode>();
        while (!done)
        {
            memory.Add(time, new MemNode(transform.position, transform.rotation, false));
            if (time >= rangeMAX)
            {
                done = true;
            }
            time += GameManager.distance;
            // Rounding each key to tenths keeps it equal to the rounded player positions used as
            // lookups later.
            time = Mathf.Round(time * 10) / 10;
        }
    }

    public float rangeMAX;
    public float rangeMIN;
    public Uniformscaler GameManager;


    Vector3 nullposition = new Vector3(0, 690, 0);
    private float Lastroundedpos;
    Dictionary<float, MemNode> memory;
    /// <summary>
    /// Highest time recorded since the last drop; the free cube's physics only advances beyond it.
    /// </summary>
    private float outerbound;

    /// <summary>
    /// 9999 means no node has been written while held yet; otherwise it is the smallest key written
    /// while held.
    /// </summary>
    float EarliestMemnode = 9999;

    void Update()
    {
        // Stops the same E press that dropped the cube from picking it up again below.
        bool JustDropped = false;
        if (IsCubeHeld == true && Input.GetKeyDown(KeyCode.E))
        {

            IsCubeHeld = false;
            transform.parent = null;

            // The drop point becomes the edge of recorded time.
            outerbound = (Mathf.Round(player.transform.position.x * 10f) / 10f);
            memory[outerbound] = new MemNode(transform.position, transform.rotation, true);     //Register Cube's current position
            JustDropped = true;
        }
        if (IC.IsActivated == true)
        {
            if (JustDropped == false)
            {

                if (Input.GetKeyDown(KeyCode.E))
                {
                    IsCubeHeld = true;
                    transform.parent = player.transform;
                    // Parenting to the player with frozen rotation makes the cube follow the
                    // player until it is dropped.
                    transform.localRotation = new Quaternion();
                    RB.constraints = RigidbodyConstraints.FreezeRotation;
                    Lastroundedpos = Mathf.Round(player.transform.position.x * 10f) / 10f;
                }
            }
        }
    }
    [SerializeField] GameObject fakeplayer;
    [SerializeField] private float gravity;

    /// <summary>
    /// Set when a step applied falling velocity, so the next step records the pose the physics
    /// produced.
    /// </summary>
    bool PhysicsDid = false;
    float PhysicPos;
    void FixedUpdate()
    {
        if (PhysicsDid == true)
        {
            // Steps in tenths from just past outerbound up to, but not including, PhysicPos; e.g.
            // 2.0 to 2.3 fills 2.1 and 2.2 at one third and two thirds of the way to the current
            // position.
            for (float skipped = Mathf.Round(outerbound * 10 + 1) / 10; skipped < PhysicPos; skipped = Mathf.Round(skipped * 10 + 1) / 10)
            {
                memory[skipped] = new MemNode(Vector3.Lerp(memory[outerbound].position, transform.position, Mathf.InverseLerp(outerbound, PhysicPos, skipped)), transform.rotation, true);     //Fill the times this frame skipped
            }
            outerbound = PhysicPos;
            memory[outerbound] = new MemNode(transform.position, transform.rotation, true);
            PhysicsDid = false;
        }

        if (IsCubeHeld)
        {
            // MoveTowards caps each step at trackingSpeed times the frame time, so the cube eases
            // toward the tracker instead of jumping.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, CubeTracker.localPosition, trackingSpeed * Time.deltaTime);

            float NewRounded = Mathf.Round(player.transform.position.x * 10f) / 10f;    //Global newly player's position
            memory[NewRounded] = new MemNode(transform.position, transform.rotation, true, player.transform.position);

            bool Done = false;
            // Fills each tenth between the previous and new key; e.g. 1.0 to 1.3 writes 1.1 and
            // 1.2 from the two end nodes at t of one third and two thirds.
            if (NewRounded != Lastroundedpos)
            {
                float currentnode = Lastroundedpos;
                float dir = 0;
                if (NewRounded > Lastroundedpos)
                {
                    dir = 0.1f;
                }
                if (NewRounded < Lastroundedpos)
                {
                    dir = -0.1f;
                }
                while (Done == false)
                {
                    currentnode += dir;
                    // Re-rounding each step stops float drift, so currentnode lands exactly on
                    // NewRounded and the loop ends.
                    currentnode = Mathf.Round(currentnode * 10) / 10;
                    if (currentnode == NewRounded)
                    {
                        Done = true;
                    }
                    else
                    {
                        float t = Mathf.InverseLerp(Lastroundedpos, NewRounded, currentnode);
                        memory[currentnode] = new MemNode(
                            Vector3.Lerp(memory[Lastroundedpos].position, memory[NewRounded].position, t),      //Interpolate
                            Quaternion.Lerp(memory[Lastroundedpos].rotation, memory[NewRounded].rotation, t),
                            true,
                            Vector3.Lerp(memory[Lastroundedpos].playerPos, memory[NewRounded].playerPos, t)     //Record Player's position
                            );
                    }
                }
            }

            if (NewRounded <= EarliestMemnode)
            {
                EarliestMemnode = NewRounded;   //Tell Memory System about new earliest node
            }

            Lastroundedpos = NewRounded;
        }
        else   //If cube is not held
        {
            // Time only moves forward for the dropped cube while the player is past outerbound.
            if (player.transform.position.x > outerbound)
            {
                PhysicPos = Mathf.Round(player.transform.position.x * 10f) / 10f;
                // Falling speed scales with how far the player advanced; e.g. outerbound 2.0 and
                // player x 2.34 give PhysicPos 2.3 and a factor of 0.3 on gravity.
                float Fall = PhysicPos - outerbound;
                RB.velocity = new Vector3(0, gravity * Fall, 0);
                PhysicsDid = true;

            }
            else
            {
                float lowestnode;
                float uppernode;
                // Behind the earliest held node, both ends clamp to it, so the cube holds that
                // pose.
                if (player.transform.position.x < EarliestMemnode && EarliestMemnode != 9999)
                {
                    lowestnode = EarliestMemnode;
                    uppernode = EarliestMemnode;
                }
                else
                {
                    // Bracketing tenths of the player's x; e.g. x 1.23 gives 1.2 and 1.3, and t
                    // below becomes 0.3.
                    lowestnode = Mathf.Floor(player.transform.position.x * 10f) / 10f;
                    uppernode = Mathf.Ceil(player.transform.position.x * 10f) / 10f;
                }
                float t = Mathf.InverseLerp(Mathf.Floor(player.transform.position.x * 10f) / 10f, Mathf.Ceil(player.transform.position.x * 10f) / 10f, player.transform.position.x);       //Cube Snaps to memory
                transform.position = Vector3.Lerp(memory[lowestnode].position, memory[uppernode].position, t);
                transform.rotation = Quaternion.Lerp(memory[lowestnode].rotation, memory[uppernode].rotation, t);
                // The fakeplayer copies the player's recorded path only where both nodes were
                // written while held.
                if (memory[lowestnode].heldbyplayer && memory[uppernode].heldbyplayer)
                {
                    fakeplayer.transform.position = Vector3.Lerp(memory[lowestnode].playerPos, memory[uppernode].playerPos, t);      //Fake player does same as well
                }
                else
                {
                    fakeplayer.transform.position = new Vector3(99, -99, 99);  //Fake player clears
                }
            }
        }
    }


    /// <summary>
    /// One recorded moment: the cube's pose, plus the player's position when the cube was held.
    /// </summary>
    private class MemNode
    {
        public Vector3 position;
        public Quaternion rotation;
        public bool isrecorded;

        public Vector3 playerPos;
        public bool heldbyplayer;
        /// <summary>
        /// Nodes from this constructor leave heldbyplayer false and playerPos at zero.
        /// </summary>
        public MemNode(Vector3 pos, Quaternion Rotation, bool recorded)
        {
            position = pos;
            rotation = Rotation;
            isrecorded = recorded;
            heldbyplayer = false;
        }
        public MemNode(Vector3 pos, Quaternion Rotation, bool recorded, Vector3 Playerpos)
        {
            position = pos;
            rotation = Rotation;
            isrecorded = recorded;
            playerPos = Playerpos;
            heldbyplayer = true;
        }
    }
}
