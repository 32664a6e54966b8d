/*
 * Scene-wide singleton that freezes time in Awake, sets up the chosen game scale in Start, then
 * releases time. In planet scope, Start either generates a planet and writes a new save, or loads
 * the existing save, then places the player token and parents the map camera to it. Escape opens
 * the pause menu and sets pauseMenuRunning, which stops Master reacting to Escape again until
 * InGameMenu clears the flag on resume.
 */
using UnityEngine;

public class Master : MonoBehaviour
{
    public CombatEntity playerCharacter = new CombatEntity();
    private bool debugLogging = true;
    public static Master staticMaster;

    public GameObject fieldControl;
    public GameObject battleMaster;
    public GameObject campaignMaster;
    public GameObject playerToken;
    public GameObject mapCamera;
    public GameObject menu;
    public IO dataStream;

    public SaveData saveFile;


    public enum GameScale
    {
        space,
        planet,
        combat
    }
    public GameScale currentScope;
    public bool pauseMenuRunning = false;

    void Awake()
    {
        if(debugLogging)
        {
            Debug.Log("Master waking, freezing time...");
        }

        // Time stays frozen from here until the end of Start, so scaled-time updates elsewhere do
        // not advance while the board and save are being set up.
        Time.timeScale = 0.0f;
        // Other scripts reach Master through this static field, so it is assigned in Awake, before
        // any Start method can read it.
        staticMaster = this;

        Indexes.BuildStuff();
    }

    private void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape) && pauseMenuRunning == false)
        {
            ActivateMenu();
        }
    }

    void Start()
    {
        dataStream = new IO();

        bool freshGame = false;

        if (debugLogging)
        {
            Debug.Log("Master starting");
        }
        if(currentScope == GameScale.combat)
        {//Starts a battle
            battleMaster.SetActive(true);
        }
        if(currentScope == GameScale.planet)
        {//Starts out on a tactical map
            // With no save on disk, a planet is generated and a new save is written; otherwise the
            // save is loaded and only the tiles are instantiated, with no generation step.
            if(dataStream.FilesExist() == false)
            {
                if(debugLogging)
                {
                    Debug.Log("No save file detected, generating a planet");
                }
                BoardControl.staticBoardControl.GeneratePlanetaryRegion();
                BoardControl.staticBoardControl.InstantiatePlanetaryTiles();

                if (debugLogging)
                {
                    Debug.Log("Creating save file...");
                }
                SaveData freshFile = new SaveData();

                freshFile.campaignMaster = new CampaignMaster();
                freshFile.campaignMaster.playerFaction = new Faction();
                freshFile.campaignMaster.playerFaction.factionLeader = new NamedCharacter();
                freshFile.campaignMaster.playerParty = new CampaignParty();
                // The party leader is whatever playerCharacter the new CampaignMaster already
                // holds.
                freshFile.campaignMaster.playerParty.partyLeader = freshFile.campaignMaster.playerCharacter;
                freshFile.campaignMaster.activeSystem = BoardControl.staticBoardControl.starSystem;

                // IO.Save reads Master.staticMaster.saveFile, so the new file must be stored here
                // before Save is called.
                staticMaster.saveFile = freshFile;

                if(freshGame == false)
                {
                    dataStream.Save();
                }
                if (debugLogging)
                {
                    Debug.Log("Save file created");
                }
            }

            else { 
                if(debugLogging)
                {
                    Debug.Log("Found save file, loading data...");
                }
                dataStream.Load();
                BoardControl.staticBoardControl.InstantiatePlanetaryTiles();
            }

            // Runs after both branches, so the token is placed whether the planet was generated or
            // loaded.
            BoardControl.InstantiatePlayerToken();
            SetCamera();
        }
        Time.timeScale = 1.0f;
        
        if (debugLogging)
        {
            Debug.Log("Master started, releasing time");
        }
    }

    void ActivateMenu()
    {
        pauseMenuRunning = true;
        // A time scale of zero stops PrimaryControls from scanning movement, weapons and
        // interaction until the menu resets it.
        Time.timeScale = 0.0f;
        menu.Activate();
    }

    void SetCamera()
    {
        // Expects an object named "Player" to exist, which is why this runs after
        // InstantiatePlayerToken; if none exists, Find returns null and the next access throws.
        Transform childTarget = GameObject.Find("Player").gameObject.transform;
        mapCamera.transform.SetParent(childTarget);
        Vector3 childPosition = childTarget.position;
        // The camera copies the player's x and y but sits at z -1, in front of the 2D scene, and
        // stays attached as the player's child afterwards.
        mapCamera.transform.position = new Vector3(childPosition.x, childPosition.y, -1);
        mapCamera.SetActive(true);
    }

    #region gameState
    public static void SetScale(GameScale scale)
    {
        staticMaster.currentScope = scale;
    }

    public static GameScale GetScale()
    {
        return staticMaster.currentScope;
    }

    public static GameScale Scale
    {
        get 
        {
            return staticMaster.currentScope;
        }
        // Assignments through Scale are discarded; SetScale is the way to change currentScope.
        set { } //Absolutely need to ignore assignments through this property, so we just define that.
    }
    #endregion

}

/*MASTER NOTES
 * 
 * mapCamera gets activated by Master, and follows the player currently.
 * 
 */
