/*
 * Calls Game1's rule methods by name through Harness.WithGame, Harness.Call and Harness.Get, and
 * checks the results on small hand-made tables. The question-table tests build rows with Rows and
 * pass them to the drawing, shifting and line-breaking methods. They then read back both the shown
 * strings and the in-place changes to the table. The remaining tests cover the scoring helpers,
 * SafeZone, AnimationPlayer frame timing and JellyBean motion, the last with no game at all.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace TriviaGame.Tests
{
    /// <summary>The game's rules, called on a Game1 that is made but not run.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Builds count question rows plus one spare row. Column 0 holds "q"+i, columns 1 to 4 hold
        /// "q"+i+"a1" to "a4" with a1 as the right answer, and column 5 and the whole last row stay
        /// null. For example, Rows(3) gives q0, q1, q2 and a null row at index 3.
        /// </summary>
        static string[,] Rows(int count)
        {
            string[,] rows = new string[count + 1, 6];
            for (int i = 0; i < count; i++)
            {
                rows[i, 0] = "q" + i;
                for (int a = 1; a <= 4; a++)
                {
                    rows[i, a] = "q" + i + "a" + a;
                }
            }
            return rows;
        }

        [Fact]
        public void RandomizeAnswerShowsTheFourAnswersShuffledWithTheFirstMarkedCorrect()
        {
            Harness.WithGame(game =>
            {
                int[] correctSlots = new int[4];
                // A hundred runs, each on a fresh table because the call changes rows in place.
                for (int run = 0; run < 100; run++)
                {
                    string[,] rows = Rows(3);
                    Harness.Call(game, "RandomizeAnswer", 1, rows, 2);
                    string[] shown = Enumerable.Range(1, 4).Select(i => (string)Harness.Get(game, "dispalyAnswer" + i)).ToArray();
                    int correct = (int)Harness.Get(game, "correctAnswer");

                    // The question is shown with one leading space.
                    Assert.Equal(" q1", Harness.Get(game, "dispalyQuestion"));
                    Assert.Equal(new[] { "q1a1", "q1a2", "q1a3", "q1a4" }, shown.OrderBy(a => a));
                    // The first answer column is the right one, wherever the shuffle put it.
                    Assert.Equal("q1a1", shown[correct]);
                    correctSlots[correct]++;

                    // The used row is blanked and the rows above it move down over it.
                    Assert.Equal(new[] { "q0", "q2", "", null }, Enumerable.Range(0, 4).Select(i => rows[i, 0]));
                    // Row 1 now holds all of q2's columns, so whole rows move, not only the
                    // question.
                    Assert.Equal("q2a1", rows[1, 1]);
                }
                // Each of the four slots held the right answer at least once in the hundred runs,
                // so the shuffle does not pin it to one place.
                Assert.All(correctSlots, count => Assert.True(count > 0));
            });
        }

        [Fact]
        public void RandomizeAnswerDrawsAgainPastUsedRows()
        {
            Harness.WithGame(game =>
            {
                string[,] rows = Rows(2);
                // With row 0 blanked as used, a call for row 0 moves on and shows q1.
                rows[0, 0] = "";
                Harness.Call(game, "RandomizeAnswer", 0, rows, 2);
                Assert.Equal(" q1", Harness.Get(game, "dispalyQuestion"));
            });
        }

        [Fact]
        public void ShiftsPackAnswersLeftAndUsedRowsUp()
        {
            Harness.WithGame(game =>
            {
                string[,] rows = Rows(4);
                // Blanking answer 2 of row 2 makes shiftQuestionDown pack the remaining answers
                // left, leaving "" in column 4.
                rows[2, 2] = "";
                Harness.Call(game, "shiftQuestionDown", 2, rows);
                Assert.Equal(new[] { "q2a1", "q2a3", "q2a4", "" }, Enumerable.Range(1, 4).Select(a => rows[2, a]));

                rows = Rows(4);
                rows[1, 0] = "";
                // With row 1 blanked, q2 moves up into it and row 2 becomes "", while q3 at row 3
                // stays put with 2 passed.
                Harness.Call(game, "shiftArrayDown", rows, 2);
                Assert.Equal(new[] { "q0", "q2", "", "q3" }, Enumerable.Range(0, 4).Select(i => rows[i, 0]));
                Assert.Equal("q2a4", rows[1, 4]);
            });
        }

        [Fact]
        public void LongQuestionsAndAnswersBreakAtASpaceWithinFiftyTwoCharacters()
        {
            Harness.WithGame(game =>
            {
                // atSpace is 61 characters with its only space at index 50; inWord is 66
                // characters with its only space at index 45.
                string atSpace = new string('a', 50) + " " + new string('b', 10);
                string inWord = new string('a', 45) + " " + new string('b', 20);

                Harness.Set(game, "dispalyQuestion", "  Short question?  ");
                Harness.Call(game, "BreakDisplayQuestion");
                // Short text is trimmed and given one leading space.
                Assert.Equal(" Short question?", Harness.Get(game, "dispalyQuestion"));

                Harness.Set(game, "dispalyQuestion", atSpace);
                Harness.Call(game, "BreakDisplayQuestion");
                // The space at index 50 becomes "\n ", so each line starts with a space.
                Assert.Equal(" " + new string('a', 50) + "\n " + new string('b', 10), Harness.Get(game, "dispalyQuestion"));

                Harness.Set(game, "dispalyQuestion", inWord);
                Harness.Call(game, "BreakDisplayQuestion");
                // With the space at index 45, the break goes in after it, giving " \n" and a
                // second line with no leading space.
                Assert.Equal(" " + new string('a', 45) + " \n" + new string('b', 20), Harness.Get(game, "dispalyQuestion"));

                string[] answers = { inWord, " short ", atSpace, inWord };
                for (int i = 0; i < 4; i++)
                {
                    Harness.Set(game, "dispalyAnswer" + (i + 1), answers[i]);
                }
                Harness.Call(game, "BreakDisplayAnswer");
                // Answers break the same two ways but get no leading space, and " short " is
                // trimmed.
                Assert.Equal(new[] { new string('a', 45) + " \n" + new string('b', 20), "short", new string('a', 50) + "\n " + new string('b', 10), new string('a', 45) + " \n" + new string('b', 20) },
                    Enumerable.Range(1, 4).Select(i => Harness.Get(game, "dispalyAnswer" + i)));
            });
        }

        [Fact]
        public void CompareScoresNamesASingleTopScoreElseATie()
        {
            Harness.WithGame(game =>
            {
                // Returns the seat of a single highest score, or 0 when the top is shared, as with
                // 300 twice or with three seats at 0 above -200.
                Assert.Equal(1, Harness.Call(game, "CompareScores", 300, 100, 0, 0));
                Assert.Equal(4, Harness.Call(game, "CompareScores", 0, 0, 0, 500));
                Assert.Equal(0, Harness.Call(game, "CompareScores", 300, 100, 300, 0));
                Assert.Equal(0, Harness.Call(game, "CompareScores", -200, 0, 0, 0));
            });
        }

        [Fact]
        public void PlacesPayRacePointsByDivisionAndCandyPointsByTable()
        {
            Harness.WithGame(game =>
            {
                // Each call adds the last argument divided by each seat's place. The first call
                // gives 1000, 500, 333 and 250 by integer division. The second adds 0 for places
                // -1 and 0 and adds 1000 and 500 for places 1 and 2, so seats 3 and 4 end at 1333
                // and 750.
                Harness.Call(game, "dividePointsBy", 1, 2, 3, 4, 1000);
                Harness.Call(game, "dividePointsBy", -1, 0, 1, 2, 1000);
                Assert.Equal(new[] { 1000, 500, 1333, 750 }, Enumerable.Range(1, 4).Select(p => (int)Harness.Get(game, "player" + p + "Score")));

                // Places 1 to 4 pay 1000, 750, 500 and 250; places 0 and 5 pay 0.
                Assert.Equal(new object[] { 0, 1000, 750, 500, 250, 0 }, Enumerable.Range(0, 6).Select(place => Harness.Call(game, "CandyScoreReturn", place)));
            });
        }

        [Fact]
        public void TitleSafeAreaKeepsTheCentredShareOfTheViewport()
        {
            Harness.WithGame(game =>
            {
                // The sizes fit a 1280×720 viewport: 90% is 1152×648, centred with margins
                // (1280−1152)/2 = 64 and (720−648)/2 = 36.
                Assert.Equal(new Rectangle(64, 36, 1152, 648), SafeZone.GetTitleSafeArea(game.GraphicsDevice, 0.9f));
                Rectangle inner = SafeZone.GetTitleSafeArea(game.GraphicsDevice, 0.8f);
                Assert.Equal(new Point(1024, 576), inner.Size);
                // At 80% the margins are 128 and 72; the ranges also allow them to round down by
                // one.
                Assert.InRange(inner.X, 127, 128);
                Assert.InRange(inner.Y, 71, 72);
            });
        }

        [Fact]
        public void AnimationLoopsOrHoldsItsLastFrame()
        {
            Harness.WithGame(game =>
            {
                Texture2D strip = new Texture2D(game.GraphicsDevice, 640, 64);
                SpriteBatch batch = new SpriteBatch(game.GraphicsDevice);
                Animation looping = new Animation(strip, 0.05f, true);
                AnimationPlayer player = new AnimationPlayer();

                // Drawing before any animation has been played throws.
                Assert.Throws<NotSupportedException>(() => player.Draw(new GameTime(), batch, Vector2.Zero, SpriteEffects.None, Rectangle.Empty));

                batch.Begin();
                player.PlayAnimation(looping);
                // 0.12 s at 0.05 s a frame is 2.4 frames, so frame 2.
                player.Draw(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.12)), batch, Vector2.Zero, SpriteEffects.None, Rectangle.Empty);
                Assert.Equal(2, player.FrameIndex);
                // Another 0.45 s makes 0.57 s, or 11.4 frames; the strip gives ten frames, so the
                // looping animation wraps to 1.
                player.Draw(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.45)), batch, Vector2.Zero, SpriteEffects.None, Rectangle.Empty);
                Assert.Equal(1, player.FrameIndex);
                player.PlayAnimation(looping);
                // Playing the animation that is already running keeps its frame.
                Assert.Equal(1, player.FrameIndex);

                player.PlayAnimation(new Animation(strip, 0.05f, false));
                // A different animation starts at frame 0.
                Assert.Equal(0, player.FrameIndex);
                player.Draw(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(2)), batch, Vector2.Zero, SpriteEffects.None, Rectangle.Empty);
                // 2 s would be 40 frames, but a non-looping animation holds its last one, 9.
                Assert.Equal(9, player.FrameIndex);
                batch.End();
            });
        }

        [Fact]
        public void JellyBeanFallsToItsRestAndFadesOutPastEighty()
        {
            JellyBean bean = new JellyBean();
            bean.setJellyBean(null, new Vector2(203, -8));
            // jellyBeanAlpha is read by reflection as a non-public instance field.
            byte Alpha() { return (byte)typeof(JellyBean).GetField("jellyBeanAlpha", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bean); }

            for (int i = 0; i < 5; i++)
            {
                bean.Update();
            }
            // Five updates take Y from -8 to 72 with the bean still fully opaque.
            Assert.Equal(72, bean.jellyBeanPosition.Y);
            Assert.Equal(255, Alpha());
            bean.Update();
            // The next update takes it past 80, and the alpha falls by 15.
            Assert.Equal(240, Alpha());
            for (int i = 0; i < 50; i++)
            {
                bean.Update();
            }
            // Fifty more updates leave it at rest at Y 328 with alpha 0.
            Assert.Equal(new Vector2(203, 328), bean.jellyBeanPosition);
            Assert.Equal(0, Alpha());
        }
    }
}
