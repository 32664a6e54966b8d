using TMPro;
using UnityEngine;

public class TimeDebugger : MonoBehaviour
{
    public TextMeshProUGUI timeDisplay;
    public TextMeshProUGUI weaponReload;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeDisplay.text = Time.deltaTime.ToString();
        // Searches for Player every frame. Both readouts show raw numbers; deltaTime is in
        // seconds.
        weaponReload.text = GameObject.Find("Player").Control().GetComponent<FireControl>().firingTimer.ToString();
    }
}
