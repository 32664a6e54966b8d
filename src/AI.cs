/*
 * Drives one enemy each frame: it takes the player as its hostile focus when close enough, turns
 * toward it, moves, fires when in range and drops the focus when far away. The order in Update
 * matters, since MoveTo and TryFire read the focus that SetHostileObjective set earlier in the
 * same frame. A TroopCommand broadcast starts an ordered move that overrides chasing until the
 * commanded point is reached. Start must run before Update, because mainObjective, actor and
 * activeWeapon are only filled there.
 */
using UnityEngine;

public class AI : MonoBehaviour
{
    public MonoControl control;
    public CombatEntity actor;
    public Weapon activeWeapon;
    public Objective mainObjective;
    public Objective secondaryObjective;

    public Vector3 targetLocation;

    private bool obeysPlayer;

    /// <summary>
    /// True while a commanded move is under way; MoveTo clears it on arrival.
    /// </summary>
    bool sendTo = false;

    // Start is called before the first frame update
    void Start()
    {
        control = gameObject.Control();
        SetObjectives();
    }

    private void OnEnable()
    {
        // OnDisable removes the subscription, so a disabled or destroyed AI gets no orders.
        TroopCommand.MoveToCoordinateBroadcast += DebugMoveOnCommand;
    }

    private void OnDisable()
    {
        TroopCommand.MoveToCoordinateBroadcast -= DebugMoveOnCommand;
    }

    private void SetObjectives()
    {
        mainObjective = new Objective();
        actor = gameObject.Control().actor;
        // activeWeapon is read once here, so a later change to actor.primaryWeapon reaches only
        // TryFire, MoveTo's arrival check and LoseTarget, which read it directly.
        activeWeapon = gameObject.Control().actor.primaryWeapon;
    }

    // Update is called once per frame
    void Update()
    {
        SetHostileObjective();
        LookAtTarget();
        MoveTo();
        TryFire();
        LoseTarget();
    }

    void DebugMoveOnCommand(Vector3 newTarget)
    {
        Debug.Log("Receiving moveto command");
        targetLocation = newTarget;
        sendTo = true;
    }

    void TryFire()
    {
        float fireRange = actor.primaryWeapon.range;
        if ((mainObjective.hostileFocus != null) && (Vector3.Distance(gameObject.transform.position, mainObjective.hostileFocus.transform.position) < fireRange))
        {
            gameObject.GetComponent<FireControl>().RequestFire();
        }
    }

    void SetHostileObjective()
    {
        // Acquires at 1.5 times range but LoseTarget drops only at 2.5 times, so with range 10 the
        // player is taken within 15 and kept until 25 away.
        if (Vector3.Distance(BattleMaster.playerToken.transform.position, gameObject.transform.position) <= activeWeapon.range * 1.5f)
        {
            mainObjective.hostileFocus = BattleMaster.playerToken;

        }
    }

    void MoveTo()
    {
        //move to player
        if (!sendTo)
        {
            if (mainObjective.hostileFocus != null)
            {
                targetLocation = mainObjective.hostileFocus.transform.position;
                // Chases only until within three quarters of range, e.g. it stops 7.5 away with
                // range 10, where TryFire can shoot.
                if (Vector3.Distance(gameObject.transform.position, targetLocation) >= activeWeapon.range * .75f)
                {
                    LookAtTarget();
                    BeelineToTarget();
                }
            }
        }
        if (sendTo)
        {
            Debug.Log("AI character on the move");
            Vector3 targetRotation = targetLocation;
            targetRotation.z = 0f;
            Vector3 startPoint = transform.position;
            // Offset from this object to the target in the plane; atan2 of it plus the -90 adjust
            // makes local up face the target, e.g. a target straight above gives 90 - 90 = 0
            // degrees.
            targetRotation.x = targetRotation.x - startPoint.x;
            targetRotation.y = targetRotation.y - startPoint.y;


            float ang = Mathf.Atan2(targetRotation.y, targetRotation.x) * Mathf.Rad2Deg;

            ang += Rules.rotationAdjust;

            gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, ang));
            float currentSpeed = gameObject.Control().actor.baseSpeed;
            // Moves along local up, which the rotation just aimed at the target, at baseSpeed
            // units per second.
            gameObject.transform.Translate(new Vector3(0, Time.deltaTime * currentSpeed, 0));
            // Arrival means within a quarter of weapon range; with range 10 the order ends 2.5
            // away and chasing resumes next frame.
            if (Vector3.Distance(gameObject.transform.position, targetLocation) < (actor.primaryWeapon.range * .25f))
            {
                sendTo = false;
            }
        }
    }

    void LoseTarget()
    {
        if ((mainObjective.hostileFocus != null) && (Vector3.Distance(mainObjective.hostileFocus.transform.position, gameObject.transform.position)) >= actor.primaryWeapon.range * 2.5)
        {
            mainObjective.hostileFocus = null;
        }
    }

    void LookAtTarget()
    {
        if (mainObjective.hostileFocus != null)
        {
            Vector3 targetRotation = mainObjective.hostileFocus.transform.position;
            targetRotation.z = 0f;
            Vector3 startPoint = transform.position;
            targetRotation.x = targetRotation.x - startPoint.x;
            targetRotation.y = targetRotation.y - startPoint.y;


            float ang = Mathf.Atan2(targetRotation.y, targetRotation.x) * Mathf.Rad2Deg;

            ang += Rules.rotationAdjust;

            gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, ang));
        }
    }

    void BeelineToTarget()
    {
        float currentSpeed = gameObject.Control().actor.baseSpeed;
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * currentSpeed, 0));
    }
}
