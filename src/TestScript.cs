using UnityEngine;

/// <summary>
/// This component does nothing in either Start or Update.
/// </summary>
public class TestScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
