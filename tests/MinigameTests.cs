/*
 * Plays a long four-player game up to a minigame, then drives it with presses on several pads at
 * once. It checks positions, places and score gains through the game's fields. LongGameRound sets
 * the question counter so that one round of three right answers lands on the value each test
 * expects: 27 to 24 before Space Race, 15 to 12 before Candy Shop. Two tests read the finished
 * back buffer through Probe to check that the border is drawn black.
 */
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace TriviaGame.Tests
{
    public class MinigameTests
    {
        /// <summary>
        /// Pad n presses tapButtons[n - 1], so in the minigames each pad uses a different button.
        /// </summary>
        static readonly string[] tapButtons = { "X", "B", "Y", "A" };

        /// <summary>A long game of four from the counter given, played through one round.</summary>
        static IEnumerable LongGameRound(Harness h, int counter)
        {
            // Rows 1 and 2 pick Multiplayer and Long, and all four pads take seats.
            yield return h.ToAvatar(1, 2);
            yield return h.StartWith(1, 2, 3, 4);
            // The counter is overwritten once the game has started, so the three questions below
            // take it down from this value.
            h.Set("questionCounter", counter);
            yield return h.Pick("Y");
            for (int i = 0; i < 3; i++)
            {
                yield return h.Question();
                // correctAnswer is the on-screen slot 0 to 3, and AnswerButtons maps it to a
                // button; every pad answers right.
                string button = Harness.AnswerButtons[h.Get<int>("correctAnswer")];
                yield return Taps(h, pad => true, pad => button);
            }
        }

        /// <summary>One press and release on each pad the filter picks.</summary>
        static IEnumerable Taps(Harness h, System.Func<int, bool> which, System.Func<int, string> button)
        {
            // The chosen pads are pressed in the same frame, held two frames and released
            // together; if no pad is chosen, the call just waits four frames.
            int[] pads = Enumerable.Range(1, 4).Where(which).ToArray();
            foreach (int pad in pads)
            {
                h.Pads.Set(pad, button(pad), 1);
            }
            yield return h.Frames(2);
            foreach (int pad in pads)
            {
                h.Pads.Set(pad, button(pad), 0);
            }
            yield return h.Frames(2);
        }

        static int[] Scores(Harness h)
        {
            return Enumerable.Range(1, 4).Select(p => h.Get<int>("player" + p + "Score")).ToArray();
        }

        [Fact]
        public void SpaceRaceMovesShipsSixteenATapAndPaysByPlace()
        {
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return LongGameRound(h, 27);
                yield return h.WaitFor("the race", () => h.Get<bool>("spaceRaceStart"), 20);
                Assert.Equal(24, h.Get<int>("questionCounter"));
                Assert.Contains("SpaceRaceVoice", h.Voices);
                int[] before = Scores(h);

                // Pad n starts n - 1 taps late, so the ships finish in seat order.
                for (int cycle = 0; cycle < 71; cycle++)
                {
                    // Harness runs this filter when it starts the nested Taps script, before the
                    // loop moves on, so the filter sees this pass's cycle. Pad p taps in cycles p
                    // - 1 to 66 + p: 68 taps each, starting one cycle apart.
                    yield return Taps(h, pad => cycle >= pad - 1 && cycle < 67 + pad, pad => tapButtons[pad - 1]);
                    if (cycle == 0)
                    {
                        // One tap moves a ship 16, and pad 2 has not tapped yet.
                        Assert.Equal(16, h.Get<int>("player1advance"));
                        Assert.Equal(0, h.Get<int>("player2advance"));
                    }
                    if (cycle == 66)
                    {
                        // After 67 taps pad 1 is at 1072 (67 x 16) with no place yet. Its 68th
                        // tap, in cycle 67, is its last.
                        Assert.Equal(1072, h.Get<int>("player1advance"));
                        Assert.Equal(0, h.Get<int>("player1place"));
                    }
                }
                yield return h.WaitFor("the race to end", () => h.Get<bool>("spaceRaceOver"), 2);
                Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(1, 4).Select(p => h.Get<int>("player" + p + "place")));
                // The gains 1000, 500, 333 and 250 equal 1000 divided by the place, with 1000 / 3
                // cut to 333.
                Assert.Equal(new[] { 1000, 500, 333, 250 }, Scores(h).Zip(before, (a, b) => a - b));
                yield return h.WaitFor("the quiz again", () => !h.Get<bool>("spaceRaceTime"), 30);
            }
        }

        [Fact]
        public void CandyShopDropsBeansUntilTheTimerAndPaysByTaps()
        {
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return LongGameRound(h, 15);
                yield return h.WaitFor("the candy shop", () => h.Get<bool>("candyStart"), 30);
                Assert.Equal(12, h.Get<int>("questionCounter"));
                Assert.Contains("CandyShopVoice", h.Voices);
                int[] before = Scores(h);
                // timerCounter is set to 3 here, and the wait below allows only 5 seconds for
                // candyStart to go false.
                h.Set("timerCounter", 3f);

                for (int tap = 0; tap < 4; tap++)
                {
                    // Pad p taps while tap < 5 - p: pad 1 taps four times, pad 2 three, pad 3
                    // twice and pad 4 once.
                    yield return Taps(h, pad => tap < 5 - pad, pad => tapButtons[pad - 1]);
                }
                JellyBean bean = h.Get<JellyBean[]>("blueBean")[0];
                // The first four blueBean slots are filled and the fifth is empty. Bean 0's Y is
                // greater than -8.
                Assert.NotNull(h.Get<JellyBean[]>("blueBean")[3]);
                Assert.Null(h.Get<JellyBean[]>("blueBean")[4]);
                Assert.True(bean.jellyBeanPosition.Y > -8);

                yield return h.WaitFor("the timer", () => !h.Get<bool>("candyStart"), 5);
                yield return h.WaitFor("the scores", () => h.Get<bool>("candyAddScore"), 10);
                // The counts match each pad's taps, and JarState runs from 1 for the most taps to
                // 4 for the fewest. Each tap is worth 250, so pad 1's four taps gain 1000.
                Assert.Equal(new[] { 4, 3, 2, 1 }, Enumerable.Range(1, 4).Select(p => h.Get<int>("player" + p + "count")));
                Assert.Equal(new[] { 1, 2, 3, 4 }, Enumerable.Range(1, 4).Select(p => h.Get<int>("player" + p + "JarState")));
                Assert.Equal(new[] { 1000, 750, 500, 250 }, Scores(h).Zip(before, (a, b) => a - b));
                yield return h.WaitFor("the quiz again", () => !h.Get<bool>("candyShopTime"), 30);
            }
        }

        /// <summary>Reads the finished frame, after every other component has drawn.</summary>
        class Probe : DrawableGameComponent
        {
            public Color[] Pixels;

            public Probe(Game game) : base(game)
            {
                DrawOrder = int.MaxValue;
            }

            public override void Draw(GameTime gameTime)
            {
                // A new array is made each frame, sized to the back buffer, and filled row by row.
                Pixels = new Color[GraphicsDevice.PresentationParameters.BackBufferWidth * GraphicsDevice.PresentationParameters.BackBufferHeight];
                GraphicsDevice.GetBackBufferData(Pixels);
            }

            public Color At(int x, int y)
            {
                // For a buffer 1280 wide, At(10, 10) reads index 10 x 1280 + 10 = 12810.
                return Pixels[y * GraphicsDevice.PresentationParameters.BackBufferWidth + x];
            }
        }

        [Fact]
        public void SafeZoneComponentBlacksOutBeyondTheTitleSafeArea()
        {
            Probe probe = null;
            // probe is set inside setup, which Play calls before game.Run. That is why Script is a
            // local function that captures probe instead of a static one.
            Harness.Play(h => Script(h), setup: game => new GameComponent[] { new SafeZoneComponent(game), probe = new Probe(game) });

            IEnumerable Script(Harness h)
            {
                yield return h.Screen("Title");
                yield return h.Frames(2);
                // The centre gives the title's colour. Black at x 100 and y 50, but the title's
                // colour at x 140, show where the blacked-out border ends.
                Color title = probe.At(640, 360);
                Assert.NotEqual(Color.Black, title);
                Assert.Equal(Color.Black, probe.At(10, 10));
                Assert.Equal(Color.Black, probe.At(100, 360));
                Assert.Equal(Color.Black, probe.At(640, 50));
                Assert.Equal(title, probe.At(140, 360));
            }
        }

        [Fact]
        public void DrawSafeZoneBlacksOutTheBorderDuringAMinigame()
        {
            Probe probe = null;
            // No SafeZoneComponent is added here, so any black border must come from the game's
            // own drawing.
            Harness.Play(h => Script(h), setup: game => new GameComponent[] { probe = new Probe(game) });

            IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                yield return h.StartWith(1);
                yield return h.Frames(2);
                // During the quiz the corner is not black.
                Assert.NotEqual(Color.Black, probe.At(10, 10));

                // The script sets the Space Race fields directly; Harness.Set parses the string
                // "StartGame" to the field's enum. Three frames later both far corners are black.
                h.Set("curtainSpacePos", new Vector2(0, -820));
                h.Set("spaceRGameState", "StartGame");
                h.Set("realSpaceRace", true);
                h.Set("spaceRaceTime", true);
                yield return h.Frames(3);
                Assert.Equal(Color.Black, probe.At(10, 10));
                Assert.Equal(Color.Black, probe.At(1270, 710));
            }
        }
    }
}
