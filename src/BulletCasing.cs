/*
 * Destroys its own GameObject after 30 seconds of scaled game time.
 */
using UnityEngine;

public class BulletCasing : MonoBehaviour
{
    private float timer = 30f;

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Object.Destroy(gameObject);
        }
    }
}
