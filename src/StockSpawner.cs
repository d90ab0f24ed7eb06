/*
 * Places a URL pickup at each spawn location with a random name and its matching scalar from two
 * parallel tables, a random quantity, and a one-in-ten chance of becoming an anti-stock with a
 * different material. GetScalar looks a name up in the same tables.
 */
using System.Collections.Generic;
using UnityEngine;

public class StockSpawner : MonoBehaviour
{
    public GameObject URLPrefab;

    public int m_MinSpawnQuantity = 1;
    public int m_MaxSpawnQuantity = 10;

    public List<GameObject> SpawnLocations;

    [SerializeField]
    private Material m_scamMat;
    public Level m_LevelRef;

    // Start is called before the first frame update
    void Start()
    {
    }

    public static string[] URLNames = new string[]{ "www.pets.com","www.webvan.com","www.boo.com","www.etoys.com"
                                                    ,"www.geocities.com","www.go.com","www.flooz.com","www.drkoop.com"
                                                    ,"www.kozmo.com","www.garden.com"
                                                    ,"www.altavista.com","www.startups.com"};

    /// <summary>
    /// Index-aligned with URLNames: the value at i belongs to the name at i, so both arrays must
    /// keep the same length and order.
    /// </summary>
    public static float[] URLValues = new float[] { 0.8f, 1.1f, 1.3f, 2f,
                                                    1.7f, 1.1f, 0.6f, 0.2f,
                                                    1.9f, 1.25f,
                                                    1f,0.19f};


    public static float GetScalar(string _name)
    {
        // Names not in the table get a scalar of 1; the first match wins.
        float toReturn = 1;

        for (int i = 0; i < URLNames.Length; i++)
        {
            if (URLNames[i] == _name)
            {
                toReturn = URLValues[i];
                break;
            }
        }

        return toReturn;
    }

    public void SpawnURLs()
    {
        for (int i = 0; i < SpawnLocations.Count; i++)
        {
            var go = Instantiate(URLPrefab);
            go.transform.position = SpawnLocations[i].transform.position;
            go.transform.parent = m_LevelRef.m_StockParent.transform;
            // The integer Random.Range excludes its upper bound, so every table entry can be
            // picked and the quantity runs from the minimum to one below the maximum (1 to 9 by
            // default).
            int index = Random.Range(0, URLNames.Length);
            var urlPickup = go.GetComponent<URLPickUp>();
            urlPickup.m_name = URLNames[index];
            urlPickup.m_URLScalar = URLValues[index];
            urlPickup.m_number = Random.Range(m_MinSpawnQuantity, m_MaxSpawnQuantity);
            if (Random.value < 0.1f)
            {
                //set as antistock
                urlPickup.m_AntiStock = true;

                // The prefab needs at least two children with a Renderer, plus a URLPickUp on its
                // root.
                urlPickup.transform.GetChild(0).GetComponent<Renderer>().material = m_scamMat;
                urlPickup.transform.GetChild(1).GetComponent<Renderer>().material = m_scamMat;
            }
        }
    }

    private void Update()
    {
        
    }
}
