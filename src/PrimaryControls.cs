/*
 * Reads keyboard and mouse each frame to drive the player: walking, aiming and sprinting on foot,
 * driving a wheeled vehicle, firing, reloading, switching weapons, interacting, carrying crates
 * and the tactical pause. controlPattern decides which inputs apply. Entering a wheeled vehicle
 * sets it to wheeled and stores the vehicle in wheeledGO, and the interact key sets it back to
 * foot. Shared state lives on the token's Control() data, namely interactObject, carriedObject and
 * the actor fields. Every scan except the tactical pause is skipped while time is frozen.
 */
using UnityEngine;

public class PrimaryControls : MonoBehaviour
{
    public enum ControlPattern
    {
        foot,
        wheeled,
        tank,
        aircraft
    }

    public ControlPattern controlPattern;
    public GameObject footGO;
    public GameObject fireControl;
    public GameObject wheeledGO;
    public bool isPaused;

    void OnEnable()
    {
        // Moves the token to DebugSceneHandler.playerPosition each time the component is enabled,
        // but only in planet scope.
        DebugReposition();
    }

    private void DebugReposition()
    {
        if (Master.staticMaster.currentScope == Master.GameScale.planet)
        {
            // The stored x and y are kept, while z is fixed at -0.05 instead of being taken from
            // the stored position.
            Vector3 placement = new Vector3(DebugSceneHandler.playerPosition.x, DebugSceneHandler.playerPosition.y, -0.05f);
            gameObject.transform.position = placement;
        }
    }

    void Update()
    {
        // An exact comparison works because the pause code sets the scale to exactly 0.0f and back
        // to 1.0f.
        if (Time.timeScale != 0.0f)
        {
            ScanMovement();
            ScanSwitchGun();
            ScanGuns();
            ScanInteract();
            ScanGrabDrop();
        }

        // Kept outside the time check so Space can still lift a tactical pause while time is
        // frozen.
        ScanTacticalPause();
    }

    /// <summary>
    /// Snaps the token to the foot sprite's position and clears the token's rotation.
    /// </summary>
    void Anchor()
    {
        gameObject.transform.position = footGO.transform.position;
        gameObject.transform.rotation = Quaternion.identity;
    }

    void ScanInteract()
    {
        if(Input.GetKeyUp(KeyCode.E))
        {
            Debug.LogWarning("Interact key pressed, checking conditions...");
            // Any non-foot pattern leaves the vehicle first, and then the same key press goes on
            // to check the interact object.
            if(controlPattern != ControlPattern.foot)
            {//Active disembark regardless of circumstance.
                GetOut();
                controlPattern = ControlPattern.foot;
            }
            if(BattleMaster.playerToken.Control().interactObject != null)
            {
                Debug.LogWarning("Found interact object, deciding what to do with it...");
                // The archetype picks the action: a VehicleInteractPoint boards the vehicle and
                // Equipment uses a supply box; any other archetype does nothing.
                if(BattleMaster.playerToken.Control().interactObject.Control().actor.archetype == CombatEntity.EntityArchetype.VehicleInteractPoint)
                {//If our interact object is a vehicle's interact point, attempt to enter the parent object of that VIP - the vehicle.
                    CalcPlayerEmbark();
                }
                else if (BattleMaster.playerToken.Control().interactObject.Control().actor.archetype == CombatEntity.EntityArchetype.Equipment)
                {//Non-vehicle stuff, equipment
                    SupplyBoxInteract();
                }
            }
        }

        void CalcPlayerEmbark()
        {
            Debug.LogWarning("Attempting to enter vehicle");
            // Boarding is only possible from foot.
            if (controlPattern == ControlPattern.foot)
            {
                GetIn();
            }
        }

        void SupplyBoxInteract()
        {
            Debug.LogWarning("Attempting to use supply crate");
            // This reads interactObject from this object's Control(), whereas ScanInteract reads
            // it from BattleMaster.playerToken; the two match only while this component sits on
            // the player token.
            if (gameObject.Control().interactObject != null)
            {
                // Requires a SupplyBox component on the interact object; TryUse then decides
                // whether a use is left.
                gameObject.Control().interactObject.GetComponent<SupplyBox>().TryUse(gameObject);
            }
        }
    }

    /// <summary>
    /// The foot sprite's collider is switched off and the sprite hidden, and the token, which is
    /// the sprite's parent, is parented to the vehicle's primary door so it travels with the
    /// vehicle.
    /// </summary>
    void GetIn()
    {
        GameObject sprite = footGO;
        GameObject objectIn = BattleMaster.playerToken.Control().interactObject;
        Collider2D mainCollider = sprite.GetComponent<Collider2D>();
        mainCollider.enabled = false;

        sprite.SetActive(false);
        sprite.transform.position = objectIn.Control().actor.vehicleStuff.primaryDoor.transform.position;
        // Parenting the sprite's parent, rather than the sprite itself, carries the whole token
        // into the vehicle.
        sprite.gameObject.transform.parent.gameObject.transform.SetParent(objectIn.Control().actor.vehicleStuff.primaryDoor.transform);
        // Only Wheeled vehicles switch controlPattern; for any other vehicle type wheeledGO is
        // still set, but the pattern stays foot.
        if(sprite == BattleMaster.playerToken.Control().sprite)
        {
            wheeledGO = objectIn;
            if(objectIn.Control().actor.vehicleStuff.vehicleArchetype == VehicleMono.VehicleType.Wheeled)
            {
                controlPattern = ControlPattern.wheeled;
            }
        }
    }

