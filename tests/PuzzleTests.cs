using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PuzzleTests
{
    static LightBeam[] Beams => UnityEngine.Object.FindObjectsOfType<LightBeam>();
    static Mirror Mirror(string name) => UnityEngine.Object.FindObjectsOfType<Mirror>().Single(m => m.name == name);
    /// <summary>
    /// The z angle the rotation tests compare against 45 at selection and the limits 60 and 30.
    /// </summary>
    static float Angle(string name) => Mirror(name).rotablePart.transform.localEulerAngles.z;
    static GameObject Selected => Program.SelectedMirror.Value;

    [Fact]
    public void TheSourceFiresOneBeamASecondUntilTheGameEndsAndTheLitSetStartsEmpty()
    {
        Program.Start();
        // A null put in LitMirrors before the load must be gone one frame later, so the scene is
        // expected to empty the set.
        Program.LitMirrors.Add(null);
        Run("flag EN_uk");
        UnityEngine.SceneManagement.SceneManager.LoadScene("game");
        Wait(Program.Frame);
        Assert.Empty(Program.LitMirrors.items);
        // 2.5 seconds gives three beams, the first included; after GameEnded the count stays at
        // three.
        Wait(2.5f);
        Assert.Equal(3, Beams.Length);
        Find<EndGameManager>().GameEnded = true;
        Wait(2);
        Assert.Equal(3, Beams.Length);
    }

    [Fact]
    public void BeamsFireOnlyWithinTwoAndAHalfDegreesOfTheLineFromTheSun()
    {
        Load("game");
        var source = Find<LightBeamSource>().transform;
        // An x angle of -3 is outside the 2.5-degree window, so only the beam fired at load
        // remains; at -2 a second fires within a frame.
        source.rotation = Quaternion.Euler(-3, 90, 0);
        Wait(2);
        Assert.Single(Beams);
        source.rotation = Quaternion.Euler(-2, 90, 0);
        Wait(Program.Frame);
        Assert.Equal(2, Beams.Length);
    }

    [Fact]
    public void TheBeamLightsBothMirrorsOnceThenStopsAndFadesOnTheWall()
    {
        Load("game");
        var beam = Beams.Single();
        var walls = Count(Program.WallHit);
        var block = new MaterialPropertyBlock();
        Mirror("Mirror2").renderersToLight[0].GetPropertyBlock(block);
        Assert.NotEqual(Color.white, block.GetColor("_Color"));
        // By 3.5 seconds the beam has lit Mirror1 then Mirror2, whose renderer turns white, and
        // stopped at x = 19.5 with one wall hit.
        Wait(3.5f);
        Assert.Equal(new[] { "Mirror1", "Mirror2" }, Program.LitMirrors.items.Select(m => m.name));
        Mirror("Mirror2").renderersToLight[0].GetPropertyBlock(block);
        Assert.Equal(Color.white, block.GetColor("_Color"));
        Assert.Equal((19.5f, 1), (beam.transform.position.x, walls()));
        // Two seconds later its light is about half faded, and three more remove the beam.
        Wait(2);
        Assert.InRange(beam.lightSource.intensity, 0.4f, 0.6f);
        Wait(3);
        Assert.True(beam == null);
    }

    [Fact]
    public void AWallHitIsRaisedTheGemIsPassedAndTheBorderStopsTheBeamSilently()
    {
        Load("game");
        UnityEngine.Object.Destroy(Beams.Single().gameObject);
        Find<EndGameManager>().GameEnded = true;
        var (walls, gems) = (Count(Program.WallHit), Count(Program.GemHit));
        // Two beams moving right from x = 15: the one at y = 10 stops at the wall at 19.5, the one
        // at y = 15 passes the gem and stops at the border at 24.5 with no second wall event.
        var fired = new[] { 10, 15 }.Select(y => Object.Instantiate(Find<LightBeamSource>().lightBeamPrefab, new Vector3(15, y, 0), Quaternion.identity)).ToArray();
        foreach (var beam in fired) beam.velocity = Vector3.right;
        Wait(1.5f);
        Assert.Equal((1, 1), (walls(), gems()));
        Assert.Equal(new[] { 19.5f, 24.5f }, fired.Select(b => b.transform.position.x));
    }

    [Fact]
    public void AClickOnALitMirrorSelectsItAndShowsTheRotationCanvas()
    {
        Load("game");
        Wait(2.5f);
        // Mirror2 is lit by 2.5 seconds, so the click selects it; a click at -5 5 hits no mirror
        // and clears the selection.
        Assert.Contains("selected Mirror2 at 45.0 | rotation canvas shown", Run("click 10 10"));
        Assert.Contains("selected none | rotation canvas hidden", Run("click -5 5"));
    }

    [Fact]
    public void ClicksOnUnlitMirrorsOrOtherThingsClearTheSelectionAndUiClicksKeepIt()
    {
        Load("game");
        Run("click 10 10");
        Assert.True(Selected == null);
        Wait(2.5f);
        Run("click 10 10");
        // Holding a rotation button is a UI press, which must keep the selection.
        Run("hold right 0.1");
        Assert.Equal("Mirror2", Selected.name);
        Run("click 25 0");
        Assert.True(Selected == null);
        // A click on the gem before any gem hit must not start the bonus round.
        Run("click 18.66 15");
        Assert.False(Find<EndGameManager>().EasterEggStarted);
    }

    [Fact]
    public void HoldingARotationButtonTurnsTheMirrorUpToItsLimitsWithTheTurnSound()
    {
        Load("game");
        Wait(2.5f);
        Run("click 10 10");
        var (turns, stops) = (Count(Program.MirrorTurn), Count(Program.StopAudio));
        var turn = Find<AudioManager>().AudioSources["turn"];
        // A fifth of a second turns the mirror from 45 to about 52, raising MirrorTurn and
        // StopAudio once and leaving the turn sound playing but muted.
        Run("hold left 0.2");
        Assert.InRange(Angle("Mirror2"), 51, 52.5f);
        Assert.Equal((1, 1, true, true), (turns(), stops(), turn.isPlaying, turn.mute));
        // Longer holds stop at the 60 and 30 limits.
        Run("hold left 2");
        Assert.InRange(Angle("Mirror2"), 60, 60.7f);
        Run("hold right 3");
        Assert.InRange(Angle("Mirror2"), 29.3f, 30);
    }

    [Fact]
    public void TheFirstGemHitWinsAndAClickOnTheGemThenScrollsUpToTheBonusRound()
    {
        // Spanish is picked to check that the language reaches the win text.
        Load("game", "ES_es");
        var intros = Count(Program.StartIntro);
        Wait(2.5f);
        Run("click 10 10");
        Run("hold left 1");
        Assert.Contains("text \"¡Has ganado!\"", Run("wait 4"));
        var audio = Find<AudioManager>().AudioSources;
        Assert.Equal((1, false, false), (intros(), audio["Amb1"].isPlaying, audio["intro"].mute));
        // A second gem hit after the win starts no second intro.
        Program.GemHit.Raise();
        Assert.Equal(1, intros());
        // Clicking the gem scrolls the camera to about y = 76 within five seconds, hides the win
        // canvas, and easterEgg is loaded six seconds later.
        Run("click 18.66 15");
        Wait(5);
        Assert.InRange(Camera.main.transform.position.y, 75, 77);
        Assert.False(Find<EndGameManager>().WinCanvas.activeSelf);
        Wait(6);
        Assert.Equal("easterEgg", Scene);
    }

    [Fact]
    public void TheDayFollowsTheSunUntilDestroyedAndTheWaterStepsThroughItsTextures()
    {
        Load("game");
        Program.SunAngle.SetValue(45);
        Wait(Program.Frame);
        var day = Find<BackgroundTransition>().DayMaterials[0];
        // A sun angle of 45 gives the day material an alpha of 0.5.
        Assert.Equal(0.5f, day.color.a);
        var water = Find<TextureAnimator>();
        var block = new MaterialPropertyBlock();
        var shown = new List<string>();
        // Forty frames record each change of water texture, which cycles water0 to water3 and
        // starts over.
        for (var frame = 0; frame < 40; frame++)
        {
            Wait(Program.Frame);
            water.GetComponent<Renderer>().GetPropertyBlock(block);
            if (shown.LastOrDefault() != block.GetTexture("_MainTex").name) shown.Add(block.GetTexture("_MainTex").name);
        }
        Assert.Equal(new[] { "water0", "water1", "water2", "water3", "water0", "water1" }, shown);
        // Leaving the scene must set the day material back to white.
        UnityEngine.SceneManagement.SceneManager.LoadScene("easterEgg");
        Wait(Program.Frame);
        Assert.Equal(Color.white, day.color);
    }
}
