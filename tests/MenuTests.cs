/*
 * Steps the title screen and the menu pages with the virtual pads and reads the game's fields. The
 * tests cover cursor moves, which page each row opens, and what each game length sets. Pushing the
 * left stick down (LeftY -1) or up moves the cursor one row, wrapping within the page. Some tests
 * loop over rows, going back from avatar select with B each time. Trial mode, Play's default,
 * keeps the multiplayer row shut.
 */
using System.Collections;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace TriviaGame.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TitleAPlaysTheIntroAndOpensTheMenuOnceReleasedAndEnded()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.WaitFor("the title", () => h.Get<bool>("fadeInDone") && h.Get<bool>("menuReady"));
                // On the title screen a push down leaves the cursor on row 0.
                yield return h.Push(1, "LeftY", -1);
                Assert.Equal(0, h.Get<int>("cursorSet"));

                // A is held here, not tapped: the intro voice starts on the press, and the title
                // stays up until the release.
                h.Pads.Set(3, "A", 1);
                yield return h.Frames(20);
                Assert.Equal(new[] { "IntroGame" }, h.Voices);
                Assert.False(h.Get<bool>("titleDone"));
                h.Pads.Set(3, "A", 0);
                yield return h.WaitFor("the title to close", () => h.Get<bool>("titleDone"));
                // Once the title has closed, the intro voice is gone or stopped.
                Assert.True(h.Get<Cue>("voiceCue") == null || h.Get<Cue>("voiceCue").IsStopped);

                // After the title, the same push moves the cursor.
                yield return h.Push(1, "LeftY", -1);
                Assert.Equal(1, h.Get<int>("cursorSet"));
            }
        }

        [Fact]
        public void CursorMovesOneRowAPushWithAClickAndWrapsWithinThePage()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToMainMenu();
                // The stick is held down for 30 frames, but the cursor moves just one row, and the
                // click sound is loaded for that move.
                h.Pads.Set(2, "LeftY", -1);
                yield return h.Frames(30);
                Assert.Equal(1, h.Get<int>("cursorSet"));
                Assert.Equal("trivia_click", h.Get<SoundEffect>("sfx1").Name);
                Assert.NotNull(h.Get<SoundEffectInstance>("sfx1Loaded"));
                // The stick is let go and left centred for three frames before the next push.
                h.Pads.Set(2, "LeftY", 0);
                yield return h.Frames(3);
                // Down from 1 gives 2, then wraps to 0, so the main menu page has three rows; up
                // from 0 wraps back to 2.
                yield return h.Push(2, "LeftY", -1);
                yield return h.Push(2, "LeftY", -1);
                Assert.Equal(0, h.Get<int>("cursorSet"));
                yield return h.Push(2, "LeftY", 1);
                Assert.Equal(2, h.Get<int>("cursorSet"));

                // Single player, then Rapid Fire: a page of five rows.
                yield return h.Choose(0);
                // titleChangedToo tells which page is on screen. In these tests it is 0 for the
                // main menu, 1 after Multiplayer, 2 after Single player and 3 after Rapid Fire.
                Assert.Equal(2, h.Get<int>("titleChangedToo"));
                yield return h.Push(1, "LeftY", 1);
                Assert.Equal(2, h.Get<int>("cursorSet"));
                yield return h.Choose(1);
                Assert.Equal(3, h.Get<int>("titleChangedToo"));
                // On the Rapid Fire page up lands on row 4, and down from 4 wraps to 0.
                yield return h.Push(1, "LeftY", 1);
                Assert.Equal(4, h.Get<int>("cursorSet"));
                yield return h.Push(1, "LeftY", -1);
                Assert.Equal(0, h.Get<int>("cursorSet"));
            }
        }

        [Fact]
        public void ExitOnTheMainMenuEndsTheGame()
        {
            // With gameEnds: true, Play passes only if the game exits before the script runs out.
            Harness.Play(h => Script(h), gameEnds: true);

            static IEnumerable Script(Harness h)
            {
                yield return h.ToMainMenu();
                yield return h.Choose(2);
                // This wait can never hold. The script stops only if the game exits within 5
                // seconds (300 frames); otherwise it times out.
                yield return h.WaitFor("the game to end", () => false, 5);
            }
        }

        [Fact]
        public void SinglePlayerNormalGameAsksTwentyFourQuestionsAfterAvatarSelect()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToMainMenu();
                yield return h.Choose(0);
                yield return h.Choose(0);
                // The voice is read right after the choice, before the avatar screen has loaded.
                Assert.Equal("NormalPlayVoice", h.Voices[^1]);
                yield return h.Screen("Avatar");
                // The single-player Normal row sets 24 questions and gameType 2, the same as
                // multiplayer Normal below.
                Assert.Equal(24, h.Get<int>("questionCounter"));
                Assert.Equal(2, h.Get<int>("gameType"));
                Assert.False(h.Get<bool>("isMulti"));
            }
        }

        [Fact]
        public void RapidFireRowsSetTenToThirtyQuestions()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToMainMenu();
                // Each pass chooses Single player, Rapid Fire, then one row. B on pad 1, which
                // holds no seat, then returns to the title for the next pass.
                for (int row = 0; row < 5; row++)
                {
                    yield return h.Choose(0);
                    yield return h.Choose(1);
                    Assert.Equal("RapidFireIntro", h.Voices[^1]);
                    yield return h.Choose(row);
                    // Row r gives 10 + 5r questions, so row 0 gives 10 and row 4 gives 30. The
                    // count is checked again after the avatar screen loads, which shows the load
                    // keeps it.
                    Assert.Equal(10 + 5 * row, h.Get<int>("questionCounter"));
                    Assert.Equal(0, h.Get<int>("gameType"));
                    yield return h.Screen("Avatar");
                    Assert.Equal(10 + 5 * row, h.Get<int>("questionCounter"));
                    yield return h.Tap(1, "B");
                    yield return h.Screen("Title");
                }
            }
        }

        [Fact]
        public void MultiplayerLengthsSetQuestionsAndBattleOdds()
        {
            // Multiplayer is open only outside trial mode.
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return h.ToMainMenu();
                string[] voices = { "ShortPlayVoice", "NormalPlayVoice", "LongPlayVoice" };
                for (int row = 0; row < 3; row++)
                {
                    yield return h.Choose(1);
                    Assert.Equal(1, h.Get<int>("titleChangedToo"));
                    yield return h.Choose(row);
                    Assert.Equal(voices[row], h.Voices[^1]);
                    // Short, Normal and Long give 12, 24 and 36 questions, battleHigh 3, 7 and 11,
                    // and gameType 1, 2 and 3.
                    Assert.Equal(12 * (row + 1), h.Get<int>("questionCounter"));
                    Assert.Equal(3 + 4 * row, h.Get<int>("battleHigh"));
                    Assert.Equal(row + 1, h.Get<int>("gameType"));
                    Assert.True(h.Get<bool>("isMulti"));
                    yield return h.Screen("Avatar");
                    yield return h.Tap(1, "B");
                    yield return h.Screen("Title");
                }
            }
        }

        [Fact]
        public void TrialKeepsMultiplayerShutAndLetsOnlyTheFirstPadJoin()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToMainMenu();
                // In trial mode, choosing Multiplayer leaves the main menu on screen with the
                // cursor back on row 0.
                yield return h.Choose(1);
                Assert.Equal(0, h.Get<int>("titleChangedToo"));
                Assert.Equal(0, h.Get<int>("cursorSet"));

                yield return h.Choose(0);
                yield return h.Choose(0);
                yield return h.Screen("Avatar");
                // Pad 2 joins first, so pad 1's A is refused; once pad 2 leaves with B, pad 1 can
                // join. The seat goes to the first pad that joins, not to pad 1.
                yield return h.Tap(2, "A");
                yield return h.Tap(1, "A");
                Assert.Equal(1, h.Get<int>("avatarSelection2"));
                Assert.Equal(0, h.Get<int>("avatarSelection1"));
                yield return h.Tap(2, "B");
                yield return h.Tap(1, "A");
                Assert.Equal(1, h.Get<int>("avatarSelection1"));
            }
        }
    }
}
