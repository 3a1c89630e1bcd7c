/*
 * Tests the story scene by driving it through the Play helpers: start or load a scene, send
 * clicks, advance time by a set number of seconds, then assert on the components found in it. They
 * cover choosing a language and localised lookups, the prompter's paging and typing speed, the
 * picture's rise and spectrum textures, and audio layers during play. Count wraps an event and
 * returns a function that reads how often it has fired so far.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class StoryTests
{
    [Fact]
    public void FlagClickStoresItsLanguageRaisesItsEventAndOpensTheStory()
    {
        Program.Start();
        var clicks = Count(Program.LanguageClick);
        Run("flag DE_de");
        // One tuple checks the stored language, a single raise of the event and the new scene
        // together.
        Assert.Equal(("DE_de", 1, "mainStory"), (Program.Language.Value, clicks(), Scene));
    }

    [Fact]
    public void TheChosenLanguagesIntroGoesIntoThePrompter()
    {
        Load("mainStory", "PL_pl");
        Assert.StartsWith("> >Rok 2038.", Find<TextPrompter>().contents);
    }

    [Fact]
    public void EachLanguageHasItsOwnTextsAndAnythingUnknownShowsTheId()
    {
        Assert.Equal(6, Program.Languages.Select(l => LocalisationManager.GetString(l, "lose")).Distinct().Count());
        Assert.Equal("You lost!", LocalisationManager.GetString("EN_uk", "lose"));
        // Language codes match case-sensitively, so "en_UK" is not "EN_uk" and the id comes back.
        Assert.Equal("lose", LocalisationManager.GetString("en_UK", "lose"));
        // A known language without the key also falls back to the id.
        Assert.Equal("credits", LocalisationManager.GetString("IT_it", "credits"));
    }

    [Fact]
    public void TheStoryTypesEachPageWaitsForAClickAndThenOpensTheGame()
    {
        Load("mainStory");
        var text = Find<TextPrompter>().text;
        var done = Count(Program.PrompterDone);
        Wait(1);
        Assert.Equal("> ", text.text);
        Run("click 0 0");
        Wait(1);
        Assert.Equal(">Year 2038. ", text.text);
        Run("click 0 0");
        Wait(0.4f);
        // At 0.04 s per character, 0.4 s types about 10, allowing one either way for frame timing.
        var typed = text.text.Length;
        Input.buttonHeld = true;
        Wait(0.4f);
        Input.buttonHeld = false;
        // A character each 0.04 s, or each 0.02 s while the button is held.
        Assert.InRange(typed, 10, 12);
        // Held for 0.4 s at 0.02 s per character types about 20 more.
        Assert.InRange(text.text.Length - typed, 19, 21);
        // Five seconds lets each of pages 2 to 15 finish typing before the click moves on.
        for (var page = 2; page < 16; page++)
        {
            Wait(5);
            Run("click 0 0");
        }
        Wait(5);
        // The final page is showing, but PrompterDone waits for one more click.
        Assert.Equal((">TRANSMISSION system...", 0), (text.text, done()));
        Run("click 0 0");
        Assert.Equal((1, "game"), (done(), Scene));
    }

    [Fact]
    public void ThePictureRisesToItsEndAndTheSpectrumCyclesThreeTextures()
    {
        Load("mainStory");
        var picture = Find<StoryImageSlider>().transform;
        var image = Find<RawImage>();
        var shown = new List<Texture>();
        for (var frame = 0; frame < 100; frame++)
        {
            Wait(Program.Frame);
            // Only texture changes are recorded, so the list shows the cycle order, which wraps
            // back to spectrum0.
            if (shown.LastOrDefault() != image.texture) shown.Add(image.texture);
        }
        Assert.Equal(new[] { "spectrum0", "spectrum1", "spectrum2", "spectrum0" }, shown.Select(t => t.name));
        Assert.Equal(-16, picture.localPosition.y, 0.1);
        Wait(20);
        Assert.InRange(picture.localPosition.y, 0, 0.05);
    }

    [Fact]
    public void TheIntroPlaysAndTheAmbientUnmutesInLayersAsMirrorsLight()
    {
        Load("mainStory");
        var audio = Find<AudioManager>();
        Assert.Equal((true, false), (audio.AudioSources["intro"].isPlaying, audio.AudioSources["intro"].mute));
        // Raising the event directly skips the pages, and one frame lets the scene switch to the
        // game.
        Program.PrompterDone.Raise();
        Wait(Program.Frame);
        var ambient = audio.AudioSources.Where(s => s.Key.StartsWith("Amb")).Select(s => s.Value).ToList();
        Assert.All(ambient, a => Assert.True(a.isPlaying && a.mute));
        Assert.True(audio != null && Scene == "game");
        Program.LitMirrors.items.Clear();
        var thresholds = new[] { 2, 5, 8, 11, 13, 15 };
        for (var lit = 1; lit <= 15; lit++)
        {
            // Null entries work here because only the list's count matters; at 5 lit, thresholds 2
            // and 5 are met, so two layers are unmuted.
            Program.LitMirrors.items.Add(null);
            Program.MirrorHit.Raise();
            Assert.Equal(thresholds.Count(t => lit >= t), ambient.Count(a => !a.mute));
        }
    }
}
