/*
 * Shows hidingPanel while TacticalMode.tacticalPause is set and hides it otherwise, checking the
 * static flag every frame because nothing notifies this panel.
 */
using UnityEngine;

public class TacticalPauseScreenPanel : MonoBehaviour
{
    public GameObject hidingPanel;

    // Update is called once per frame
    void Update()
    {
        if(TacticalMode.tacticalPause == true)
        {
            hidingPanel.SetActive(true);
        }
        else
        {
            hidingPanel.SetActive(false);
        }
    }
}
