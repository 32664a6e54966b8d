/*
 * Moves the camera each frame to follow the player token, either snapping onto it or gliding back
 * once it strays too far. It also updates the player-reticle midpoint in combat, toggles a sight
 * lock on the T key and zooms with the scroll wheel. The player reference comes from Master,
 * refreshed on enable and whenever Common.CameraAnchorRequest fires. The loose follow reads
 * BattleMaster.playerToken in combat or the object named Player on the planet map instead.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public enum FollowPattern { Tight, Loose, Lock };
    public FollowPattern following = FollowPattern.Loose;

    public GameObject playerToken;
    public GameObject reticleToken;
    public GameObject midpointToken;

    public float outerCircle = 3f;
    public float innerCircle = 1f;

    public float cameraScootBase = 4f;
    public float cameraScootMultiplier = 1f;

    Camera cam;

    public Vector3 midpoint;
    public Vector3 anchorPoint;

    public bool sightLock = false;

    private bool debugLogging = true;

    private void OnEnable()
    {
        if (debugLogging)
        {
            Debug.Log("Camera enabled...");
        }
        cam = Camera.main;
        // Subscribed on enable and removed in OnDisable, so a disabled camera stops answering
        // anchor requests.
        Common.CameraAnchorRequest += FindAnchors;
        FindAnchors();
    }

    private void OnDisable()
    {
        Common.CameraAnchorRequest -= FindAnchors;
    }

    void Update()
    {
        FollowLogic();
        if (Master.Scale == Master.GameScale.combat)
        {
            midpoint = CalcMidpoint();
        }
        SnapTo();
        Zoom();
    }

    void FindAnchors()
    {
        if (debugLogging)
        {
            Debug.Log("Camera seeking anchor...");
        }

        playerToken = Master.staticMaster.playerToken;
      
        if (debugLogging)
        {
            Debug.Log("Camera found anchor successfully");
        }
    }

    Vector3 CalcMidpoint()
    {
        Vector3 playerPos = BattleMaster.playerToken.gameObject.transform.position;
        Vector3 reticlePos = reticleToken.gameObject.transform.position;

        float dX;
        float dY;

        dX = (playerPos.x + reticlePos.x) / 2;
        dY = (playerPos.y + reticlePos.y) / 2;

        // Halfway point: player (0,0) and reticle (4,2) give (2,1,-1).
        return new Vector3(dX, dY, -1);
    }

    void FollowLogic()
    {
        if (following == FollowPattern.Tight)
        {
            FollowTight();
        }
        else if (following == FollowPattern.Loose)
        {
            FollowLoose();
        }
        else
        {
            // Lock follows the same way as Tight.
            FollowTight();
        }
    }

    void FollowTight()
    {
        Vector3 camPos = new Vector3(playerToken.transform.position.x, playerToken.transform.position.y, -1);
        gameObject.transform.position = camPos;
        cam.gameObject.transform.position = camPos;
    }

    void FollowLoose()
    {
        if (Master.Scale == Master.GameScale.combat)
        {
            anchorPoint = BattleMaster.playerToken.transform.position;
        }
        else if (Master.Scale == Master.GameScale.planet)
        {
            // At any other scale the anchor keeps its last value.
            anchorPoint = GameObject.Find("Player").gameObject.transform.position;
        }

        float xDelta;
        float yDelta;

        xDelta = anchorPoint.x - gameObject.transform.position.x;
        yDelta = anchorPoint.y - gameObject.transform.position.y;

        Vector3 startPoint = anchorPoint;
        Vector3 direction = gameObject.transform.position;
        
        if (!sightLock)
        {
            // Either axis drifting outerCircle or more triggers a glide; with the default 3, a
            // player 3.5 right of the camera starts one. Both checks can fire in one frame, e.g.
            // at x +4 and y -4, giving two glide steps.
            if ((xDelta >= outerCircle) | (yDelta >= outerCircle))
            {
                GlideReturn();
            }
            if ((xDelta <= -outerCircle) | (yDelta <= -outerCircle))
            {
                GlideReturn();
            }
        }
    }

    void GlideReturn()
    {
        Vector3 playerPosition = playerToken.transform.position;
        Vector3 cameraPosition = transform.position;

        playerPosition.x = playerPosition.x - cameraPosition.x;
        playerPosition.y = playerPosition.y - cameraPosition.y;
        playerPosition.z = 0f;

        float rotationAngle = Mathf.Atan2(playerPosition.y, playerPosition.x) * Mathf.Rad2Deg;
        // Aims this object's local up at the player, with the same -90 adjust as Rules.RotateTo.
        rotationAngle += Rules.rotationAdjust;

        gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, rotationAngle));
        float currentScoot = cameraScootBase * cameraScootMultiplier;
        // Steps at base times multiplier, 4 units per second by default, then carries the main
        // camera along; only the position is copied, not the rotation.
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * currentScoot, 0));
        cam.gameObject.transform.position = gameObject.transform.position;

    }

    void SnapReturn()
    {
        Vector3 camPos = new Vector3(playerToken.transform.position.x, playerToken.transform.position.y, -1);
        // Only this object moves; the main camera is not moved here.
        gameObject.transform.position = camPos;
    }

    void SnapTo()
    {
        if (Input.GetKeyUp(KeyCode.T))
        {
            if (sightLock)
            {
                sightLock = false;
                SnapReturn();
            }
            else if (!sightLock)
            {
                Vector3 mousePos = Input.mousePosition;
                Vector3 hitSpot = Camera.main.ScreenToWorldPoint(mousePos);
                // Locking moves this object to the world point under the mouse; while locked,
                // loose following never glides.
                gameObject.transform.position = hitSpot;
                sightLock = true;
            }
        }
    }

    void Zoom()
    {
        if (Input.mouseScrollDelta.y != 0)
        {
            // Scrolling down zooms out one step up to size 10, and scrolling up by 1 or more zooms
            // in down to size 1; a positive delta below 1 changes nothing.
            if ((Input.mouseScrollDelta.y <= 0) && (cam.orthographicSize < 10))
            {
                short zoomAmount = 1;
                cam.orthographicSize += zoomAmount;
            }
            else if ((Input.mouseScrollDelta.y >= 1) && (cam.orthographicSize > 1))
            {
                short zoomAmount = -1;
                cam.orthographicSize += zoomAmount;
            }
        }
    }
}
