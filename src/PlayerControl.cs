/*
 * Acts as the central player component. On start it finds PlayerMove and the child MouseLook, then
 * places the player at a random spawn point. Each frame, Escape quits; while the player is active,
 * F9 moves them to a new spawn and Fire1 looks for an Interactable just ahead. Dialogs and day
 * transitions call SetActive to turn movement and look off and on. Stock calls pass through to the
 * Stockpile, and PlayerData sets the perk flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    private PlayerMove m_playerMove;

    private bool m_playerActive = true;   //make sure that we move the player only when active

    [SerializeField] private Stockpile m_stockPile;

    public List<GameObject> m_PossiblePositions;

    MouseLook m_mouseLook;

    int previousNum = 0;

    public bool m_Observant = false;
    public bool m_DoubleGains = false;
    public bool m_Mindful = false;

    void Start()
    {
        m_playerMove = GetComponent<PlayerMove>();
        m_mouseLook = GetComponentInChildren<MouseLook>();

        MovePlayer();
    }

    public void MovePlayer()
    {
        int newNum;

        // The integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1;
        // the list needs at least one entry.
        newNum = Random.Range(0, m_PossiblePositions.Count);

        transform.position = m_PossiblePositions[newNum].transform.position;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();

        }

        if (m_playerActive)
        {
            if (Input.GetKeyDown(KeyCode.F9))
            {
                MovePlayer();
            }

            //check if we are trying to interact
            if (Input.GetButtonDown("Fire1"))
            {
                print("checking interact");
                CheckInteract();
            }
        }
    }

    void CheckInteract()
    {
        // The sphere has radius 0.4 and is centred one unit ahead, the same sphere OnDrawGizmos
        // draws.
        Collider[] sphere = Physics.OverlapSphere(transform.forward + transform.position, 0.4f);

        if (sphere.Length != 0)
        {
            foreach (Collider test in sphere)
            {
                // Only the first collider in the returned array that carries an Interactable is
                // used.
                Interactable i = test.GetComponent<Interactable>();
                if (i != null)
                {
                    //call the interact function
                    i.Interact(this);
                    return;                     //get out of function, don't check any other interactables
                }
            }
        }
    }

    public void SetActive(bool _active)
    {
        m_playerActive = _active;
        m_playerMove.enabled = _active;
        // Velocity is zeroed whether the player is being enabled or disabled, so no momentum
        // carries across the switch.
        m_playerMove.StopMove();

        // When the player is Observant, mouse look is left in whatever state it was.
        if (!m_Observant)
        {
           m_mouseLook.enabled = _active;
        }
    }

    public void AddToStock(string _st, int _i)
    {
        m_stockPile.AddStock(_st, _i);
    }

    public int RemoveStock(string _st, int _i)
    {
        return m_stockPile.RemoveStocks(_st, _i);
    }

    public bool HoldingStock(string _st)
    {
        return m_stockPile.HoldingStock(_st);
    }


    //enable debugging affordances
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position + transform.forward, 0.4f);
    }
}
