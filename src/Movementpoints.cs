/*
 * Moves this object around a closed loop of eight waypoints, pointa through pointh, turning toward
 * one target and advancing on it each frame. The flags pA to pH name the current target. After
 * moving, Update tests the position against every waypoint and, on arrival, hands the flag to the
 * next waypoint, with H leading back to A. Setting movement to true halts steering and travel but
 * not the arrival tests. A static Instance points to the most recently awakened component so other
 * scripts can reach it.
 */
using UnityEngine;

public class Movementpoints : MonoBehaviour {
    public float Timer;
    public GameObject pointa;
    public GameObject pointb;
    public GameObject pointc;
    public GameObject pointd;
    public GameObject pointe;
    public GameObject pointf;
    public GameObject pointg;
    public GameObject pointh;
     /// <summary>
     /// Exactly one flag is meant to be true at a time; every arrival block clears the other seven,
     /// and pA starts true so the loop begins at pointa.
     /// </summary>
     public bool pA=true;
     public bool pB;
     public bool pC;
     public bool pD;
     public bool pE;
     public bool pF;
     public bool pG;
     public bool pH;
    public float smooth = 2.0f;
     /// <summary>
     /// Travel rate in units per second for MoveTowards: with speed 10 and a 0.02 s frame, the
     /// object advances 0.2 units.
     /// </summary>
     public float speed;
    public bool gameOverBool;
    public bool hitdone;
    /// <summary>
    /// When true, the whole steering chain in Update is skipped, so the object stays put and keeps
    /// its rotation.
    /// </summary>
    public bool movement;
    Animator anim;
    private static Movementpoints instance;
    public static Movementpoints Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // Each Awake overwrites the static, so with several instances Instance refers to the last
        // one awakened.
        instance = this;
    }
    // Use this for initialization
	void Start () 
	{
        anim = this.gameObject.GetComponent<Animator>();
	   // Overrides any Inspector value, so every run starts by heading for pointa; even if other
	   // flags were serialized as true, pA comes first in the else-if chain.
	   pA=true;
	}
	
	// Update is called once per frame
	void Update () {
        // The else-if chain picks the first true flag in A to H order, so only one waypoint is
        // steered toward per frame; with all flags false the object does not move.
        if (pA && !movement)
        {
            // The target position is read again each frame, so moving a waypoint object at runtime
            // redirects the path.
            Vector3 pointA = pointa.transform.position;
            // LookRotation uses the full 3D offset, so a waypoint above or below tilts the
            // object's pitch even though the arrival test ignores height.
            Quaternion rotationA = Quaternion.LookRotation(pointA - transform.position, Vector3.up);
            // A slerp factor of deltaTime times 2 turns about 4% of the remaining angle per frame
            // at 50 fps, an easing turn that closes in without a fixed duration.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationA, Time.deltaTime * 2.0f);
            // MoveTowards caps each step at deltaTime times speed and never overshoots, so the
            // object lands exactly on the point once it is within one step.
            transform.position = Vector3.MoveTowards(transform.position, pointa.transform.position, Time.deltaTime * speed);
            
        
        }
        else if (pB && !movement)
        {
            Vector3 pointB = pointb.transform.position;
            Quaternion rotationB = Quaternion.LookRotation(pointB - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationB, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointb.transform.position, Time.deltaTime * speed);
        }
        else if (pC && !movement)
        {
            Vector3 pointC = pointc.transform.position;
            Quaternion rotationC = Quaternion.LookRotation(pointC - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationC, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointc.transform.position, Time.deltaTime * speed);
        }
        else if (pD && !movement)
        {
            Vector3 pointD = pointd.transform.position;
            Quaternion rotationD = Quaternion.LookRotation(pointD - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationD, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointd.transform.position, Time.deltaTime * speed);
        }
        else if (pE && !movement)
        {
            Vector3 pointE = pointe.transform.position;
            Quaternion rotationE = Quaternion.LookRotation(pointE - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationE, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointe.transform.position, Time.deltaTime * speed);
        }
        else if (pF && !movement)
        {
            Vector3 pointF = pointf.transform.position;
            Quaternion rotationF = Quaternion.LookRotation(pointF - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationF, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointf.transform.position, Time.deltaTime * speed);
        }
        else if (pG && !movement)
        {
            Vector3 pointG = pointg.transform.position;
            Quaternion rotationG = Quaternion.LookRotation(pointG - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationG, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointg.transform.position, Time.deltaTime * speed);
        }
        else if (pH&&!movement)
        {
            Vector3 pointH = pointh.transform.position;
            Quaternion rotationH = Quaternion.LookRotation(pointH - transform.position, Vector3.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationH, Time.deltaTime * 2.0f);
            transform.position = Vector3.MoveTowards(transform.position, pointh.transform.position, Time.deltaTime * speed);

        }

        // Arrival means x and z both within 1 unit of the point, bounds included, with y ignored:
        // with pointa at (10, 0, 20), a position of (10.6, 5, 19.2) counts as arrived. The test
        // follows the movement in the same Update, so the next frame already steers toward the new
        // target.
        if (transform.position.x <= pointa.transform.position.x + 1)
        {
            if (transform.position.x >= pointa.transform.position.x - 1)
            {
                if (transform.position.z <= pointa.transform.position.z + 1)
                {
                    if (transform.position.z >= pointa.transform.position.z - 1)
                    {
                        // These tests compare against every waypoint, not only the current target,
                        // so passing through any waypoint's square retargets to that waypoint's
                        // successor.
                        pB = true;

                        // Clearing the other seven flags keeps the else-if chain unambiguous; a
                        // flag left set for an earlier letter would take priority.
                        pA = false;
                        pC = false;
                        pD = false;
                        pE = false;
                        pF = false;
                        pG = false;
                        pH = false;
                    }
                }
            }
        }

        // Blocks run in A to H order within one frame, so if the position lies in two overlapping
        // squares, the flags from the later block stand.
        if (transform.position.x <= pointb.transform.position.x + 1)
        {
            if (transform.position.x >= pointb.transform.position.x - 1)
            {
                if (transform.position.z <= pointb.transform.position.z + 1)
                {
                    if (transform.position.z >= pointb.transform.position.z - 1)
                    {
                        pB = false;

                        pA = false;
                        pC = true;
                        pD = false;
                        pE = false;
                        pF = false;
                        pG = false;
                        pH = false;
                    }
                }
            }
        }
        if (transform.position.x <= pointc.transform.position.x + 1)
        {
            if (transform.position.x >= pointc.transform.position.x - 1)
            {
                if (transform.position.z <= pointc.transform.position.z + 1)
                {
                    if (transform.position.z >= pointc.transform.position.z - 1)
                    {
                        pB = false;

                        pA = false;
                        pC = false;
                        pD = true;
                        pE = false;
                        pF = false;
                        pG = false;
                        pH = false;


                       
                    }
                }
            }
        }
        if (transform.position.x <= pointd.transform.position.x + 1)
        {
            if (transform.position.x >= pointd.transform.position.x - 1)
            {
                if (transform.position.z <= pointd.transform.position.z + 1)
                {
                    if (transform.position.z >= pointd.transform.position.z - 1)
                    {
                        pB = false;

                        pA = false;
                        pC = false;
                        pD = false;
                        pE = true;
                        pF = false;
                        pG = false;
                        pH = false;
                      
                    }
                }
            }
        }
        if (transform.position.x <= pointe.transform.position.x + 1)
        {
            if (transform.position.x >= pointe.transform.position.x - 1)
            {
                if (transform.position.z <= pointe.transform.position.z + 1)
                {
                    if (transform.position.z >= pointe.transform.position.z - 1)
                    {
                        pB = false;

                        pA = false;
                        pC = false;
                        pD = false;
                        pE = false;
                        pF = true;
                        pG = false;
                        pH = false;
                      
                    }
                }
            }
        }
        if (transform.position.x <= pointf.transform.position.x + 1)
        {
            if (transform.position.x >= pointf.transform.position.x - 1)
            {
                if (transform.position.z <= pointf.transform.position.z + 1)
                {
                    if (transform.position.z >= pointf.transform.position.z - 1)
                    {
                        pB = false;

                        pA = false;
                        pC = false;
                        pD = false;
                        pE = false;
                        pF = false;
                        pG = true;
                        pH = false;
                       

                    }
                }
            }
        }
        if (transform.position.x <= pointg.transform.position.x + 1)
        {
            if (transform.position.x >= pointg.transform.position.x - 1)
            {
                if (transform.position.z <= pointg.transform.position.z + 1)
                {
                    if (transform.position.z >= pointg.transform.position.z - 1)
                    {
                        pB = false;

                        pA = false;
                        pC = false;
                        pD = false;
                        pE = false;
                        pF = false;
                        pG = false;
                        pH = true;

                       
                    }
                }
            }
        }

        // Reaching pointh sets pA, closing the loop so the object circles A, B, and so on to H,
        // then A again indefinitely.
        if (transform.position.x <= pointh.transform.position.x + 1)
        {
            if (transform.position.x >= pointh.transform.position.x - 1)
            {
                if (transform.position.z <= pointh.transform.position.z + 1)
                {
                    if (transform.position.z >= pointh.transform.position.z - 1)
                    {
                        pB = false;
                        pC = false;
                        pD = false;
                        pE = false;
                        pF = false;
                        pG = false;
                        pH = false;
                        pA = true;
                        

                    }
                }
            }
        }
    }
    
}
