/*
 * Asks the engine for 60 frames per second at start, which sets the pace of Clock, whose time
 * advances per frame.
 */
using UnityEngine;

public class FrameLock : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }
}
