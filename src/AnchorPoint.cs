using UnityEngine;

/// <summary>
/// Holds the host, distance and angle values; Update does nothing with them.
/// </summary>
public class AnchorPoint : MonoBehaviour
{
    public GameObject host;
    public float distance;
    public float angle = 45f;

    // Update is called once per frame
    void Update()
    {
        
    }
}
