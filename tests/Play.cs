using System.Linq;
using UnityEngine;

// The engine stand-in is one static world: tests take turns
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays scene 1 as the start builds it, through the start's own commands.
/// </summary>
static class Play
{
    public static void Game(int _seed = 1)
    {
        Scenes.Register();
        Random.InitState(_seed);
        Engine.LoadScene(1);
        Host.Command("wait 1");
    }

    public static string Do(params string[] _commands)
    {
        return string.Concat(_commands.Select(Host.Command));
    }

    public static T Find<T>(bool _inactive = false) where T : Object
    {
        return Object.FindObjectsOfType<T>(_inactive)[0];
    }

    // Lets the dialogue line play out and clicks on
    public static string Line()
    {
        return Do("wait 200", "click");
    }

    // Stands the player one unit before the object, facing it along +z
    public static void Before(Component _target)
    {
        Transform player = Find<PlayerControl>().transform;
        player.position = _target.transform.position - Vector3.forward - new Vector3(0, 0.75f, 0);
        player.rotation = Quaternion.identity;
    }

    // A pickup, set to the given stock, stands before the player
    public static URLPickUp Pickup(string _name, int _number, bool _scam)
    {
        URLPickUp pickup = Find<URLPickUp>();
        pickup.m_name = _name;
        pickup.m_number = _number;
        pickup.m_AntiStock = _scam;
        Before(pickup);
        return pickup;
    }

    // Calls a phone and gives both answers; returns what the call printed
    public static string Sell(string _what, string _howMany)
    {
        Before(Find<SellInteract>());
        return Do("click") + Line() + Do("type " + _what) + Line() + Do("type " + _howMany) + Line();
    }

    // The first roll after the seed lies in [_min, _max)
    public static void SeedRoll(float _min, float _max)
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            float roll = Random.value;
            if (roll >= _min && roll < _max)
            {
                Random.InitState(seed);
                return;
            }
        }
    }
}
