/*
 * Exercises the train scene end to end: boarding, driving both ways, stopping at the track's end,
 * the paid station cutscene, and upgrades that survive a scene reload. Most tests begin with
 * Board, which loads the intro and boards with the same keys as the first test.
 */
using UnityEngine;
using Xunit;

/// <summary>Driving the train, delivering coal, buying upgrades and keeping them across loads.</summary>
public class TrainTests : Play
{
    private static Transform Train()
    {
        return Find("Train").transform;
    }

    private static void Board()
    {
        Start();
        // Leaves the mechanic parented to the train with its own movement turned off, as the first
        // test checks.
        Do("key Alpha2", "go Train", "key E");
    }

    [Fact]
    public void TheMechanicDrivesTheTrainForwardAndBackAndLeavesIt()
    {
        Start();
        TutorialsManager.TutorialsCompleted = 6;
        string boarding = Do("key Alpha2", "go Train", "key E");
        Assert.Contains("view: FrontCamera", boarding);
        Assert.Contains("+ RHelp", boarding);
        Assert.False(Get<PlayerMove>("Mechanic").enabled);
        Assert.Same(Train(), Find("Mechanic").transform.parent);
        Assert.Equal(7, TutorialsManager.TutorialsCompleted);
        Do("hold Vertical 1 3");
        // Three seconds forward end at z -35, with the mechanic carried along 1.5 units further
        // on.
        Assert.Equal(-35f, Train().position.z, 3);
        Assert.Equal(-36.5f, Find("Mechanic").transform.position.z, 3);
        Assert.Contains("view: BackCamera", Do("key R", "hold Vertical 1 1"));
        // R flips direction and switches to the back camera; one second then adds 5 to z, the same
        // 5 units per second as going forward.
        Assert.Equal(-30f, Train().position.z, 3);
        Do("key E");
        Assert.True(Get<PlayerMove>("Mechanic").enabled);
        Assert.True(Get<Camera>("MechanicCamera").enabled);
        Assert.Same(Find("Players").transform, Find("Mechanic").transform.parent);
        Assert.False(Find("FrontCamera").activeSelf || Find("BackCamera").activeSelf || Find("RHelp").activeSelf);
    }

    [Fact]
    public void TheTrainStopsAtTheTracksEndUntilReversed()
    {
        Board();
        Train().position = new Vector3(30, 0, -73);
        Do("hold Vertical 1 1");
        float end = Train().position.z;
        Assert.True(end <= -73.5f);
        Do("hold Vertical 1 1");
        Assert.Equal(end, Train().position.z);
        Do("key R", "hold Vertical 1 1");
        Assert.Equal(end + 5, Train().position.z, 3);
        Do("key R", "hold Vertical 1 0.5");
        // Reversing twice restores forward motion: from end+5, half a second at 5 units per second
        // gives end+2.5, so the train is not left stuck at the end.
        Assert.Equal(end + 2.5f, Train().position.z, 3);
    }

    [Fact]
    public void ReachingTheStationPaysEveryContainerDuringACutscene()
    {
        Board();
        TutorialsManager.TutorialsCompleted = 7;
        Get<CoalContainer>("CoalContainer").UpdateCoalCount(9);
        string arriving = Do("hold Vertical 1 8");
        // Nine coal pay 90, so 1600 becomes 1690, and the container is emptied.
        Assert.Contains("MoneyText: Пари: 1690лв.", arriving);
        Assert.Contains("view: FrontCamera, CutsceneCamera", arriving);
        Assert.Contains("sound StationSound on", arriving);
        Assert.Equal(0, Get<CoalContainer>("CoalContainer").coalsCount);
        Assert.Equal(8, TutorialsManager.TutorialsCompleted);
        Assert.False(GameManager.inputEnabled);
        float z = Train().position.z;
        // Input is disabled during the cutscene, so neither driving nor Alpha1 has any effect.
        Do("hold Vertical 1 1", "key Alpha1");
        Assert.Equal(z, Train().position.z);
        Assert.False(Find("Worker").activeSelf);
        Do("wait 4");
        Assert.True(GameManager.inputEnabled);
        Assert.False(Find("CutsceneCamera").activeSelf || Find("Wire").activeSelf || Find("MineCart2").activeSelf);
        // Backing off for 0.6 s and coming back for 0.8 s reaches the station again and restarts
        // the cutscene.
        Do("key R", "hold Vertical 1 0.6", "key R", "hold Vertical 1 0.8", "wait 1");
        Assert.False(GameManager.inputEnabled);
        Assert.True(Find("CutsceneCamera").activeSelf);
        Do("wait 4.5");
        Assert.True(GameManager.inputEnabled);

        Board();
        Do("hold Vertical 1 8");
        // Moving the train away during a second cutscene ends it within 0.1 s and gives input
        // back.
        Train().position = new Vector3(30, 0, -40);
        Do("wait 0.1");
        Assert.True(GameManager.inputEnabled);
        Assert.False(Find("CutsceneCamera").activeSelf);
    }

    [Fact]
    public void AnUpgradeTakesItsPriceHidesItsItemAndSwapsTheModel()
    {
        Start();
        Do("key U");
        // The price of 500 is taken from 1600, leaving 1100, and item 1 is recorded as bought.
        Assert.Contains("MoneyText: Пари: 1100лв.", Do("click Item1 UpgradeMethod 500"));
        Assert.Equal(1100, MoneyHandler.money);
        Assert.False(Find("Item1").activeSelf);
        Assert.False(Find("Item1Base").activeSelf);
        Assert.True(Find("Item1Upgraded").activeSelf);
        Assert.Equal(new[] { 1 }, Coals_Controller.boughtItems);
        // 1101 is one more than the money held, so the purchase is refused and nothing changes.
        Do("click Item2 UpgradeMethod 1101");
        Assert.Equal(1100, MoneyHandler.money);
        Assert.True(Find("Item2").activeSelf && Find("Item2Base").activeSelf);
        Assert.Equal(new[] { 1 }, Coals_Controller.boughtItems);
    }

    [Fact]
    public void MoneyAndBoughtItemsCarryOverTheLift()
    {
        Start();
        Do("key U", "click Item2 UpgradeMethod 600", "key U", "key Alpha2");
        Assert.Contains("InfoText: за да използваш лифта", Do("go Lift"));
        string loaded = Do("key E");
        // Using the lift reloads Intro. Money and the bought list are statics, so 1000 remains,
        // Item2 stays hidden and Item1 is still offered.
        Assert.Contains("-- Intro", loaded);
        Assert.Contains("MoneyText: Пари: 1000лв.", loaded);
        Assert.Equal(1000, MoneyHandler.money);
        Assert.False(Find("Item2").activeSelf);
        Assert.True(Find("Item1").activeSelf);
    }
}
