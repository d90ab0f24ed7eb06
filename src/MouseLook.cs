using UnityEngine;

public class MouseLook : MonoBehaviour
{
    private float m_XRotation = 0;
    private float m_YRotation = 0;

    public float m_MouseSensitivity = 100;

    private Vector2 m_CharRotation = Vector2.zero;
    public Transform m_PlayerBody;

    public float m_Speed = 3;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    /// <summary>
    /// Pitch and yaw are each clamped to ±90 degrees. With no player body, the camera itself turns
    /// by the clamped yaw. With a body, the body turns by the raw frame delta and the camera pitches.
    /// </summary>
    void CameraLook()
    {
            var x = Input.GetAxis("Mouse X") * m_MouseSensitivity * Time.deltaTime;
            var y = Input.GetAxis("Mouse Y") * m_MouseSensitivity * Time.deltaTime;

            m_XRotation -= y;
            m_XRotation = Mathf.Clamp(m_XRotation, -90f, 90f);

            m_YRotation += x;
            m_YRotation = Mathf.Clamp(m_YRotation, -90f, 90f);

        if (m_PlayerBody == null)
        {
            transform.localRotation = Quaternion.Euler(m_XRotation, -m_YRotation, 0);
            
        }
        else
        {
            m_PlayerBody.Rotate(Vector3.up * x);
            transform.localRotation = Quaternion.Euler(m_XRotation, 0, 0);
        }
    }

    void Update()
    {
        CameraLook();
    }
}
