using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the office from text grids where each character is one tile. Rows are reversed so the
/// last line of the file becomes row zero, the lowest z.
/// </summary>
public class Level : MonoBehaviour
{
    //Level variables
    public int m_LevelWidth;
    public int m_LevelHeight;

    //Reference to the level data text assets
    public TextAsset m_LevelData;
    public TextAsset m_LevelDecorations;
    public TextAsset m_LevelLights;

    //References to the level objects
    [Header("Level Objects")]
    public GameObject LeftWall;
    public GameObject RightWall;
    public GameObject BottomWall;
    public GameObject TopWall;
    public GameObject CornerBL;
    public GameObject CornerBR;
    public GameObject CornerTL;
    public GameObject CornerTR;
    public GameObject Floor;
    public GameObject SingleHorizontalCorridor;
    public GameObject SingleVerticalCorridor;

    //string used to store level data in a string before array
    string currentLevelData;
    public string[] LevelArray;

    //References to the prop prefabs
    public GameObject m_PropParent;
    public GameObject m_WorkstationPrefab;
    public GameObject m_PlantPrefab;
    public GameObject m_LightPrefab;

    //Code for the stock spawners
    [Header("Spawning properties")]
    public TextAsset m_LevelSpawnerLocations;
    public GameObject m_StockSpawnerParent;
    public GameObject m_StockSpawnerPrefab;
    public GameObject m_StockParent;

    public GameObject m_PhoneParent;
    public GameObject m_PhonePrefab;
    public List<GameObject> m_PhoneList;

    public KeyMaster m_KeyMasterRef;
    public StockMarket m_StockMarketRef;

    // Start is called before the first frame update
    void Start()
    {
        //Spawn the level and decorations
        CreateLevelBase(m_LevelData);
        CreateLevelLights(m_LevelLights);
        CreateLevelDecorations(m_LevelDecorations);

        //Create the spawners for the stock names
        CreateStockSpawners(m_LevelSpawnerLocations);

        //Double the size of the level for lovely pixelated look
        transform.localScale = Vector3.one * 2;
    }

    /// <summary>
    /// Reverses the characters of a string.
    /// </summary>
    string ReverseString(string _s)
    {
        char[] _charArray = _s.ToCharArray();
        System.Array.Reverse(_charArray);
        return new string(_charArray);
    }

    public void ResetPhones()
    {
        for (int _i = 0; _i < m_PhoneList.Count; _i++)
        {
            m_PhoneList[_i].SetActive(true);
        }
    }

    /// <summary>
    /// Clears every stock under the stock parent and then spawns a fresh set. Destroy only takes
    /// effect at the end of the frame, so the child count stays fixed during the loop.
    /// </summary>
    public void RespawnStocks()
    {
        for (int _i = 0; _i < m_StockParent.transform.childCount; _i++)
        {
            Destroy(m_StockParent.transform.GetChild(_i).gameObject);
        }

        m_StockSpawnerParent.GetComponent<StockSpawner>().SpawnURLs();
    }

