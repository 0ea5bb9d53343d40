/*
 * Moves one reusable projectile of a given weapon type from firing until it is switched off again.
 * InitElement must run first: it activates the object and resets its timers. It also picks a
 * direction, sprite frame, target size and speed, places the shot at a fixed offset from the given
 * coordinates and plays the weapon sound. Update then runs a BORN, LIVE, DEAD state machine: the
 * visible child grows to full size, flies and spins, then shrinks and calls FreeElement. The
 * bazooka skips the growth, grows a flare instead and waits on its explosion object before
 * freeing. OnTriggerEnter ends a shot on enemy contact.
 */
using UnityEngine;

[System.Serializable]
public class ShootHandler : MonoBehaviour
{
    // Shoot's states
    [System.NonSerialized] private static int BORN = 0;
    [System.NonSerialized] private static int NONE = -1;
    [System.NonSerialized] private static int LIVE = 1;
    [System.NonSerialized] private static int DEAD = 2;
    // Shoot's types
    [System.NonSerialized] public static int TYPE_GUN = 3;
    [System.NonSerialized] public static int TYPE_MACHINEGUN = 4;
    [System.NonSerialized] public static int TYPE_PLASMAGUN = 5;
    [System.NonSerialized] public static int TYPE_BAZOOKA = 6;
    [System.NonSerialized] public static int TYPE_EXOSKELETON = 7;
    // Shoot's directions
    [System.NonSerialized] public static int CENTRAL = 7;
    [System.NonSerialized] public static int LEFT = 8;
    [System.NonSerialized] public static int RIGHT = 9;
    // Shoot's speed
    [System.NonSerialized] private static float GUN_SPEED = 80.0f;
    [System.NonSerialized] private static float MACHINEGUN_SPEED = 100.0f;
    [System.NonSerialized] private static float PLASMAGUN_SPEED = 60.0f;
    [System.NonSerialized] private static float BAZOOKA_SPEED = 60.0f;
    // Shoot's scale speed
    [System.NonSerialized] private static float BASE_SCALE_SPEED = 1000.0f;
    [System.NonSerialized] private static float MACHINEGUN_SCALE_SPEED = 300.0f;
    [System.NonSerialized] private static float BAZOOKA_SCALE_SPEED = 10.0f;
    // Shoot's rotate speed
    [System.NonSerialized] private static float ROTATE_SPEED = 300.0f;
    // Shoot's TTL
    [System.NonSerialized] private static float SHOOT_TTL = 0.5f;
    [System.NonSerialized] private static float FLARE_TTL = 0.1f;
    [System.NonSerialized] private static float BAZOOKA_TTL = 0.8f;
    // Shoot's vector direction for exoskeleton
    [System.NonSerialized] private static Vector3 LEFT_VECTOR = new Vector3(0.25f, 0, 1);
    [System.NonSerialized] private static Vector3 RIGHT_VECTOR = new Vector3(-0.25f, 0, 1);
    // Position relative this object's player
    [System.NonSerialized] private static float GUN_X_FROM_PLAYER = -0.4f;
    [System.NonSerialized] private static float GUN_Y_FROM_PLAYER = 1.4f;
    [System.NonSerialized] private static float GUN_Z_FROM_PLAYER = -1.0f;
    [System.NonSerialized] private static float MACHINEGUN_X_FROM_PLAYER = -0.3f;
    [System.NonSerialized] private static float MACHINEGUN_Y_FROM_PLAYER = 1.4f;
    [System.NonSerialized] private static float MACHINEGUN_Z_FROM_PLAYER = -1.31f;
    [System.NonSerialized] private static float PLASMAGUN_X_FROM_PLAYER = -0.3f;
    [System.NonSerialized] private static float PLASMAGUN_Y_FROM_PLAYER = 1.4f;
    [System.NonSerialized] private static float PLASMAGUN_Z_FROM_PLAYER = -1.54f;
    [System.NonSerialized] private static float EXOSKELETON_X_FROM_PLAYER = -1.67f;
    [System.NonSerialized] private static float EXOSKELETON_Y_FROM_PLAYER = 2.24f;
    [System.NonSerialized] private static float EXOSKELETON_Z_FROM_PLAYER = -2.0f;
    // Shoot's type
    public int type;
    // Shoot's state
    private int state = BORN;
    /// <summary>
    /// Uniform scale the child grows to while BORN, set per weapon type in InitElement.
    /// </summary>
    private float scaleToReach;
    /// <summary>
    /// Seconds since InitElement; compared with SHOOT_TTL or BAZOOKA_TTL to force DEAD.
    /// </summary>
    private float shootTimer;
    private float flareTimer;
    private float speed;
    private Vector3 dirVec;
    /// <summary>
    /// Set by FreeElement and cleared by InitElement, so it tells whether the element is out of
    /// play.
    /// </summary>
    public bool isFree = false;
    // Object component references
    private Transform objectTransform;
    private Mesh objectMesh;
    public MeshFilter objectMeshFilter;
    /// <summary>
    /// Visual child that grows and shrinks for every type but the bazooka, which scales its own
    /// transform instead.
    /// </summary>
    public Transform childTransform;
    public Transform bazookaFlareTransform;
    public GameObject bazookaExplosionGO;
    public BazookaExplosionHandler bazookaExplosionScript;
    public BazookaSmokeHandler bazookaSmokeScript;

