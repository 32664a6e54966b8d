using UnityEngine;

public class Unguided : MonoBehaviour
{
    public Weapon hostWeapon;
    public CombatEntity shooter;
    public Vector2 origin;

    // Update is called once per frame
    void Update()
    {
        FlyForward();
        Deteriorate();
    }

    void Start()
    {
        // Start runs before the first Update, so range is measured from the spawn point.
        origin = gameObject.transform.position;
    }

    void FlyForward()
    {//per-frame movement, as each UGBullet is manifested as a GameObject
        // Moves along its own up axis, so the spawn rotation sets the direction. A velocity of 20
        // at 0.02 s per frame covers 0.4 units.
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * hostWeapon.velocity, 0));
    }

    void Deteriorate()
    {//If a round flies further than its listed gun range, delete it, so things aren't calculated up to infinity
        // origin widens with z 0, so any z on the round adds to the distance.
        if (Vector3.Distance(origin, gameObject.transform.position) >= hostWeapon.range)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        //Only able to check if collided unit belongs to the same faction as the shooter.
        if (collision.gameObject.transform.parent.gameObject.Control().actor.factionOwnerName != shooter.factionOwnerName)
        {
            Debug.LogWarning("Hit: " + collision.name);
            if (collision.gameObject.transform.parent.gameObject.Control().actor.archetype == CombatEntity.EntityArchetype.CoverObject)
            {
                Debug.Log("Struck cover");
                // The int Range gives 0–99. With coverMitigationChance 0.25, rolls 26–99 (74 in
                // 100) pass through.
                if (Random.Range(0, 100) > (Indexes.coverMitigationChance * 100))
                {
                    Debug.Log("Skipping through cover");
                    // Ignoring this collider pair lets the round cross the cover without
                    // triggering it again.
                    Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), collision.gameObject.GetComponent<Collider2D>());
                }
                else
                {
                    Debug.Log("Round stopped by cover");
                    collision.gameObject.transform.parent.gameObject.Control().actor.GetHit(hostWeapon, shooter);
                    Destroy(gameObject);
                }
            }
            else
            {
                collision.gameObject.transform.parent.gameObject.Control().actor.GetHit(hostWeapon, shooter);
                Destroy(gameObject);
            }
        }

        //Vehicle passenger frag protection
        if (collision.gameObject.transform.parent.gameObject.Control().actor.factionOwnerName == shooter.factionOwnerName)
        {
            // Only same-faction entities with vehicleStuff absorb the round; other friendly
            // colliders let it fly on.
            if (collision.gameObject.transform.parent.gameObject.Control().actor.vehicleStuff != null)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
    }
}