    /// <summary>
    /// Undoes GetIn: the token is detached from the door, placed at the door position with its
    /// rotation reset, its sprite and collider are switched back on, and the pattern returns to
    /// foot.
    /// </summary>
    void GetOut()
    {
        GameObject passengerFinder = BattleMaster.playerToken;
        GameObject vehicleFinder = wheeledGO;
        GameObject exitPoint = FindExitPoint(passengerFinder);
        // DetachChildren unparents every child of the door, not only this token.
        passengerFinder.transform.parent.DetachChildren();
        passengerFinder.transform.position = vehicleFinder.Control().actor.vehicleStuff.primaryDoor.transform.position;
        passengerFinder.transform.rotation = Quaternion.identity;
        Collider2D mainCollider = (passengerFinder.gameObject.Control().sprite.GetComponent<Collider2D>());
        mainCollider.enabled = true;
        passengerFinder.gameObject.Control().sprite.SetActive(true);
        passengerFinder.GetComponent<PrimaryControls>().controlPattern = ControlPattern.foot;

        GameObject FindExitPoint(GameObject passenger)
        {
            GameObject doorway = passenger;

            return doorway;
        }
    }

    /// <summary>
    /// G toggles carrying. With an interact object in range, a crate is grabbed if nothing is
    /// carried and the crate allows carrying; with no interact object, the carried crate is
    /// dropped. A press while both are set does nothing.
    /// </summary>
    void ScanGrabDrop()
    {
        if(Input.GetKeyUp(KeyCode.G))
        {
            if(gameObject.Control().interactObject != null)
            {
                if(gameObject.Control().carriedObject == null && gameObject.Control().interactObject.GetComponent<SupplyBox>() != null && gameObject.Control().interactObject.GetComponent<SupplyBox>().mayCarry == true)
                {
                    GrabObject();
                }
            }
            else if (gameObject.Control().carriedObject != null)
            {
                DropObject();
            }
        }

        void GrabObject()
        {
            gameObject.Control().carriedObject = gameObject.Control().interactObject;
            // The crate takes the sprite's rotation and is parented to the "Sprite/Object Anchor"
            // child, so both names must exist on the token or Find returns null.
            gameObject.Control().interactObject.gameObject.transform.rotation = gameObject.transform.Find("Sprite").gameObject.transform.rotation;
            gameObject.Control().interactObject.gameObject.transform.position = gameObject.transform.Find("Sprite").gameObject.transform.Find("Object Anchor").gameObject.transform.position;
            gameObject.Control().interactObject.gameObject.transform.SetParent(gameObject.transform.Find("Sprite").gameObject.transform.Find("Object Anchor").gameObject.transform);
            // Switching the crate off disables its sensor, collider and physics so it follows the
            // anchor, and it also sets mayCarry to false.
            gameObject.Control().interactObject.GetComponent<SupplyBox>().SetFunctional(false);
            // Clearing interactObject sends the next G press down the drop branch.
            gameObject.Control().interactObject = null;
        }

        void DropObject()
        {
            // The crate is unparented to the scene root and keeps its world position, and its
            // physics and sensor are then restored.
            gameObject.Control().carriedObject.transform.SetParent(null);
            gameObject.Control().carriedObject.GetComponent<SupplyBox>().SetFunctional(true);
            gameObject.Control().carriedObject = null;
        }
    }

