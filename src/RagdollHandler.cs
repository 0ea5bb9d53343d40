/*
 * Plays a short scripted death motion for a ragdoll of one of two kinds, chosen by the public type
 * field. Start reads PlayerHandler.causeOfDeath and a random sign. From these it sets a spin and,
 * in some cases, an upward impulse on the root rigidbody. FixedUpdate then slides and spins the
 * player ragdoll for half a second. For an alien, it spins and drifts the body, removes its
 * rigidbody after one second and shrinks it to nothing. Setting toDestroy removes the whole object
 * on the next physics step.
 */
using UnityEngine;

[System.Serializable]
public class RagdollHandler : MonoBehaviour
{
    // Radll types
    [System.NonSerialized] public static int TYPE_PLAYER = 1;
    [System.NonSerialized] public static int TYPE_ALIEN = 2;
    // Ragll TTL
    [System.NonSerialized] public static float RAGDOLL_TTL = 0.5f;
    [System.NonSerialized] public static float ALIEN_RAGDOLL_TTL = 1.0f;
    // Ragdoll type
    public int type;
    // Ragdoll state
    public bool isVisible = false;
    public bool toDestroy = false;
    private float speed;
    private float acc = 1.0f;
    private float ragdollTimer;

    private Vector3 currentTorque;
    private float currentRot;
    /// <summary>
    /// Stays 30 for aliens and falls by 40 per second, so it reaches 0 after 0.75 s; torque is no
    /// longer applied before the rigidbody is destroyed at 1.0 s.
    /// </summary>
    private float maxSpeed = 30.0f;

    public Rigidbody ragdollRootRigidbody;         // The rigidbody of the root ragdoll object

    // Object component references
    private Transform objectTransform;

    // Use this for initialization
    public void Start () 
    {
        objectTransform = this.transform;

        // One random factor in [-1, 1] sets both the sign and the size of the spin, e.g. -0.5
        // gives -100 degrees per second for the player.
        float minusPlus = Random.Range(-1.0f, 1.0f);

        if (type == TYPE_ALIEN)
        {
            currentTorque = Vector3.up * 2000 * minusPlus;
            // 170000 * 0.001 is an impulse of 170 along the object's up axis.
            ragdollRootRigidbody.AddForce(objectTransform.up * 170000 * 0.001f, ForceMode.Impulse);
        }
        // Rotations to player
        else
        {
            if(PlayerHandler.causeOfDeath == PlayerHandler.ENEMY)
            {
                // Enemy deaths get no impulse; a slide speed of 10 decaying by 40 per second stops
                // the body after 0.25 s.
                maxSpeed = 10;
                currentRot = 200 * minusPlus;
            }
            else if(PlayerHandler.causeOfDeath == PlayerHandler.OTHER)
            {
                currentRot = 200 * minusPlus;
                ragdollRootRigidbody.AddForce(objectTransform.up * 200000 * 0.001f, ForceMode.Impulse);
            }
        }
    }
    
    public void FixedUpdate () 
    {
        // Inside FixedUpdate this returns the fixed step; the cap keeps one long step from
        // producing one large jump.
        float dt = Time.deltaTime;

        if(dt > 0.0625f) dt = 0.0625f;

        // Destroy takes effect at the end of the frame, so the rest of this step still runs.
        if(toDestroy) Destroy(gameObject);

        if(type == TYPE_PLAYER)
        {
            if(PlayerHandler.causeOfDeath == PlayerHandler.ENEMY)
            {
                if(ragdollTimer < RAGDOLL_TTL)
                {
                    objectTransform.Rotate(0, currentRot * dt, 0);
                    maxSpeed = Mathf.Clamp(maxSpeed - dt * 40, 0, maxSpeed);
                    // Subtracting forward moves the body backwards.
                    objectTransform.position = objectTransform.position - objectTransform.forward * maxSpeed * dt;
                    ragdollTimer += dt;
                }
            }
            else if(PlayerHandler.causeOfDeath == PlayerHandler.OTHER)
            {
                if(ragdollTimer < RAGDOLL_TTL)
                {
                    objectTransform.Rotate(0, currentRot * dt, 0);
                    // A constant 10 units per second backwards for 0.5 s gives about 5 units in
                    // all.
                    objectTransform.position = objectTransform.position - objectTransform.forward * 10 * dt;
                    ragdollTimer += dt;
                }
            }
        }
        // Alien
        else if(type == TYPE_ALIEN)
        {
            // Unlike the player timer, this one keeps running past its TTL, so the shrink below
            // continues every step.
            ragdollTimer += dt;

            if(ragdollTimer >= ALIEN_RAGDOLL_TTL)
            {
                // The null check skips the destroy call on later steps, once the component is
                // gone.
                if(ragdollRootRigidbody != null) Destroy(ragdollRootRigidbody);

                if(objectTransform.localScale.x > 0)
                {
                    float x;
                    Vector3 localSC;

                    // x loses 2 per second and is clamped at 0, then copied to z and y so the
                    // shrink stays uniform; from scale 1 the body vanishes in 0.5 s.
                    x = (objectTransform.localScale.x - dt * 2);

                    localSC = objectTransform.localScale;
                    localSC.x = x;
                    objectTransform.localScale = localSC;

                    if (objectTransform.localScale.x < 0)
                    {
                        x = 0;

                        localSC = objectTransform.localScale;
                        localSC.x = x;
                        objectTransform.localScale = localSC;
                    }

                    float z = objectTransform.localScale.x;

                    localSC = objectTransform.localScale;
                    localSC.z = z;
                    objectTransform.localScale = localSC;

                    float y = z;

                    localSC = objectTransform.localScale;
                    localSC.y = y;
                    objectTransform.localScale = localSC;
                }
            }

            if(maxSpeed > 0)
            {
                maxSpeed = Mathf.Clamp(maxSpeed - dt * 40, 0, maxSpeed);
                ragdollRootRigidbody.AddTorque(currentTorque);
                objectTransform.position = objectTransform.position - objectTransform.forward * maxSpeed * dt;
            }
        }
    }
}