    /// <summary>
    /// x, y, z give the firing origin. dir picks the flight direction for non-bazooka shots, and
    /// for the exoskeleton the side the shot starts on. Re-enabling the object and collider and
    /// resetting state and timer undo what DEAD and FreeElement left behind, so the same instance
    /// can be fired again.
    /// </summary>
    public void InitElement(float x, float y, float z, int dir) 
    {
        isFree = false;
        gameObject.SetActive(true);
        if(!collider.enabled) collider.enabled = true;

        state = BORN;
        shootTimer = 0;

        // The transform is looked up once, on the first firing, and reused afterwards.
        if(objectTransform == null) objectTransform = this.transform;
        objectMesh = objectMeshFilter.mesh;

        // Direction's vector of two exoskeletons's guns
        if(type == TYPE_BAZOOKA)
        {
            // Read from the current rotation on each firing; because Update subtracts dirVec, the
            // rocket travels along its right axis.
            dirVec = -objectTransform.right;
        }
        else if(dir == CENTRAL)
        {
            // The exoskeleton fires only LEFT and RIGHT, so its two guns take the angled vectors.
            dirVec = objectTransform.forward;
        }
        else if(dir == LEFT)
        {
            dirVec = LEFT_VECTOR;
        }
        else if(dir == RIGHT)
        {
            dirVec = RIGHT_VECTOR;
        }

        // Normal gun
        if(type == TYPE_GUN)
        {
        	objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
            // At BASE_SCALE_SPEED 1000 the child reaches 80 in 0.08 s, about five frames at 60
            // fps.
            scaleToReach = 80.0f;

            speed = GUN_SPEED;

            // Each axis is written back separately, so the final position is the origin plus the
            // three gun offsets.
            x = x + GUN_X_FROM_PLAYER;
            
            Vector3 localPosition = objectTransform.position;
            
            localPosition.x = x;
            objectTransform.position = localPosition;

            y = y + GUN_Y_FROM_PLAYER;

            localPosition = objectTransform.position;

            localPosition.y = y;
            objectTransform.position = localPosition;

            z = z + GUN_Z_FROM_PLAYER;

            localPosition = objectTransform.position;

            localPosition.z = z;
            objectTransform.position = localPosition;

            // Play gun sound
			AudioManager.PlaySoundFX(AudioManager.WPN_GUN);
        }
        // Machine gun
        else if(type == TYPE_MACHINEGUN)
        {
        	objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_02;
            // At MACHINEGUN_SCALE_SPEED 300 the child takes 0.1 s to grow to 30 and, once DEAD,
            // 0.1 s to shrink away.
            scaleToReach = 30.0f;

            speed = MACHINEGUN_SPEED;

            x = x + MACHINEGUN_X_FROM_PLAYER;

            Vector3 localPosition = objectTransform.position;

            localPosition.x = x;
            objectTransform.position = localPosition;

            y = y + MACHINEGUN_Y_FROM_PLAYER;

            localPosition = objectTransform.position;

            localPosition.y = y;
            objectTransform.position = localPosition;
            
            z = z + MACHINEGUN_Z_FROM_PLAYER;

            localPosition = objectTransform.position;

            localPosition.z = z;
            objectTransform.position = localPosition;

            // Play machine gun sound
            AudioManager.PlaySoundFX(AudioManager.WPN_MACHINEGUN);
        }
        // Plasma gun
        else if(type == TYPE_PLASMAGUN)
        {
        	objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_03;
            scaleToReach = 110.0f;

            speed = PLASMAGUN_SPEED;

            x = x + PLASMAGUN_X_FROM_PLAYER;
            
            Vector3 localPosition = objectTransform.position;

            localPosition.x = x;
            objectTransform.position = localPosition;

            y = y + PLASMAGUN_Y_FROM_PLAYER;

            localPosition = objectTransform.position;

            localPosition.y = y;
            objectTransform.position = localPosition;

            z = z + PLASMAGUN_Z_FROM_PLAYER;

            localPosition = objectTransform.position;

            localPosition.z = z;
            objectTransform.position = localPosition;

            // Play plasma gun sound
			AudioManager.PlaySoundFX(AudioManager.WPN_PLASMAGUN);
        }
        // Bazooka
        else if(type == TYPE_BAZOOKA)
        {
            // The bazooka starts LIVE at full scale, so it skips the growth phase, and no sprite
            // frame is set for it.
            state = LIVE;
            scaleToReach = 1.0f;
            flareTimer = 0;

            speed = BAZOOKA_SPEED;

            Vector3 localPosition = objectTransform.position;

            // No offset is added: the rocket starts exactly at the given coordinates.
            localPosition.x = x;
            objectTransform.position = localPosition;

            localPosition = objectTransform.position;

            localPosition.y = y;
            objectTransform.position = localPosition;

            localPosition = objectTransform.position;

            localPosition.z = z;
            objectTransform.position = localPosition;

            // The explosion and smoke helpers are reset at the same origin on every firing.
            bazookaExplosionScript.InitElement(x, y, z);
            bazookaSmokeScript.InitElement(x, y, z, -1);

            // Restores the rocket to scale 1 because DEAD shrinks it to 0; the flare is set to 0
            // so Update can grow it again.
            float z_scale = 1;

            Vector3 localSC = objectTransform.localScale;

            localSC.z = z_scale;
            objectTransform.localScale = localSC;

            float y_scale = z_scale;

            localSC = objectTransform.localScale;

            localSC.y = y_scale;
            objectTransform.localScale = localSC;

            float x_scale = y_scale;

            localSC = objectTransform.localScale;

            localSC.x = x_scale;
            objectTransform.localScale = localSC;

            z_scale = 0;

            localSC = bazookaFlareTransform.localScale;

            localSC.z = z_scale;
            bazookaFlareTransform.localScale = localSC;

            y_scale = z_scale;

            localSC = bazookaFlareTransform.localScale;

            localSC.y = y_scale;
            bazookaFlareTransform.localScale = localSC;

            x_scale = y_scale;

            localSC = bazookaFlareTransform.localScale;

            localSC.x = x_scale;
            bazookaFlareTransform.localScale = localSC;

            AudioManager.PlaySoundFX(AudioManager.WPN_BAZOOKA);
        }
        // Exoskeleton
        else if(type == TYPE_EXOSKELETON)
        {
        	objectMesh.uv = SpriteInfo.SPRITE_X4_FRAME_01;
            // The exoskeleton uses the gun's sprite frame, speed and sound but grows larger, to
            // 120.
            scaleToReach = 120.0f;

            speed = GUN_SPEED;

            if(dir == LEFT)
            {
                // Subtracting the negative offset puts the LEFT shot 1.67 units toward +x, while
                // RIGHT adds it and goes 1.67 toward -x; both share the same height and depth
                // offsets.
                x = x - EXOSKELETON_X_FROM_PLAYER;
                
                Vector3 localPosition = objectTransform.position;

                localPosition.x = x;
                objectTransform.position = localPosition;

                y = y + EXOSKELETON_Y_FROM_PLAYER;

                localPosition = objectTransform.position;

                localPosition.y = y;
                objectTransform.position = localPosition;

                z = z + EXOSKELETON_Z_FROM_PLAYER;

                localPosition = objectTransform.position;

                localPosition.z = z;
                objectTransform.position = localPosition;
            }
            else if(dir == RIGHT)
            {
                x = x + EXOSKELETON_X_FROM_PLAYER;

                Vector3 localPosition = objectTransform.position;

                localPosition.x = x;
                objectTransform.position = localPosition;

                y = y + EXOSKELETON_Y_FROM_PLAYER;

                localPosition = objectTransform.position;

                localPosition.y = y;
                objectTransform.position = localPosition;

                z = z + EXOSKELETON_Z_FROM_PLAYER;

                localPosition = objectTransform.position;

                localPosition.z = z;
                objectTransform.position = localPosition;
            }

            // Play gun sound
            AudioManager.PlaySoundFX(AudioManager.WPN_GUN);
        }

        // Every non-bazooka shot starts with its child at scale 0, so BORN grows it up from
        // nothing.
        if(type != TYPE_BAZOOKA)
        {
            float z_scale = 0;

            Vector3 localSC = childTransform.localScale;

            localSC.z = z_scale;
            childTransform.localScale = localSC;

            float y_scale = z_scale;

            localSC = childTransform.localScale;

            localSC.y = y_scale;
            childTransform.localScale = localSC;

            float x_scale = y_scale;

            localSC = childTransform.localScale;

            localSC.x = x_scale;
            childTransform.localScale = localSC;
        }
    }

