/*
 * Runs a combatant's weapon timing. RequestFire checks a cooldown and a reload flag, Fire spends
 * one round and sets the cooldown, and Reload tops up the magazine from reserves. Update counts
 * both timers down each frame, clears isReloading once the reload delay has passed and reduces
 * recoil on the cached weapon. Rounds move at the start of a reload; the delay only blocks firing
 * afterwards.
 */
using UnityEngine;

public class FireControl : MonoBehaviour
{
    public MonoControl control;
    CombatEntity shooter;
    Weapon hostWeapon;
    public float firingTimer;
    public float magazineReloadTimer;
    public float recoilRecoveryTimer;

    /// <summary>
    /// Caches the weapon at start; RequestFire and Reload refresh it in case the weapon was cycled.
    /// </summary>
    private void Start()
    {
        control = gameObject.Control();
        shooter = gameObject.Control().actor;
        hostWeapon = gameObject.Control().actor.primaryWeapon;
        firingTimer = 0f;
        magazineReloadTimer = 0f;
    }

    private void Update()
    {
        // Timers keep counting below zero; only their comparisons with 0 matter.
        firingTimer -= Time.deltaTime;
        magazineReloadTimer -= Time.deltaTime;
        if (magazineReloadTimer <= 0f) hostWeapon.isReloading = false;
        // recoil
        if (hostWeapon.currentRecoil > 0f)
        {
            // Recoil falls by recoilRecoveryRate per second, so the rifle's 0.025 per shot clears
            // in 0.1 s at 0.25 per second.
            hostWeapon.currentRecoil -= hostWeapon.recoilRecoveryRate * Time.deltaTime;

        }
    }
    /// <summary>
    /// Main fire control function. Checks to see if the weapon belonging to the host can be fired, and calls actual firing function Fire().
    /// </summary>
    public void RequestFire()
    {
        shooter = control.actor;
        hostWeapon = shooter.primaryWeapon;
        // A time scale of zero, as when paused, blocks firing entirely.
        if (Time.timeScale != 0)
        {
            Debug.Log("Requesting fire: " + hostWeapon.weaponName);
            if (firingTimer <= 0 && (hostWeapon.isReloading is false))
            {
                Fire(hostWeapon, control);
            }
            else Debug.Log("Waiting...");
        }
    }
    private void Fire(Weapon hostWeapon, MonoControl controlIn)
    {
        Debug.Log("Firing");
        if (hostWeapon.magazineRounds > 0)
        {
            switch (hostWeapon.fireMode)
            {
                case Weapon.FireType.single:
                // Single and burst share one path: each call fires one bullet, and shotsPerBurst
                // is not read here.
                case Weapon.FireType.burst:
                    BattleMaster.BuildBullet(hostWeapon, controlIn.gameObject);
                    hostWeapon.magazineRounds--;
                    // fireRate is the number of seconds until the next shot: 0.8 for the pistol
                    // and 0.05 for the rifle.
                    firingTimer = hostWeapon.fireRate;
                    hostWeapon.currentRecoil += hostWeapon.recoilPerShot;
                    break;
                case Weapon.FireType.beam:
                    BattleMaster.BuildBeam(hostWeapon, controlIn.gameObject);
                    hostWeapon.magazineRounds--;
                    firingTimer = hostWeapon.fireRate;
                    // ignore recoil
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogWarning("Auto-reload");
            // An empty magazine starts a reload instead, so this request fires nothing.
            Reload(gameObject.Control());
        }
    }



    /// <summary>
    /// Reload function for player and player combatants. 
    /// </summary>
    public void Reload(MonoControl shooter)
    {
        hostWeapon = shooter.actor.primaryWeapon;
        // These two checks gate the reload below: the magazine must have room and the reserves
        // must hold rounds; if either fails, nothing changes.
        bool NonfullMagazine()
        {
            Debug.Log("Counting rounds");
            if (hostWeapon.magazineRounds < hostWeapon.magazineCap)
            {
                Debug.Log("Weapon confirms rounds missing in magazine");
                return true;
            }
            else
            {
                Debug.Log("No missing rounds, reload not necessary");
                return false;
            }
        }
        bool UnusedRounds()
        {
            Debug.Log("Searching for reserve ammo");
            if (hostWeapon.reserveRounds > 0)
            {
                Debug.Log("Reserve ammo found");
                return true;
            }
            else
            {
                Debug.Log("No ammo reserves remaining");
                return false;
            }
        }

        // check for ammo before activating reload process

        if (NonfullMagazine() is true && UnusedRounds() is true)
        {
            Debug.Log("Reload request confirmed, reloading");

            // Moves one round at a time until the magazine is full or reserves run out. A pistol
            // at 10 of 15 with 45 spare ends at 15 and 40; with 3 spare it ends at 13 and 0.
            for (short i = hostWeapon.magazineRounds; i < hostWeapon.magazineCap && hostWeapon.reserveRounds > 0; i++)
            {
                hostWeapon.reserveRounds -= 1;
                hostWeapon.magazineRounds += 1;
            }
            hostWeapon.isReloading = true;
            magazineReloadTimer = hostWeapon.magazineReloadDelay;
        }
    }
}
