/*
 * Plays the mining loop through the inherited Play helpers as in the menu tests, with Take, Break
 * and Dig used as shortcuts for taking a tool and for breaking or shovelling a number of seams.
 * Their returned text is searched like that of Do. TutorialsManager.TutorialsCompleted is read to
 * follow tutorial progress and set directly to start from a later step.
 */
using UnityEngine;
using Xunit;

/// <summary>Walking, taking a tool, breaking coal, shovelling it, taking the barrow and tipping it.</summary>
public class MineTests : Play
{
    [Fact]
    public void WalkMovesAlongTheFacingWithAnimationAndSound()
    {
        Start();
        // Holding the vertical axis plays the walk animation and footsteps, the worker ends at z
        // 8, and releasing the axis clears Walk and silences the steps.
        string walking = Do("hold Vertical 1 2");
        Assert.Contains("anim Worker: Idle Walk", walking);
        Assert.Contains("sound WorkerSteps on", walking);
        Assert.Equal(8f, Find("Worker").transform.position.z, 3);
        Assert.False(Get<Animator>("Worker").GetBool("Walk"));
        Assert.False(Get<AudioSource>("WorkerSteps").enabled);
    }

    [Fact]
    public void TakingAToolShowsItAfterPickUpAndLeavingHidesThePrompt()
    {
        Start();
        Assert.Contains("InfoText: за да вземеш Кирка", Do("go Pickaxe"));
        Assert.Contains("anim Worker: Pick_Up", Do("key E"));
        // The held tool shows only after the pick-up, here within one second of waiting, and
        // taking the pickaxe moves the tutorial count to 1.
        Assert.False(Find("HeldPickaxe").activeSelf);
        Do("wait 1");
        Assert.True(Find("HeldPickaxe").activeSelf);
        Assert.Equal(1, TutorialsManager.TutorialsCompleted);
        Assert.Contains("InfoText: за да вземеш Лопата", Do("go Shovel"));
        Do("key E", "wait 1");
        Assert.True(Find("HeldShovel").activeSelf);
        // A second tool replaces the first and sets Work_State to 1 for the shovel.
        Assert.False(Find("HeldPickaxe").activeSelf);
        Assert.Equal(1f, Get<Animator>("Worker").GetFloat("Work_State"));
        Do("go Coal1");
        // With the shovel held, reaching a seam shows no prompt and the earlier tool prompt is
        // gone.
        Assert.False(Find("PopUpText").activeSelf);
    }

    [Fact]
    public void HittingASeamBreaksItWithParticlesAndSound()
    {
        Start();
        Take("Pickaxe");
        string screen = Do("go Coal1", "mouse 1");
        Assert.Contains("sound: HitSound", screen);
        Assert.Contains("+ HitParticle(Clone)", screen);
        // One hit breaks the seam and moves the tutorial count from 1 to 2.
        Assert.True(Get<Coal>("Coal1").readyToDig);
        Assert.Equal(2, TutorialsManager.TutorialsCompleted);
        Assert.Contains("- HitParticle(Clone)", Do("wait 1"));
    }

    [Fact]
    public void ShovellingABrokenSeamLoadsTheBarrow()
    {
        Start();
        Break(1);
        Dig(1);
        // A shovelled seam is gone, so Find gives null, and exactly one barrow load shows.
        Assert.Null(Find("Coal1"));
        Assert.True(Find("BarrowCoal1").activeSelf);
        Assert.False(Find("BarrowCoal2").activeSelf);
    }

