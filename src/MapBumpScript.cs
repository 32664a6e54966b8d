using UnityEngine;

public class MapBumpScript : MonoBehaviour
{
    Collider2D colliderToDisable;
    /// <summary>
    /// Seconds the collider stays off after DisableCollider.
    /// </summary>
    float disableDuration = 2.0f;
    float disableStartTime;
    bool isColliderDisabled = false;

    void Start()
    {
        colliderToDisable = GetComponent<Collider2D>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Collision on MonoControl: " + gameObject.name);

        // Any trigger contact on the map starts combat.
        DebugSceneHandler.RequestLoad("CombatScene");
    }

    void Update()
    {
        // Check if the collider is disabled and the disable duration has passed
        if (isColliderDisabled && Time.time >= disableStartTime + disableDuration)
        {
            colliderToDisable.enabled = true;
            isColliderDisabled = false;
        }
    }

    // Method to disable the collider for the set duration
    public void DisableCollider()
    {
        colliderToDisable.enabled = false;
        isColliderDisabled = true;
        disableStartTime = Time.time;
    }
}
