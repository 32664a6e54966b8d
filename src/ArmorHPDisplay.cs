using UnityEngine;
using TMPro;

public class ArmorHPDisplay : MonoBehaviour
{
    public TextMeshProUGUI armorReadout; //Top line
    public TextMeshProUGUI hpReadout; //Bottom line
    public GameObject playerToken;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        // The token is read once, on enable, from BattleMaster. Update expects it to be set by
        // then.
        playerToken = BattleMaster.playerToken;
    }

    void OnDisable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Index 0 is printed before the slash and index 1 after it, for example "HP: 40/100".
        string armorString = playerToken.Control().actor.armor.durability[0].ToString() + "/" + playerToken.Control().actor.armor.durability[1].ToString();
        string hpString = playerToken.Control().actor.hp[0].ToString() + "/" + playerToken.Control().actor.hp[1].ToString();
        armorReadout.text = "Armor: " + armorString;
        hpReadout.text = "HP: " + hpString;
    }
}
