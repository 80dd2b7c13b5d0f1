using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using TriviaGame.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TriviaGame.Tests
{
    /// <summary>
    /// Runs Game1 as Program does, with the four virtual pads attached, and steps a script from a
    /// component inside the game loop, once a drawn frame, so that SDL reads the pads between two
    /// steps. A script yields waits (Func&lt;bool&gt;, true when done) or nested scripts; each wait
    /// fails the test after its time is up.
    /// </summary>
    public class Harness : DrawableGameComponent
    {
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        readonly Game1 trivia;
        public VirtualPads Pads;
        public int Frame;
        /// <summary>Every voice line started so far, in order.</summary>
        public readonly List<string> Voices = new List<string>();
        Cue lastVoice;
        readonly Stack<IEnumerator> scripts = new Stack<IEnumerator>();
        Func<bool> wait;
        int waitEnd;
        string waitName;
        Exception failure;
        bool done;

        Harness(Game1 game) : base(game)
        {
            trivia = game;
        }

        /// <summary>
        /// Plays the script through; with gameEnds, the game is to end by itself before the script
        /// does.
        /// </summary>
        public static void Play(Func<Harness, IEnumerable> script, bool trial = true, bool gameEnds = false, Func<Game, GameComponent[]> setup = null)
        {
            Guide.IsTrialMode = trial;
            try
            {
                using (Game1 game = new Game1())
                {
                    Harness harness = new Harness(game);
                    harness.Pads = VirtualPads.Attach();
                    harness.scripts.Push(script(harness).GetEnumerator());
                    game.Components.Add(harness);
                    foreach (GameComponent component in setup?.Invoke(game) ?? new GameComponent[0])
                    {
                        game.Components.Add(component);
                    }
                    game.Run();
                    if (harness.failure != null)
                    {
                        throw new Exception("Failed at frame " + harness.Frame, harness.failure);
                    }
                    Assert.True(harness.done != gameEnds, gameEnds ? "the game did not end" : "the game ended before the script did");
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
                ForgetDisposedGame();
            }
        }

        /// <summary>Makes a Game1 as Program does, without running it, for the rules' tests.</summary>
        public static void WithGame(Action<Game1> test)
        {
            try
            {
                using (Game1 game = new Game1())
                {
                    test(game);
                }
            }
            finally
            {
                ForgetDisposedGame();
            }
        }

        /// <summary>
        /// MonoGame keeps two statics past a disposed Game: the GL context, to be deleted on the
        /// next frame (after SDL has quit, so that crashes), and the audio state, which then says
        /// started with no OpenAL context. Both are reset so the next test can run a new Game.
        /// </summary>
        static void ForgetDisposedGame()
        {
            ((IList)typeof(GraphicsDevice).GetField("_disposeContexts", any).GetValue(null)).Clear();
            typeof(SoundEffect).GetField("_systemState", any).SetValue(null, 0);
        }

        // Voice lines are short, so they are looked for on every update, drawn or not.
        public override void Update(GameTime gameTime)
        {
            Cue voice = Get<Cue>("voiceCue");
            if (voice != null && voice != lastVoice)
            {
                Voices.Add(voice.Name);
            }
            lastVoice = voice;
        }

        public override void Draw(GameTime gameTime)
        {
            Frame++;
            if (done || failure != null)
            {
                return;
            }
            try
            {
                Step();
            }
            catch (Exception e)
            {
                failure = e;
                Finish();
            }
        }

        void Step()
        {
            while (wait == null || wait())
            {
                wait = null;
                if (scripts.Count == 0)
                {
                    done = true;
                    Finish();
                    return;
                }
                if (!scripts.Peek().MoveNext())
                {
                    scripts.Pop();
                    continue;
                }
                object next = scripts.Peek().Current;
                if (next is IEnumerable nested)
                {
                    scripts.Push(nested.GetEnumerator());
                }
                else
                {
                    wait = (Func<bool>)next;
                    waitEnd = Frame + 60 * 60;
                    waitName = "a wait";
                    if (next is Func<bool> f && f.Target is Until until)
                    {
                        waitEnd = Frame + (int)(until.Seconds * 60);
                        waitName = until.Name;
                    }
                }
            }
            if (Frame > waitEnd)
            {
                throw new TimeoutException("Timed out waiting for " + waitName);
            }
        }

        // Unplugs the pads while the game still pumps SDL's events, then ends it.
        void Finish()
        {
            Pads.Detach();
            Game.Exit();
        }

        class Until
        {
            public Func<bool> Condition;
            public double Seconds;
            public string Name;
            public bool Check() { return Condition(); }
        }

        /// <summary>Waits until the condition holds, for at most the given seconds of game time.</summary>
        public Func<bool> WaitFor(string name, Func<bool> condition, double seconds = 30)
        {
            return new Until { Condition = condition, Seconds = seconds, Name = name }.Check;
        }

        public Func<bool> Frames(int count)
        {
            int end = Frame + count;
            return () => Frame >= end;
        }

        public IEnumerable Tap(int pad, string control, int frames = 3)
        {
            Pads.Set(pad, control, 1);
            yield return Frames(frames);
            Pads.Set(pad, control, 0);
            yield return Frames(frames);
        }

        public IEnumerable Push(int pad, string stick, float value)
        {
            Pads.Set(pad, stick, value);
            yield return Frames(3);
            Pads.Set(pad, stick, 0);
            yield return Frames(3);
        }

        public T Get<T>(string name)
        {
            return (T)Get(trivia, name);
        }

        public void Set(string name, object value)
        {
            Set(trivia, name, value);
        }

        public static object Get(Game1 game, string name)
        {
            return Field(name).GetValue(game);
        }

        public static void Set(Game1 game, string name, object value)
        {
            FieldInfo field = Field(name);
            field.SetValue(game, field.FieldType.IsEnum && value is string s ? Enum.Parse(field.FieldType, s) : value);
        }

        public string State(string name = "gameState")
        {
            return Field(name).GetValue(trivia).ToString();
        }

        public object Call(string name, params object[] args)
        {
            return Call(trivia, name, args);
        }

        public static object Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo method in target.GetType().GetMethods(any))
            {
                if (method.Name == name && method.GetParameters().Length == args.Length)
                {
                    try
                    {
                        return method.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(name);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, any) ?? throw new MissingFieldException(name);
        }

        /// <summary>
        /// Waits for a state's screen to be loaded and its menu board to be down and taking input.
        /// </summary>
        public Func<bool> Screen(string state)
        {
            return WaitFor(state + " screen", () => State() == state && Get<bool>("endLoading") && Get<bool>("fadeInDone") && Get<bool>("menuReady"));
        }

        /// <summary>From the start to the main menu taking input: A at the title, released.</summary>
        public IEnumerable ToMainMenu()
        {
            yield return Screen("Title");
            yield return Tap(1, "A");
            yield return WaitFor("the main menu", () => Get<bool>("titleDone") && Get<bool>("menuReady"));
        }

        /// <summary>The answer buttons by on-screen slot: Y = 0, X = 1, B = 2, A = 3.</summary>
        public static readonly string[] AnswerButtons = { "Y", "X", "B", "A" };

        /// <summary>From the start to avatar select through the given menu rows.</summary>
        public IEnumerable ToAvatar(params int[] rows)
        {
            yield return ToMainMenu();
            foreach (int row in rows)
            {
                yield return Choose(row);
            }
            yield return Screen("Avatar");
        }

        /// <summary>Joins the pads' seats and starts the game with Start.</summary>
        public IEnumerable StartWith(params int[] pads)
        {
            foreach (int pad in pads)
            {
                yield return Tap(pad, "A");
            }
            yield return Tap(pads[0], "Start");
            yield return WaitFor("the main game", () => State() == "MainGame1" && Get<bool>("endLoading") && Get<bool>("fadeInDone"));
        }

        /// <summary>Waits until a question's answers are all shown and its timer runs.</summary>
        public Func<bool> Question()
        {
            return WaitFor("a question", () => Get<bool>("questionReady") && Get<bool>("timeCount") && !Get<bool>("voicePlaying"));
        }

        /// <summary>The turn player picks a category with a button, fired on release.</summary>
        public IEnumerable Pick(string button)
        {
            yield return WaitFor("the category choice", () => !Get<bool>("questionReady") && !Get<bool>("voicePlaying") && Get<int>("questionsAsked") == 0);
            yield return Tap(Get<int>("whosTurn"), button);
        }

        /// <summary>Moves the cursor to a row of the page on screen and chooses it.</summary>
        public IEnumerable Choose(int row)
        {
            while (Get<int>("cursorSet") != row)
            {
                yield return Push(1, "LeftY", -1);
            }
            yield return Tap(1, "A");
            yield return WaitFor("the next menu page", () => Get<bool>("menuReady") || State() != "Title");
        }
    }
}
