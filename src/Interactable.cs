/*
 * Base for usable objects: subclasses implement Interact, which receives the PlayerControl. The
 * required Collider lets PlayerControl's overlap check find them.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public abstract class Interactable : MonoBehaviour
{
    void Start()
    {

    }

    public abstract bool Interact(PlayerControl _pc);


}
