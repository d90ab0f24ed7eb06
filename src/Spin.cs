using UnityEngine;

public class Spin : MonoBehaviour
{
    [SerializeField]
    private float m_spinSpeed = 1f;
    // Update is called once per frame
    private void Update()
    {
        // Speed is in degrees per second around world-up, so a spin speed of 90 gives a quarter
        // turn each second.
        transform.Rotate(m_spinSpeed * Time.deltaTime * Vector3.up);
    }
}