    /// <summary>
    /// Each line must hold at least m_LevelWidth characters and the file must hold at least
    /// m_LevelHeight lines, or indexing throws. A trailing newline adds an empty line that becomes
    /// row zero after the reverse.
    /// </summary>
    void CreateLevelBase(TextAsset _LevelData)
    {
        //Store Datafile in new string
        currentLevelData = _LevelData.text;

        //Create string array with new lines creating seperate strings
        LevelArray = currentLevelData.Split('\n');

        //Reverse the array of strings
        System.Array.Reverse(LevelArray);

        //Loop through based on the level height
        for (int _i = 0; _i < m_LevelWidth; _i++)
        {
            // The character is read from row _j and column _i, so x is the column and z is the
            // row.
            for (int _j = 0; _j < m_LevelHeight; _j++)
            {
                //Loop through each string and check the value based on the position
                switch (LevelArray[_j][_i])
                {
                    //Based on the value of the character, spawn the corresponding object at the coords provided
                    case 'l':
                        // Base tiles are placed at whole-unit positions under this transform, so
                        // the scale set in Start applies to them.
                        Instantiate(LeftWall, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case 'r':
                        Instantiate(RightWall, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case 'o':
                        Instantiate(Floor, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case 'd':
                        Instantiate(BottomWall, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case 'u':
                        Instantiate(TopWall, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;

                    //Horrifyingly designed but also neccessary to support the visual integrity of the cityscape, spawn the sections of flooring and walls where roads should cover them up
                    case 'h':
                        Instantiate(SingleHorizontalCorridor, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case 'v':
                        Instantiate(SingleVerticalCorridor, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case '1':
                        Instantiate(CornerBL, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case '2':
                        Instantiate(CornerBR, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case '3':
                        Instantiate(CornerTL, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    case '4':
                        Instantiate(CornerTR, new Vector3(_i, 0, _j), Quaternion.identity, transform);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void CreateLevelDecorations(TextAsset _LevelData)
    {

        //Store Datafile in new string
        currentLevelData = _LevelData.text;

        //Create string array with new lines creating seperate strings
        LevelArray = currentLevelData.Split('\n');

        //Reverse the array of strings
        System.Array.Reverse(LevelArray);

        //Loop through based on the level height
        for (int _i = 0; _i < m_LevelWidth; _i++)
        {
            for (int _j = 0; _j < m_LevelHeight; _j++)
            {
                //Loop through each string and check the value based on the position
                switch (LevelArray[_j][_i])
                {
                    case 'w':
                        // Workstations go under the prop parent at twice the grid index, keeping
                        // the prop parent's height. For example, cell (3, 4) lands at x 6, z 8.
                        Instantiate(m_WorkstationPrefab, new Vector3(_i*2, m_PropParent.transform.position.y, _j * 2), Quaternion.identity, m_PropParent.transform);
                        break;
                    default:
                        break;
                }
            }
        }
    }


    void CreateLevelLights(TextAsset _LevelData)
    {

        //Store Datafile in new string
        currentLevelData = _LevelData.text;

        //Create string array with new lines creating seperate strings
        LevelArray = currentLevelData.Split('\n');

        //Reverse the array of strings
        System.Array.Reverse(LevelArray);

        //Loop through based on the level height
        for (int _i = 0; _i < m_LevelWidth; _i++)
        {
            for (int _j = 0; _j < m_LevelHeight; _j++)
            {
                //Loop through each string and check the value based on the position
                switch (LevelArray[_j][_i])
                {
                    case 'm':
                        // Lights hang at a fixed height of 1.8 at twice the grid spacing.
                        Instantiate(m_LightPrefab, new Vector3(_i * 2, 1.8f, _j * 2), Quaternion.identity, m_PropParent.transform);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 'p' places a phone and 's' places a stock spawner. Phones get the shared KeyMaster and
    /// StockMarket because prefabs cannot hold scene references.
    /// </summary>
    void CreateStockSpawners(TextAsset _SpawnerLocations)
    {
        //Store Datafile in new string
        currentLevelData = _SpawnerLocations.text;

        //Create string array with new lines creating seperate strings
        LevelArray = currentLevelData.Split('\n');

        //Reverse the array of strings
        System.Array.Reverse(LevelArray);

        //Loop through based on the level height
        for (int _i = 0; _i < m_LevelWidth; _i++)
        {
            for (int _j = 0; _j < m_LevelHeight; _j++)
            {
                //Loop through each string and check the value based on the position
                char _spawner = LevelArray[_j][_i];
                GameObject newObj = null;

                switch (_spawner)
                {
                    case 'p':
                        newObj = Instantiate(m_PhonePrefab, new Vector3(_i * 2, 0.75f, _j * 2), Quaternion.identity, m_PhoneParent.transform);

                        SellInteract sellInteract = newObj.GetComponent<SellInteract>();
                        sellInteract.m_keyMaster = m_KeyMasterRef;
                        sellInteract.m_stockMarket = m_StockMarketRef;
                        m_PhoneList.Add(newObj);
                        break;
                    case 's':
                        newObj = Instantiate(m_StockSpawnerPrefab, new Vector3(_i * 2, 0.75f, _j * 2), Quaternion.identity, m_StockSpawnerParent.transform);
                        // Every spawner must be registered before SpawnURLs runs below.
                        m_StockSpawnerParent.GetComponent<StockSpawner>().SpawnLocations.Add(newObj);
                        break;
                }
            }
        }

        m_StockSpawnerParent.GetComponent<StockSpawner>().SpawnURLs();
    }

    private void Update()
    {
        // F12 resets the day's phones and stocks.
        if (Input.GetKeyDown(KeyCode.F12))
        {
            ResetPhones();
            RespawnStocks();
        }
    }


}