    [Fact]
    public void DiggingIsRefusedForAnUnbrokenSeamAFarBarrowAndAFullBarrow()
    {
        Start();
        Take("Shovel");
        Assert.Contains("AlertText: Първо трябва да счупиш въглищният пласт!", Do("go Coal1", "mouse 1"));
        Assert.NotNull(Find("Coal1"));
        // Marking Coal2 broken by hand skips the pickaxe, so the refusal can only come from the
        // barrow's distance.
        Get<Coal>("Coal2").readyToDig = true;
        Assert.Contains("AlertText: За да товариш въглища", Do("go Coal2", "mouse 1"));
        Assert.NotNull(Find("Coal2"));
        Assert.Contains("- AlertText", Do("wait 5"));

        Start();
        Break(10);
        // Forcing the count to 3 lets the full-barrow refusal on the tenth seam move it to 5,
        // while Coal10 stays in place.
        TutorialsManager.TutorialsCompleted = 3;
        Assert.Contains("AlertText: Твоята количка е пълна!", Dig(10));
        Assert.NotNull(Find("Coal10"));
        Assert.Equal(5, TutorialsManager.TutorialsCompleted);
    }

    [Fact]
    public void TheBarrowIsCarriedAtAQuarterOfTheSpeedAndLeftWhereItIs()
    {
        Start();
        // The count is set to 3 so that taking the barrow moves it to 4.
        TutorialsManager.TutorialsCompleted = 3;
        Assert.Contains("InfoText: за да вземеш количката", Do("go WheelBarrow"));
        Assert.Contains("InfoText: за да оставиш количката", Do("key E"));
        Assert.Equal(4, TutorialsManager.TutorialsCompleted);
        Assert.False(Find("WorkerBody").activeSelf);
        Transform barrow = Find("WheelBarrow").transform;
        // The barrow follows the worker to x -2; after E and another walk it stays there while the
        // worker goes on to x -4.5.
        Do("hold Vertical 1 2");
        Assert.Equal(-2f, barrow.position.x, 3);
        Do("key E", "hold Vertical 1 1");
        Assert.Null(barrow.parent);
        Assert.Equal(-2f, barrow.position.x, 3);
        Assert.Equal(-4.5f, Find("Worker").transform.position.x, 3);
        Assert.True(Find("WorkerBody").activeSelf);
    }

    [Fact]
    public void AWholeTutorialRunTipsAFullBarrowIntoTheContainer()
    {
        string screens = Start() + Break(10) + Dig(10) + Do("go CoalContainer");
        // Ten seams are broken but only nine are tipped: the tenth was refused because the barrow
        // was full, so a full barrow holds nine.
        Assert.Equal(9, Get<CoalContainer>("CoalContainer").coalsCount);
        Assert.False(Find("BarrowCoal1").activeSelf);
        Assert.Equal("Coals_izsipvane", Get<Animator>("WheelBarrow").state);
        int seen = 0;
        // Each "+ TutorialN" line for steps 1 to 6 must come after the one before and after index
        // 0, so a missing step gives IndexOf -1 and fails.
        for (int step = 1; step <= 6; step++)
        {
            int at = screens.IndexOf("+ Tutorial" + step);
            Assert.True(at > seen, "step " + step);
            seen = at;
        }
    }

    [Fact]
    public void APartialBarrowIsNotTippedAndStepsAdvanceOnlyFromTheStepBefore()
    {
        Start();
        Take("Shovel");
        Assert.Equal(0, TutorialsManager.TutorialsCompleted);
        // Taking the barrow at count 0 leaves it at 0, since that step advances only from 3.
        Do("go WheelBarrow", "key E");
        Assert.Equal(0, TutorialsManager.TutorialsCompleted);
        Get<Coal>("Coal1").readyToDig = true;
        Do("go Coal1", "mouse 1");
        // A barrow with a single load is refused at the container and keeps that load.
        Assert.Contains("AlertText: Не сте събрал достатъчно въглища", Do("go CoalContainer"));
        Assert.Equal(0, Get<CoalContainer>("CoalContainer").coalsCount);
        Assert.True(Find("BarrowCoal1").activeSelf);
        // At count 3 a hit still breaks the seam but leaves the count at 3, as breaking advances
        // it only from 1.
        TutorialsManager.TutorialsCompleted = 3;
        Take("Pickaxe");
        Do("go Coal2", "mouse 1");
        Assert.True(Get<Coal>("Coal2").readyToDig);
        Assert.Equal(3, TutorialsManager.TutorialsCompleted);
    }
}