    /// <summary>
    /// On foot, rotation and sprint are worked out before the step, so the step uses this frame's
    /// speed. When wheeled, W, S and Space send requests to the vehicle's WheeledControl, and A and
    /// D both call the same CalcSteering with no argument.
    /// </summary>
    void ScanMovement()
    {
        if (controlPattern == ControlPattern.foot)
        {
            CalcRotate();
            CalcSprint();
            CalcStep();
        }
        if(controlPattern == ControlPattern.wheeled)
        {
            if(Input.GetKey(KeyCode.W))
            {
                wheeledGO.GetComponent<WheeledControl>().RequestAccelerate();
            }
            if(Input.GetKey(KeyCode.S))
            {
                wheeledGO.GetComponent<WheeledControl>().RequestReverse();
            }
            if(Input.GetKey(KeyCode.Space))
            {
                wheeledGO.GetComponent<WheeledControl>().RequestBrake();
            }

            if(Input.GetKey(KeyCode.A))
            {
                wheeledGO.GetComponent<WheeledControl>().CalcSteering();
            }
            if(Input.GetKey(KeyCode.D))
            {
                wheeledGO.GetComponent<WheeledControl>().CalcSteering();
            }
        }

        void CalcSprint()
        {
            if(controlPattern == ControlPattern.foot)
            {
                if(Input.GetKey(KeyCode.F))
                {
                    gameObject.Control().actor.sprinting = true;
                }
                else
                {
                    gameObject.Control().actor.sprinting = false;
                }

                if(IsSprinting())
                {
                    // Recomputed every frame from baseSpeed, so holding F with a base speed of 3
                    // gives 6, and releasing F gives 3 again.
                    gameObject.Control().actor.speedModifier = gameObject.Control().actor.baseSpeed * 2;
                } else
                {
                    gameObject.Control().actor.speedModifier = gameObject.Control().actor.baseSpeed;
                }
            }
        }


        void CalcStep()
        {
            if (controlPattern == ControlPattern.foot)
            {
                if (Input.GetKey(KeyCode.W))
                {
                    // Distance is speed times frame time: at a speed of 6 and a 0.02 s frame the
                    // token moves 0.12 units. Keys add up, so W plus D moves along both axes at
                    // once, and Translate works in the token's local space.
                    gameObject.transform.Translate(new Vector3(0, Time.deltaTime * gameObject.Control().actor.speedModifier, 0));
                }
                if (Input.GetKey(KeyCode.S))
                {
                    gameObject.transform.Translate(new Vector3(0, Time.deltaTime * -gameObject.Control().actor.speedModifier, 0));
                }
                if (Input.GetKey(KeyCode.A))
                {
                    gameObject.transform.Translate(new Vector3(Time.deltaTime * -gameObject.Control().actor.speedModifier, 0, 0));
                }
                if (Input.GetKey(KeyCode.D))
                {
                    gameObject.transform.Translate(new Vector3(Time.deltaTime * gameObject.Control().actor.speedModifier, 0, 0));
                }
            }
        }




        void CalcRotate()
        {//On foot rotational calc
            if(controlPattern == ControlPattern.foot)
            {
                // Builds the screen-space vector from the token to the mouse. Atan2 turns it into
                // degrees, with 0 meaning right and 90 meaning up, so a mouse straight above gives
                // 90 plus Rules.rotationAdjust. Only footGO is rotated, not the token.
                Vector3 mousePos = Input.mousePosition;
                mousePos.z = 0;

                // Needs a camera tagged as main; otherwise Camera.main is null.
                var objectPos = Camera.main.WorldToScreenPoint(transform.position);
                mousePos.x = mousePos.x - objectPos.x;
                mousePos.y = mousePos.y - objectPos.y;

                var angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
                angle = angle + Rules.rotationAdjust;

                footGO.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
            }
        }

        bool IsSprinting()
        {
            if (gameObject.Control().actor.sprinting)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Firing only happens in combat scope. Burst and beam weapons request fire on every frame the
    /// left button is held, but only on foot and with nothing carried; semi and indirect weapons
    /// only log the button's release.
    /// </summary>
    void ScanGuns()
    {
        if (Master.staticMaster.currentScope == Master.GameScale.combat)
        {
            if (gameObject.Control().actor.primaryWeapon.fireMode == Weapon.FireType.burst || gameObject.Control().actor.primaryWeapon.fireMode == Weapon.FireType.beam)
            {
                if (Input.GetMouseButton(0) && controlPattern == ControlPattern.foot && gameObject.Control().carriedObject == null)
                {
                    Debug.Log("Mouse 0 clicked, requesting fire");
                    fireControl.GetComponent<FireControl>().RequestFire();
                }
            }

            if ((gameObject.Control().actor.primaryWeapon.fireMode == Weapon.FireType.semi || gameObject.Control().actor.primaryWeapon.fireMode == Weapon.FireType.indirect))
            {
                if (Input.GetMouseButtonUp(0))
                {
                    Debug.Log("Mouse 0 released");
                }
            }
        }
    }


    /// <summary>
    /// Q cycles weapons and R passes this token's Control() data to FireControl for a reload, both
    /// only on foot.
    /// </summary>
    void ScanSwitchGun()
    {
        //Weapon Switching
        if(Input.GetKeyUp(KeyCode.Q) && controlPattern == ControlPattern.foot)
        {
            gameObject.Control().actor.CycleWeapons();
            Debug.Log("Player switching weapons");
        }

        //Reloading
        if(Input.GetKeyUp(KeyCode.R) && controlPattern == ControlPattern.foot)
        {
            Debug.Log("Reload requested");
            fireControl.GetComponent<FireControl>().Reload(gameObject.Control());
        }
    }

    void ScanTacticalPause()
    {
        // Space also brakes in wheeled mode, so the toggle is limited to foot. Each press flips
        // tacticalPause and sets the time scale to 0 or 1 to match.
        if(Input.GetKeyDown(KeyCode.Space) && controlPattern == ControlPattern.foot)
        {
            if(TacticalMode.tacticalPause == true)
            {
                TacticalMode.tacticalPause = false;
                Time.timeScale = 1.0f;
            }
            else
            {
                TacticalMode.tacticalPause = true;
                Time.timeScale = 0.0f;
            }
        }
    }

}
