/*
 * Each frame shows the "[e] to use" label while the player token's MonoControl has an
 * interactObject, set by trigger sensors, and hides it otherwise.
 */
using TMPro;
using UnityEngine;

public class ContextPromptUI : MonoBehaviour
{
    public GameObject interactObject;
    public GameObject textLabel;
    public TextMeshProUGUI captionText;

    private void Update()
    {
        ScanForObject();
    }
    private void ScanForObject()
    {
        if (BattleMaster.playerToken.Control().interactObject != null)
        {
            captionText.text = "[e] to use";
            textLabel.Activate();
        }
        else textLabel.SetActive(false);
    }
}
