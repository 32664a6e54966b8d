/*
 * Builds a fresh star system on Start and shows it: one copy of planetObject per planet, placed at
 * its location with z 0, colored from a four-color list and scaled by a roll. The system is kept
 * only in this component.
 */
using UnityEngine;

public class SolarHandler : MonoBehaviour
{
    SolarSystem localSystem;
    readonly Color[] colorsList = { Color.red, Color.blue, Color.green, Color.cyan };

    public GameObject planetObject;


    // Start is called before the first frame update
    void Start()
    {
        BuildSystem();
        RenderSystem();
    }

    void BuildSystem()
    {
        localSystem = new SolarSystem();
        localSystem.planetsList = MapBuilder.BuildSystem();
    }

    void RenderSystem()
    {
        foreach(Planet eachPlanet in localSystem.planetsList)
        {
            GameObject newPlanet = Instantiate(planetObject);
            newPlanet.transform.position = BoardControl.VectorFromAddress(eachPlanet.planetLoc);

            SetColor(newPlanet);
            ScalePlanet(newPlanet);
            newPlanet.Activate();
        }
    }

    void SetColor(GameObject objectIn)
    {
        objectIn.GetComponent<SpriteRenderer>().material.color = colorsList.RandomThing();
    }

    void ScalePlanet(GameObject objectIn)
    {
        float randomizer = Common.Roll(0, 5);
        Vector3 scalar = new Vector3(randomizer, randomizer, randomizer);
        // The same rolled value scales all three axes, keeping the planet's proportions.
        objectIn.transform.localScale = scalar;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
