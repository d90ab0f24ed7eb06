/*
 * Drives the whole game through scripted input and checks what reaches the screen, objects and
 * engine state after each step. Each test starts a fresh game with Play.Game or loads the menu
 * scene, acts through Play.Do commands such as waits, key presses, clicks and buttons, and asserts
 * on the returned screen text or on components found in the scene. Random outcomes are pinned with
 * Play.SeedRoll before the click that uses them. Shared engine flags such as QuitRequested are
 * reset at the end so later tests start clean.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the scenes as the start builds them.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuStartLoadsTheGameAndExitQuits()
    {
        // Scenes must be registered before any load, because scene 0 is the menu that the Start
        // and Exit buttons live on.
        Scenes.Register();
        Engine.LoadScene(0);
        Play.Do("wait 1", "button Start");
        // Start replaces the menu with exactly one Level, so the menu handler is gone.
        Assert.Single(Object.FindObjectsOfType<Level>());
        Assert.Empty(Object.FindObjectsOfType<MenuHandler>());
        Engine.LoadScene(0);
        Play.Do("button Exit");
        Assert.True(Engine.QuitRequested);
        // QuitRequested stays set across tests unless cleared here.
        Engine.QuitRequested = false;
    }

    [Fact]
    public void OfficeIsBuiltFromTheGridsAndF12BringsBackPhonesAndStocks()
    {
        Play.Game();
        Level level = Play.Find<Level>();
        // The level transform holds 70 grid cells, and the last one sits at (18, 0, 12).
        Assert.Equal(70, level.transform.childCount);
        Assert.Equal(new Vector3(18, 0, 12).ToString(), level.transform.GetChild(69).position.ToString());
        Assert.Equal(8, level.m_PropParent.transform.childCount);
        Assert.Equal(3, level.m_PhoneList.Count);
        Assert.Equal(4, level.m_StockSpawnerParent.transform.childCount);
        Transform stocks = level.m_StockParent.transform;
        GameObject oldStock = stocks.GetChild(0).gameObject;
        // A phone is hidden first so that F12 can be seen switching it back on.
        level.m_PhoneList[0].SetActive(false);
        Play.Do("press F12");
        Assert.True(level.m_PhoneList[0].activeSelf);
        // Unity overloads == so a destroyed object compares equal to null; F12 replaced the old
        // stock rather than keeping it.
        Assert.True(oldStock == null);
        Assert.Equal(4, stocks.childCount);
    }

    [Fact]
    public void EverySpawnerGetsAPickupAboutOneInTenAScam()
    {
        Play.Game();
        StockSpawner spawner = Play.Find<StockSpawner>();
        for (int i = 0; i < 250; i++)
        {
            spawner.SpawnURLs();
        }
        URLPickUp[] pickups = Object.FindObjectsOfType<URLPickUp>();
        // The count expects four new pickups per call over 250 calls, plus four more, matching the
        // four spawner children the office test counts.
        Assert.Equal(1004, pickups.Length);
        Assert.All(pickups, _p => Assert.Contains(_p.m_name, StockSpawner.URLNames));
        Assert.All(pickups, _p => Assert.InRange(_p.m_number, 1, 9));
        URLPickUp[] scams = pickups.Where(_p => _p.m_AntiStock).ToArray();
        // About one in ten of 1004 is near 100, and the range leaves room for random spread.
        Assert.InRange(scams.Length, 70, 130);
        Assert.All(scams, _p => Assert.Equal("Scam", _p.transform.GetChild(1).GetComponent<Renderer>().material.name));
    }

    [Fact]
    public void PickingUpAddsTheSharesAndAScamPaysOrTakesShares()
    {
        Play.Game();
        // An ordinary pickup of 5 shares; clicking it adds them to the stockpile and removes the
        // pickup.
        URLPickUp pickup = Play.Pickup("www.boo.com", 5, false);
        string screen = Play.Do("click") + Play.Line();
        Assert.Contains("Line: You got 5 www.boo.com", screen);
        Assert.Contains("Stock(Clone): www.boo.com x5", screen);
        Assert.True(pickup == null);

        Play.Pickup("www.boo.com", 2, true);
        // The pinned rolls make the scam pay, so 2 shares grow to one of the amounts the pattern
        // allows.
        Play.SeedRoll(0, 0.33f);
        screen = Play.Do("click") + Play.Line();
        Assert.Matches("Line: You got [246] www.boo.com from the dark net!", screen);

        Play.Pickup("www.boo.com", 50, true);
        // The other roll range makes the scam take shares, and the stockpile ends at zero.
        Play.SeedRoll(0.33f, 1);
        screen = Play.Do("click") + Play.Line();
        Assert.Matches("Line: You lost (7|9|11) www.boo.com to a scam!", screen);
        Assert.Contains("Stock(Clone): www.boo.com x0", screen);
        // Losing to a scam still leaves the player free to move.
        Assert.True(Play.Find<PlayerMove>().enabled);
    }

    [Fact]
    public void SellingPaysForTheSharesHeldAndAnAnswerItCantUseUsesTheCall()
    {
        Play.Game();
        Play.Find<PlayerData>().m_Capitalisation = 1;
        Play.Find<Stockpile>().AddStock("www.boo.com", 2);
        string screen = Play.Sell("www.boo.com", "100");
        // 2 shares x 1 x 1.3 x the opening price 0.5
        Assert.Contains("Line: You successfully sold 2 www.boo.com, for a total of $1.30.", screen);
        Assert.Contains("Wallet: $1.30", screen);
        Assert.Contains("Stock(Clone): www.boo.com x0", screen);
        // Selling gives the cursor back to mouse look.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Play.Game();
        SellInteract phone = Play.Find<SellInteract>();
        Play.Find<Stockpile>().AddStock("www.boo.com", 2);
        // An answer that is not a number cannot be sold against.
        screen = Play.Sell("www.boo.com", "lots");
        Assert.Contains("Line: I didn't understand that, can you try again?", screen);
        Assert.Equal(0, Play.Find<Wallet>().m_CurrentSales);
        // The phone is still used up even though nothing was sold, and only F12 brings it back.
        Assert.False(phone.gameObject.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play.Do("press F12");
        Assert.True(phone.gameObject.activeSelf);
    }

    [Fact]
    public void MarketMovesEveryFiveMinutesFromHalfPastNineAndDrawsItsChart()
    {
        Play.Game();
        string screen = Play.Do("wait 898");
        // Just before half past nine the market has not moved and the chart holds 14 vertices.
        Assert.Contains("Clock: 09:29:58", screen);
        Assert.Contains("GL LINES: 14 vertices", screen);
        // One more step opens the market, fills the price fields to three decimals and adds one
        // segment, two vertices, to the chart.
        screen = Play.Do("wait 1");
        Assert.Contains("Market: Stock Market [OPEN]", screen);
        Assert.Matches("Middle: \\d+\\.\\d{3}", screen);
        Assert.Matches("Lowest: \\d+\\.\\d{3}", screen);
        Assert.Matches("Current: [▲▼]?\\d+\\.\\d{3}", screen);
        Assert.Contains("GL LINES: 16 vertices", screen);
        // Each later market move adds another segment, and so does a right click.
        Assert.Contains("GL LINES: 18 vertices", Play.Do("wait 150"));
        Assert.Contains("GL LINES: 20 vertices", Play.Do("rclick 0.75"));
    }

    [Fact]
    public void AtFourTheDayEndsFadesAndTheNextDayBegins()
    {
        Play.Game();
        Level level = Play.Find<Level>();
        // A stock and a hidden phone are kept so the start of the next day can be seen replacing
        // and restoring them.
        GameObject oldStock = level.m_StockParent.transform.GetChild(0).gameObject;
        level.m_PhoneList[0].SetActive(false);
        Assert.Contains("Clock: 16:00:00", Play.Do("wait 12599"));
        // After four o'clock the day-end message shows and movement stops while the screen fades.
        string screen = Play.Do("wait 30");
        Assert.Contains("Days: 4 days remain...", screen);
        Assert.False(Play.Find<PlayerMove>().enabled);
        screen = Play.Do("wait 100");
        // The new day has begun: stock respawned, phones back, movement on, fade cleared and one
        // day fewer left.
        Assert.Contains("Clock: 09:0", screen);
        Assert.True(oldStock == null);
        Assert.True(level.m_PhoneList[0].activeSelf);
        Assert.True(Play.Find<PlayerMove>().enabled);
        Assert.Equal(0, Play.Find<FadeScreen>().GetComponent<CanvasGroup>().alpha);
        Assert.Equal(4, Play.Find<Clock>().DayCount);
    }

    [Fact]
    public void TheLastDayEndsOnTheEndScreenAndMenuStartsANewGame()
    {
        Play.Game();
        // One day left makes this day the last, so its end leads to the end screen instead of a
        // new day.
        Play.Find<Clock>().DayCount = 1;
        Play.Find<Wallet>().m_CurrentSales = 600000;
        var log = new System.IO.StringWriter();
        // Console output is captured to check the day-end message is written exactly once, then
        // standard output is put back.
        System.Console.SetOut(log);
        string screen = Play.Do("wait 12700");
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Single(log.ToString().Split('\n'), _l => _l.Trim() == "day is over");
        // The ending text and rank image come from the sales total set above.
        Assert.Contains("Ending: Congratulations on completing the game. You made $600000 across the 5 days", screen);
        Assert.Contains("Rank: Partner", screen);
        Assert.Equal("Partner", Play.Find<EndSystem>().m_EndingImage.sprite.name);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Play.Do("button Menu");
        Assert.Single(Object.FindObjectsOfType<MenuHandler>());
        // Starting again from the menu gives a working game, shown by an ordinary pickup.
        Play.Do("button Start", "wait 1");
        Play.Pickup("www.boo.com", 5, false);
        Assert.Contains("Line: You got 5 www.boo.com", Play.Do("click") + Play.Line());
    }

    [Fact]
    public void PerkButtonsEquipPerksWhileChoicesLast()
    {
        Play.Game();
        PlayerData data = Play.Find<PlayerData>();
        PlayerControl control = Play.Find<PlayerControl>();
        PlayerMove move = Play.Find<PlayerMove>();
        // The clock stands, so the price stays at its opening 0.5
        Play.Find<Clock>().enabled = false;
        data.m_Capitalisation = 1;
        Play.Find<Stockpile>().AddStock("www.boo.com", 20);
        // 10 shares x 1 x 1.3 x 0.5 give $6.50.
        Assert.Contains("for a total of $6.50.", Play.Sell("www.boo.com", "10"));

        // Tab opens the perk screen, stops movement and looking, and frees the cursor.
        string screen = Play.Do("press Tab");
        Assert.Contains("Dilligence: 0", screen);
        Assert.False(move.enabled);
        Assert.False(Play.Find<MouseLook>().enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // A perk already held takes no choice
        screen = Play.Do("button Capitalisation", "button Capitalisation", "button Dilligence", "button Observation", "button Optioneering", "button Mindfulness", "button Teamwork");
        Assert.Contains("Capitalisation: 2", screen);
        Assert.DoesNotContain("Capitalisation: 3", screen);
        Assert.Contains("Dilligence: 1", screen);
        Assert.Contains("Observation: 1", screen);
        Assert.Contains("Optioneering: 1", screen);
        Assert.Contains("Mindfulness: 1", screen);
        // The choices run out before Teamwork, so its button equips nothing.
        Assert.DoesNotContain("Teamwork: 1", screen);
        // The movement and view values reflect the perks equipped above.
        Assert.Equal(8.05f, move.m_moveSpeed, 4);
        Assert.Equal(16.05f, move.m_maxSpeed, 4);
        Assert.Equal(91, Camera.main.fieldOfView);
        Play.Do("press Tab");
        Assert.True(move.enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Capitalisation 2, doubled by its perk: 10 x 2 x 1.3 x 0.5 x 2
        Play.Do("press F12");
        Assert.Contains("for a total of $26.00.", Play.Sell("www.boo.com", "10"));
        Play.Pickup("www.boo.com", 5, false);
        Play.Do("click");
        Assert.True(Play.Find<MouseLook>().enabled);
        // A pickup of 5 now gives 10 with these perks, and the click hands control back to mouse
        // look.
        Assert.Contains("You got 10 www.boo.com", Play.Line());
        Play.Pickup("www.boo.com", 5, true);
        // The roll that lost shares before now pays, so the perks change the scam odds.
        Play.SeedRoll(0.33f, 0.5f);
        Assert.Contains("from the dark net!", Play.Do("click") + Play.Line());
    }

    [Fact]
    public void MovingTurningAndStartPoints()
    {
        Play.Game();
        Transform player = Play.Find<PlayerControl>().transform;
        Transform eye = player.GetChild(0);
        Vector3 start = player.position;
        Play.Do("move 0 1 30");
        // Moving forward pushes the player along z and gives the body a speed.
        Assert.InRange(player.position.z - start.z, 0.1f, 1);
        Assert.InRange(player.GetComponent<Rigidbody>().velocity.magnitude, 0.1f, 16);
        // The eye height changes while walking.
        Assert.NotEqual(0.6f, eye.localPosition.y);
        Play.Do("look 0 1 20");
        // Looking up turns the eye so its forward leans upward.
        Assert.InRange(eye.forward.y, 0.5f, 0.6f);
        Assert.Contains("heading 90", Play.Do("look 1 0 54"));
        player.position = new Vector3(0, 5, 0);
        // F9 moves a player who has wandered off to one of the start points.
        Play.Do("press F9");
        Assert.Contains(Play.Find<PlayerControl>().m_PossiblePositions, _p => (_p.transform.position - player.position).magnitude < 1e-4f);
        Play.Do("press Escape");
        // Escape asks the engine to quit, and the flag is cleared for the next test.
        Assert.True(Engine.QuitRequested);
        Engine.QuitRequested = false;
    }

    [Fact]
    public void DecorFacesTheCameraSpinsAndWaves()
    {
        Play.Game();
        Billboard label = Play.Find<Billboard>();
        Spin spin = Play.Find<Spin>();
        Transform arm = Play.Find<SeatedNPC>().m_LeftArm.transform;
        Play.Do("wait 60");
        Vector3 toCamera = (Camera.main.transform.position - label.transform.position).normalized;
        // After a minute the label faces the camera and the spinner points along world right.
        Assert.True((label.transform.forward - toCamera).magnitude < 1e-3f);
        Assert.True((spin.transform.forward - Vector3.right).magnitude < 0.03f);
        Play.Do("wait 90");
        Vector3 up = arm.rotation * Vector3.up;
        // The waving arm turns only around z, so its up stays in the x-y plane but tips away from
        // straight up.
        Assert.Equal(0, up.z, 4);
        Assert.NotEqual(1, up.y, 4);
    }

    [Fact]
    public void TestLineDrawsFromTheRightClickAndTheStandFreezesThePlayer()
    {
        Play.Game();
        Play.Do("rclick 0.25");
        // The right click set one point and the mouse gives the next, so the strip runs through
        // both and ends at the origin.
        Input.mousePosition = new Vector3(480, 540);
        Play.Do("wait 1");
        GL.Drawing strip = GL.Drawings.Single(_d => _d.mode == GL.LINE_STRIP);
        Assert.Equal(new[] { "(0.50, 0.25, 0.00)", "(0.25, 0.50, 0.00)", "(0.00, 0.00, 0.00)" }, strip.vertices.Select(_v => _v.ToString()));

        // The player stands before the test stand, and clicking it freezes them.
        Play.Before(Play.Find<TestInteract>());
        Assert.Contains("Line: You are stuck", Play.Do("click") + Play.Line());
        Assert.False(Play.Find<PlayerMove>().enabled);
        string screen = Play.Do("wait 180") + Play.Line();
        Assert.Contains("Line: You are free", screen);
        // A second line follows once the player is freed.
        Assert.Contains("Line: I am done", Play.Line());
        Assert.True(Play.Find<PlayerMove>().enabled);
    }
}
