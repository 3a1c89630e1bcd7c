/*
 * Drives the easterEgg scene through the Play helpers and checks the bonus round: planets closing
 * on x = 0, a click at alignment counted by the win event, early or missing clicks counted by the
 * lose event, and the beam and status text after each outcome. Every test loads the scene anew,
 * and counters from Count see only events raised after they are made.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BonusTests
{
    static Planet[] Planets => Find<GameController>().planets;

    // Seconds until the planets reach x = 0.
    static float ToAlignment => -Planets[0].transform.position.x / Planets[0].horizontalVelocity;

    [Fact]
    public void PlanetsStartOffCentreAndAClickWhenTheyAlignWins()
    {
        Load("easterEgg");
        var (wins, loses) = (Count(Program.WinEvent), Count(Program.LoseEvent));
        Assert.All(Planets, p => Assert.InRange(Math.Abs(p.transform.position.x), 24.8f, 80));
        // The lower bound allows for the two frames that Load already waited.
        Assert.InRange(ToAlignment, 15 - 2 * Program.Frame, 18);
        Wait(ToAlignment);
        Assert.All(Planets, p => Assert.InRange(p.transform.position.x, -1, 1));
        Run("click 0 0");
        // Twelve seconds runs past the ten-second no-click deadline, so the win must have stopped
        // any loss.
        Wait(12);
        Assert.Equal((1, 0, 100f), (wins(), loses(), Program.LastAlignedPlanetHeight.Value));
    }

    [Fact]
    public void AnEarlyClickLosesOnceWithTheFirstPlanetsHeightAndNoClickLosesTenSecondsAfterAlignment()
    {
        Load("easterEgg");
        var loses = Count(Program.LoseEvent);
        Run("click 0 0");
        Wait(30);
        // Thirty seconds passes both alignment and its deadline, yet the early click loses only
        // once, storing 20 where an aligned click stored 100.
        Assert.Equal((1, 20f), (loses(), Program.LastAlignedPlanetHeight.Value));
        Load("easterEgg");
        loses = Count(Program.LoseEvent);
        // The 9.9 and 0.2 second waits bracket the ten-second deadline after alignment.
        Wait(ToAlignment + 9.9f);
        Assert.Equal(0, loses());
        Wait(0.2f);
        Assert.Equal(1, loses());
    }

    [Fact]
    public void VictoryGrowsFlashesAndCollapsesTheBeamThenShowsTheWinAndAllConfetti()
    {
        Load("easterEgg");
        var beam = Find<BeamController>().transform;
        var confetti = Find<Confettizer>().confettiObjects;
        Assert.Equal(new[] { true, false, false }, confetti.Select(c => c.activeSelf));
        // Raising the win directly skips the planets; confetti appears at once, then the beam is
        // checked at 1, 1.8 and 3.8 seconds.
        Program.LastAlignedPlanetHeight.SetValue(30);
        Program.WinEvent.Raise();
        Assert.All(confetti, c => Assert.True(c.activeSelf));
        Wait(1);
        Assert.Equal(20, beam.localScale.y, 0.5);
        Wait(0.8f);
        Assert.InRange(beam.localScale.x, 100, 500);
        Assert.Contains("result open", Program.Status());
        Wait(2);
        Assert.Equal(Vector3.zero, beam.localScale);
        Assert.Contains("text \"You won!\" | planets", Program.Status());
    }

    [Fact]
    public void DefeatGrowsTheBeamToTheStoredHeightThenThinsItAway()
    {
        Load("easterEgg");
        var beam = Find<BeamController>().transform;
        Run("click 0 0");
        Wait(1.5f);
        Assert.Equal(1, beam.localScale.x);
        Assert.InRange(beam.localScale.y, 20, 20.4f);
        Wait(1);
        Assert.True(beam.localScale.x <= 0);
        Assert.Contains("text \"You lost!\" | planets", Program.Status());
        Assert.Contains("result lost", Program.Status());
    }
}
