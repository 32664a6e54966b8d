using UnityEngine;

public class TacticalMode : MonoBehaviour
{
    public static bool tacticalMode = false;
    /// <summary>
    /// Static, so PrimaryControls and the pause panel share one flag without a reference to this
    /// component.
    /// </summary>
    public static bool tacticalPause = false;
    public static TacticalMode staticTactics;
    // Start is called before the first frame update
    void Start()
    {
        staticTactics = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
