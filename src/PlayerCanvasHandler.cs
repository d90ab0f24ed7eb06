/*
 * Tab opens or closes a UI canvas. Opening it freezes player control and mouse look and frees the
 * cursor; closing it undoes each of these.
 */
using UnityEngine;

public class PlayerCanvasHandler : MonoBehaviour
{
    [SerializeField] private PlayerControl m_PlayerControlRef;
    [SerializeField] private GameObject m_UICanvasRef;
    [SerializeField] private MouseLook m_MouseLookRef;

    void Start()
    {

    }

    void ToggleCanvasStatus()
    {
        // The state is read before flipping: an open canvas means this press closes it, which
        // hands control back and locks the cursor.
        bool _canvasOpen = m_UICanvasRef.activeSelf;

        m_PlayerControlRef.SetActive(_canvasOpen);
        m_MouseLookRef.enabled = _canvasOpen;
        m_UICanvasRef.gameObject.SetActive(!_canvasOpen);
        Cursor.lockState = _canvasOpen ? CursorLockMode.Locked : CursorLockMode.None;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            ToggleCanvasStatus();
            Debug.Log("toggling");
        }
    }
}
