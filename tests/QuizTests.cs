/*
 * Plays scripted quiz rounds through Harness and checks turns, categories, timing, scoring and the
 * game's end against the question files. Each test hands Harness.Play a local iterator that yields
 * the harness's steps. Between steps, asserts read the game's fields by name through h.Get or
 * change them through h.Set. CheckShown ties the screen back to files by matching the shown
 * question to one entry and the shown answers to that entry's answers. Right and Wrong turn the
 * correctAnswer slot into a button to tap.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace TriviaGame.Tests
{
    public class QuizTests
    {
        /// <summary>The question files' entries by category: question, then the correct answer first.</summary>
        static readonly Dictionary<string, string[][]> files = new[] { "music", "anime", "movies", "games", "battle" }.ToDictionary(
            name => name,
            name => XDocument.Load("Content/Questions/" + name + ".xml").Root.Elements("entry")
                .Select(e => e.Elements().Select(x => x.Value).ToArray()).ToArray());

        /// <summary>
        /// Undoes the game's line breaking so shown text can be compared with the file. A break
        /// shows as "\n " or " \n", so dropping "\n" and trimming leaves one space at the break,
        /// e.g. " aaa\n bbb" becomes "aaa bbb".
        /// </summary>
        static string Plain(string shown)
        {
            return shown.Replace("\n", "").Trim();
        }

        /// <summary>Checks the question on screen: from the category, its four answers, one marked correct.</summary>
        static string[] CheckShown(Harness h, params string[] categories)
        {
            string question = Plain(h.Get<string>("dispalyQuestion"));
            // Single throws unless exactly one entry across the given categories has this
            // question, so the call also proves the question came from those categories.
            string[] entry = categories.SelectMany(c => files[c]).Single(e => e[0] == question);
            string[] shown = { "dispalyAnswer1", "dispalyAnswer2", "dispalyAnswer3", "dispalyAnswer4" };
            shown = shown.Select(name => Plain(h.Get<string>(name))).ToArray();
            // Answers are compared as sorted lists because the game shuffles them into the four
            // slots.
            Assert.Equal(entry.Skip(1).OrderBy(a => a), shown.OrderBy(a => a));
            // entry[1] is the file's right answer, so the slot named by correctAnswer must show
            // it.
            Assert.Equal(entry[1], shown[h.Get<int>("correctAnswer")]);
            return entry;
        }

        static string Right(Harness h)
        {
            return Harness.AnswerButtons[h.Get<int>("correctAnswer")];
        }

        static string Wrong(Harness h)
        {
            // The slot after the right one, wrapping 3 to 0, is always another of the four, e.g.
            // correctAnswer 3 taps AnswerButtons[0].
            return Harness.AnswerButtons[(h.Get<int>("correctAnswer") + 1) % 4];
        }

        [Fact]
        public void TurnPlayerPicksACategoryForThreeQuestionsAndScoresSecondsLeft()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                yield return h.StartWith(1);

                yield return h.WaitFor("the category choice", () => !h.Get<bool>("voicePlaying"));
                // Holding Y for ten frames readies no question; questionReady turns true only
                // after Y is released, so the pick is taken on release.
                h.Pads.Set(1, "Y", 1);
                yield return h.Frames(10);
                Assert.False(h.Get<bool>("questionReady"));
                h.Pads.Set(1, "Y", 0);
                yield return h.Frames(3);
                Assert.True(h.Get<bool>("questionReady"));
                // checkQuestionDisplayable 1 goes with Y and music here; 2 goes with X and anime
                // further down.
                Assert.Equal(1, h.Get<int>("checkQuestionDisplayable"));

                // A right answer: the seconds left times 100, counted up on screen.
                yield return h.Question();
                CheckShown(h, "music");
                yield return h.Tap(1, Right(h));
                int score = h.Get<int>("player1Score");
                Assert.Equal(h.Get<int>("player1Time") * 100, score);
                // Answered straight away, 25 to 30 seconds remain, e.g. 28 left scores 2800.
                Assert.InRange(h.Get<int>("player1Time"), 25, 30);
                // Just after the tap the shown score sits strictly between 0 and the real score.
                Assert.InRange(h.Get<int>("player1ScoreDispaly"), 1, score - 1);
                yield return h.WaitFor("the score to count up", () => h.Get<int>("player1ScoreDispaly") == score, 3);

                // A wrong answer adds nothing; the category stays for three questions.
                yield return h.Question();
                // questionsAsked counts the questions within the current turn.
                Assert.Equal(2, h.Get<int>("questionsAsked"));
                CheckShown(h, "music");
                yield return h.Tap(1, Wrong(h));
                Assert.Equal(score, h.Get<int>("player1Score"));

                yield return h.Question();
                Assert.Equal(3, h.Get<int>("questionsAsked"));
                CheckShown(h, "music");
                yield return h.Tap(1, Right(h));
                // After the turn's third question questionsAsked returns to 0, and with only seat
                // 1 playing whosTurn stays 1.
                yield return h.WaitFor("the next turn", () => h.Get<int>("questionsAsked") == 0 && !h.Get<bool>("voicePlaying"));
                // questionCounter reads 21 once these three questions are done.
                Assert.Equal(21, h.Get<int>("questionCounter"));
                Assert.Equal(1, h.Get<int>("whosTurn"));

                // Music was just played, so Y is refused; X picks anime.
                yield return h.Tap(1, "Y");
                // Ten frames after the refused tap no question has been readied.
                yield return h.Frames(10);
                Assert.False(h.Get<bool>("questionReady"));
                yield return h.Pick("X");
                yield return h.Question();
                Assert.Equal(2, h.Get<int>("checkQuestionDisplayable"));
                CheckShown(h, "anime");
            }
        }

        [Fact]
        public void TimerEndsAnUnansweredQuestionWithNoScore()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                yield return h.StartWith(1);
                yield return h.Pick("A");
                yield return h.Question();
                // A new question's timer starts near 30 seconds, and its shown whole-second value
                // is 29 or 30.
                Assert.InRange(h.Get<float>("timerCounter"), 29f, 31f);
                Assert.InRange(h.Get<int>("timerDisplay"), 29, 30);
                // Cutting the timer to 2 seconds lets it run out without waiting the full time.
                h.Set("timerCounter", 2f);
                yield return h.WaitFor("the time to run out", () => !h.Get<bool>("timeCount"), 3);
                Assert.Equal(0, h.Get<int>("player1Score"));
                // The timeout moves on to the turn's second question, still from the category A
                // picked.
                yield return h.Question();
                Assert.Equal(2, h.Get<int>("questionsAsked"));
                CheckShown(h, "games");
            }
        }

        [Fact]
        public void RapidFireAsksRandomCategoryQuestionsUntilTheCountIsUsed()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 1, 0);
                yield return h.StartWith(1);
                HashSet<string> categories = new HashSet<string>();
                // Ten questions: questionCounter already shows the remaining count when each one
                // appears, 9 on the first and 0 on the last.
                for (int left = 9; left >= 0; left--)
                {
                    yield return h.Question();
                    Assert.Equal(left, h.Get<int>("questionCounter"));
                    string[] entry = CheckShown(h, "music", "anime", "movies", "games");
                    // Contains compares arrays by reference, which works because CheckShown
                    // returns the very array held in files; Single then names its one category.
                    categories.Add(files.Single(f => f.Value.Contains(entry)).Key);
                    yield return h.Tap(1, Right(h));
                }
                yield return h.WaitFor("the game to finish", () => h.Get<bool>("gameFinish"), 5);
                // More than one category across the ten questions shows the category changes
                // between questions rather than being set once.
                Assert.True(categories.Count > 1);
            }
        }

        [Fact]
        public void GameEndDropsTheCurtainShowsTheWinnerAndStartReturnsToTheTitle()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                yield return h.StartWith(2);
                // Giving seat 2 the only points and zeroing questionCounter makes the game end
                // with seat 2 ahead.
                h.Set("player2Score", 1500);
                h.Set("questionCounter", 0);
                yield return h.WaitFor("the curtain", () => h.Get<bool>("endCurtainDown"), 5);
                Assert.Contains("Ending", h.Voices);
                // gameWinner holds the player number with the top score.
                Assert.Equal(2, h.Get<int>("gameWinner"));
                // Start on the ending screen leads back to the title.
                yield return h.Tap(1, "Start");
                yield return h.Screen("Title");
            }
        }

        [Fact]
        public void MultiplayerWaitsForEveryAnswerThenBattlesAndPassesTheTurn()
        {
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(1, 0);
                yield return h.StartWith(2, 3);
                // Seats 2 and 3 play, so the turn may start at either and other is the remaining
                // seat.
                int first = h.Get<int>("whosTurn");
                int other = first == 2 ? 3 : 2;
                yield return h.Pick("B");

                // The turn player locks in first; scoring waits for the other seat.
                yield return h.Question();
                yield return h.Tap(first, Right(h));
                // A second tap by the same seat leaves the locked answer unchanged, so it stays
                // the right one.
                yield return h.Tap(first, Wrong(h));
                Assert.Equal(h.Get<int>("correctAnswer"), h.Get<int>("player" + first + "Answer"));
                Assert.True(h.Get<bool>("questionReady"));
                Assert.Equal(0, h.Get<int>("player" + first + "Score"));
                yield return h.Tap(other, Wrong(h));
                // Once the other seat answers, first's right answer scores its seconds left × 100,
                // and other's wrong one scores nothing.
                Assert.Equal(h.Get<int>("player" + first + "Time") * 100, h.Get<int>("player" + first + "Score"));
                Assert.Equal(0, h.Get<int>("player" + other + "Score"));

                // Sure odds, so a battle follows this round.
                h.Set("battleHigh", 2);
                // Two more rounds, both answered wrong, finish the turn's three questions.
                for (int i = 0; i < 2; i++)
                {
                    yield return h.Question();
                    CheckShown(h, "movies");
                    yield return h.Tap(first, Wrong(h));
                    yield return h.Tap(other, Wrong(h));
                }

                yield return h.Question();
                // The question after the turn's third is a battle question from the battle file,
                // and the turn has already passed to the other seat.
                Assert.True(h.Get<bool>("battleTime"));
                Assert.Contains("BattleVoice", h.Voices);
                CheckShown(h, "battle");
                Assert.Equal(other, h.Get<int>("whosTurn"));
                Assert.Equal(9, h.Get<int>("questionCounter"));
                int before = h.Get<int>("player" + first + "Score");
                yield return h.Tap(first, Wrong(h));
                yield return h.Tap(other, Right(h));
                // In battle a wrong answer costs that player's seconds left × 100, while a right
                // answer still adds its seconds × 100.
                Assert.Equal(before - h.Get<int>("player" + first + "Time") * 100, h.Get<int>("player" + first + "Score"));
                Assert.Equal(h.Get<int>("player" + other + "Time") * 100, h.Get<int>("player" + other + "Score"));
                // Seats 1 and 4 are not playing and stay at 0.
                Assert.Equal(0, h.Get<int>("player1Score"));
                Assert.Equal(0, h.Get<int>("player4Score"));
                Assert.False(h.Get<bool>("battleTime"));
            }
        }
    }
}
