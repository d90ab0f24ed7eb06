/*
 * Start and Update are both empty, so this component adds no behaviour to its object.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