    /// <summary>
    /// Hides the element and marks it free; InitElement reverses both.
    /// </summary>
    public void FreeElement() 
    {
        isFree = true;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    public void Update() 
    {
        // Returning while paused freezes movement and every timer of the shot.
        if(LoopHandler.gameInPause) return;

        float dt = Time.deltaTime;

        // A long frame is capped at 0.0625 s, so one frame never moves or scales a shot more than
        // that step allows.
        if(dt > 0.0625f) dt = 0.0625f;

        // A dead player ends every shot in flight, the bazooka included.
        if(PlayerHandler.state == PlayerHandler.DEAD && state != DEAD)
        {
            state = DEAD;
        }

        // Shoot's TTL
        shootTimer = shootTimer + dt;

        // Non-bazooka shots die 0.5 s after firing, even if they are still growing.
        if(type != TYPE_BAZOOKA && shootTimer >= SHOOT_TTL && state != DEAD) state = DEAD;
        // Bazooka's TTL
        else if(type == TYPE_BAZOOKA && state != DEAD)
        {
            // The rocket ends after 0.8 s. The flare stays at 0 for the first 0.1 s, then grows by
            // 10 per second on x, copied to z and y. It is clamped to 1.5, which it reaches 0.15 s
            // later.
            if(shootTimer >= BAZOOKA_TTL) state = DEAD;
            flareTimer += dt;
            if(flareTimer >= FLARE_TTL)
            {
                float x_scale = bazookaFlareTransform.localScale.x + dt * BAZOOKA_SCALE_SPEED;

                Vector3 localSC = bazookaFlareTransform.localScale;

                localSC.x = x_scale;
                bazookaFlareTransform.localScale = localSC;

                float y_scale = bazookaFlareTransform.localScale.x;

                localSC = bazookaFlareTransform.localScale;

                localSC.z = y_scale;
                bazookaFlareTransform.localScale = localSC;

                float z_scale = x_scale;

                localSC = bazookaFlareTransform.localScale;

                localSC.y = z_scale;
                bazookaFlareTransform.localScale = localSC;

                if (bazookaFlareTransform.localScale.x >= 1.5f)
                {
                    z_scale = 1.5f;

                    localSC = bazookaFlareTransform.localScale;

                    localSC.z = z_scale;
                    bazookaFlareTransform.localScale = localSC;

                    y_scale = z_scale;

                    localSC = bazookaFlareTransform.localScale;

                    localSC.y = y_scale;
                    bazookaFlareTransform.localScale = localSC;

                    x_scale = y_scale;

                    localSC = bazookaFlareTransform.localScale;

                    localSC.x = x_scale;
                    bazookaFlareTransform.localScale = localSC;
                }
            }
        }

        if(state == BORN) // Born
        {
            // Moves against dirVec by speed * dt; e.g. a gun shot at dt 0.02 moves 1.6 units.
            Vector3 localPosition = objectTransform.position - dirVec * speed * dt;
            
            float x = localPosition.x;
            float y = localPosition.y;
            float z = localPosition.z;

            localPosition.x = x;
            localPosition.y = y;
            localPosition.z = z;

            objectTransform.position = localPosition;

            Vector3 localSC;

            // Scale
            if(type == TYPE_MACHINEGUN)
            {
                localSC = childTransform.localScale;

                float x_scale = localSC.x + dt * MACHINEGUN_SCALE_SPEED;

                localSC.x = x_scale;
                childTransform.localScale = localSC;
            }
            else
            {
                localSC = childTransform.localScale;

                float x_scale = localSC.x + dt * BASE_SCALE_SPEED;

                localSC.x = x_scale;
                childTransform.localScale = localSC;
            }

            localSC = childTransform.localScale;

            float z_scale = localSC.x;

            localSC.z = z_scale;
            childTransform.localScale = localSC;

            float y_scale = z_scale;

            localSC = childTransform.localScale;

            localSC.y = y_scale;
            childTransform.localScale = localSC;

            // Overshoot is clamped to exactly scaleToReach on all axes before switching to LIVE.
            if(localSC.x >= scaleToReach)
            {
                z_scale = scaleToReach;

                localSC.z = z_scale;
                childTransform.localScale = localSC;

                y_scale = z_scale;

                localSC.y = y_scale;
                childTransform.localScale = localSC;

                float x_scale = y_scale;

                localSC.x = x_scale;
                childTransform.localScale = localSC;

                state = LIVE;
            }
        }
        else if(state == LIVE) // Live
        {
            Vector3 localPosition = objectTransform.position - dirVec * speed * dt;
            
            float x = localPosition.x;
            float y = localPosition.y;
            float z = localPosition.z;

            localPosition.x = x;
            localPosition.y = y;
            localPosition.z = z;

            objectTransform.position = localPosition;

            // Spins 300 degrees per second about the local z axis; the rocket flies without
            // spinning.
            if(type != TYPE_BAZOOKA) objectTransform.Rotate(0, 0, ROTATE_SPEED * dt);
        }
        else if(state == DEAD) // Dead
        {
            // Turning off the collider stops further trigger hits while the shot fades out.
            if(collider.enabled) collider.enabled = false;

            // Bullets keep flying while they shrink at the rate they grew; the element is freed
            // once x reaches 0 or below.
            if(type == TYPE_MACHINEGUN)
            {
                Vector3 localPosition = objectTransform.position - dirVec * speed * dt;
                
                float x = localPosition.x;
                float y = localPosition.y;
                float z = localPosition.z;

                localPosition.x = x;
                localPosition.y = y;
                localPosition.z = z;

                objectTransform.position = localPosition;

                // Scale
                Vector3 localSC = childTransform.localScale;

                float x_scale = localSC.x - dt * MACHINEGUN_SCALE_SPEED;

                localSC.x = x_scale;
                childTransform.localScale = localSC;

                localSC = childTransform.localScale;

                float z_scale = localSC.x;

                localSC.z = z_scale;
                childTransform.localScale = localSC;

                float y_scale = z_scale;

                localSC = childTransform.localScale;

                localSC.y = y_scale;
                childTransform.localScale = localSC;
                
                // Disable gameobject
                if(localSC.x <= 0) FreeElement();
            }
            else if(type != TYPE_BAZOOKA)
            {
                Vector3 localPosition = objectTransform.position - dirVec * speed * dt;
                
                float x = localPosition.x;
                float y = localPosition.y;
                float z = localPosition.z;

                localPosition.x = x;
                localPosition.y = y;
                localPosition.z = z;

                objectTransform.position = localPosition;

                // Scale
                Vector3 localSC = childTransform.localScale;

                // e.g. a gun child at 80 shrinking at 1000 per second is gone in 0.08 s.
                float x_scale = localSC.x - dt * BASE_SCALE_SPEED;

                localSC.x = x_scale;
                childTransform.localScale = localSC;

                localSC = childTransform.localScale;

                float z_scale = localSC.x;

                localSC.z = z_scale;
                childTransform.localScale = localSC;

                float y_scale = z_scale;

                localSC = childTransform.localScale;

                localSC.y = y_scale;
                childTransform.localScale = localSC;
                
                // Disable gameobject
                if(localSC.x <= 0) FreeElement();
            }
            else
            {
                // In DEAD the rocket stops moving and its own transform shrinks at 10 per second,
                // from 1 to 0 in 0.1 s, then is clamped at 0.
                float x_scale = objectTransform.localScale.x - dt * BAZOOKA_SCALE_SPEED;

                Vector3 localSC = objectTransform.localScale;

                localSC.x = x_scale;
                objectTransform.localScale = localSC;

                float z_scale = objectTransform.localScale.x;

                localSC = objectTransform.localScale;

                localSC.z = z_scale;
                objectTransform.localScale = localSC;

                float y_scale = z_scale;

                localSC = objectTransform.localScale;

                localSC.y = y_scale;
                objectTransform.localScale = localSC;

                if(objectTransform.localScale.x <= 0)
                {
                    z_scale = 0;

                    localSC.z = z_scale;
                    objectTransform.localScale = localSC;

                    y_scale = z_scale;

                    localSC.y = y_scale;
                    objectTransform.localScale = localSC;

                    x_scale = y_scale;

                    localSC.x = x_scale;
                    objectTransform.localScale = localSC;

                    // Assigns this class's DEAD value, 2, to the smoke script's state once the
                    // rocket has vanished.
                    bazookaSmokeScript.state = DEAD;
                }

                // Disable gameobject
                if(!bazookaExplosionGO.activeSelf)
                {
                    // The element is freed only when the rocket has shrunk to 0 and the explosion
                    // object is inactive; until then Update keeps running in DEAD every frame.
                    if (objectTransform.localScale.x <= 0) FreeElement();
                }
            }
        }
    }

    /// <summary>
    /// Only a shot that is not yet DEAD reacts, so each firing counts one hit at most.
    /// </summary>
    public void OnTriggerEnter(Collider other) 
    {
        if(state != DEAD)
        {
            int layer = other.gameObject.layer;

            // && binds tighter than ||, so this matches an ENEMY_01 object without the WPN_GUN
            // tag, or any ENEMY_02 object.
            if(layer == StageHandler.ENEMY_01 && !other.CompareTag(StageHandler.WPN_GUN)
                || layer == StageHandler.ENEMY_02)
            {

                state = DEAD;

                if(type == TYPE_BAZOOKA)
                {
                    // Only the bazooka shows an explosion on impact; other shots just fade out
                    // through DEAD.
                    bazookaExplosionGO.SetActive(true);
                    AudioManager.PlaySoundFX(AudioManager.BOX_EXPLOSION);
                }
            }
        }
    }
}
