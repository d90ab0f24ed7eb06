/*
 * Turns this object each frame to face the main camera, using world up as its up axis.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    void Start()
    {
        
    }

    void UpdateBillboard()
    {
        transform.LookAt(Camera.main.transform.position, Vector3.up);
    }

    void Update()
    {
        UpdateBillboard();
    }
}
