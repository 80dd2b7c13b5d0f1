/*
 * Runs a trivia game for up to four gamepads: title and avatar menus, a turn-based question board
 * with timed battle questions, a rapid-fire mode, and two button-mashing minigames. Update polls
 * the pads through HandleInput, slides menus, keeps music and voice cues going and steps the
 * candy-shop states. Draw renders each mode and also advances most fades, curtains and the answer
 * timer. HandleInput requests a mode through changeState and newGameState, AnimateMenuMain applies
 * it once the menu leaves, and the change then reloads content in two passes behind a loader
 * image. Questions come from XML tables, drawn at random and consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml;

namespace TriviaGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //System Related
        const int backBufferWidth = 1024;
        /// <summary>
        /// Also serves as the bottom edge in AnimateMenuMain: an exiting menu board keeps falling
        /// until its top passes this Y. The drop target of 384 used there is half of this value.
        /// </summary>
        const int backBufferHeight = 768;
        /// <summary>
        /// Points per whole second left on the timer when an answer is scored. Locking in with 17
        /// shown adds 17 * 100 = 1700 for a right answer, or subtracts the same for a wrong battle
        /// answer.
        /// </summary>
        const int pointMultiply = 100;
        const int battleLow = 1;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// One generator shared by turn picks, question rows, answer order, battle rolls and the
        /// minigame choice, so the order of calls within a frame shapes the sequence each one sees.
        /// </summary>
        private Random randNum = new Random();
        /// <summary>
        /// Factor applied to sprite sizes, text and many HUD offsets, and also passed to
        /// SafeZone.GetTitleSafeArea. Changing it moves both the safe area and everything laid out
        /// inside it.
        /// </summary>
        public const float scale = 0.9f;
        //System Related 

        //Audio Related
        SoundEffect test;
        /// <summary>
        /// Created anew in each LoadContent pass from the XACT project files and disposed with its
        /// banks before the next pass. Update calls audioEngine.Update every frame so cues advance
        /// and report their state.
        /// </summary>
        public AudioEngine audioEngine;
        public WaveBank waveBank;
        public SoundBank soundBank;
        /// <summary>
        /// Cleared by AnimateEnd once the winner is known. That stops the category cross and
        /// question board from drawing and keeps CompareScores from running again;
        /// ResetMainGameVariables sets it back.
        /// </summary>
        private bool displayMainGame = true;

        /// <summary>
        /// voiceCue holds the narrator line now playing and bgmCue the music track. Both are
        /// replaced with new cues from soundBank rather than replayed.
        /// </summary>
        Cue voiceCue, bgmCue;
        float bgmVolume = 1.0f, voiceVolume = 1.0f, sfxVolume = 1.0f;
        /// <summary>
        /// Track number last requested through playBGM, 0 to 5; -1 means none, which lets Update
        /// pick the menu or game track once the loader has faded out. UnloadContent puts it back to
        /// -1 on every mode change.
        /// </summary>
        int songNum = -1;

        //Audio Related 

        //Time Related
        float _FPS, _TotalTime, _DisplayFPS;

        /// <summary>
        /// Set when a narrator cue finishes and on unload, cleared when the opening battle voice
        /// begins. Game music only starts, and minigame endings only restore music, while it is
        /// true.
        /// </summary>
        bool startGameVoice = true;
        //Time Related

        //Initializes Related
        bool isLoaded = false;
        //Initializes Related

        //Intro Related
        int gameWinner = 0;
        /// <summary>
        /// Origin passed to the scaled DrawString calls for the question and its answers.
        /// </summary>
        Vector2 vecZero = new Vector2(0, 0);

        /// <summary>
        /// Turns true once the intro line has finished and every A button is up. It hides the title
        /// image and lets HandleInput move the title cursor.
        /// </summary>
        bool titleDone = false;
        Texture2D titleScreen;
        /// <summary>
        /// Latches the first A press on the title so the intro line is queued once, and the check
        /// then waits for all four pads to release A.
        /// </summary>
        bool buttonCheckTitle = false;

        /// <summary>
        /// Covers the whole viewport; the loader, backgrounds, trophy pictures and black overlay
        /// are stretched into it, and curtains are sized from it.
        /// </summary>
        Rectangle fullScreen;
        
        /// <summary>
        /// Keeps AnimateEnd from marking the end twice. Once set in a finished game, setPlayVoice
        /// ignores every further request, so the ending line queued by HandleInput is not
        /// restarted.
        /// </summary>
        bool playEndVoice = false;
        //Intro Related

        //Trail Detection
        int whoPlaysTrial = 0;

        /// <summary>
        /// Refreshed from Guide.IsTrialMode at the top of each Update. In trial mode the
        /// multiplayer entry is refused and only the first pad to press A may join.
        /// </summary>
        bool trialMode;
        //Trail Detection

        //Loader Related
        bool loadedContent = false;
        /// <summary>
        /// Tells Draw to show the full loader frame and run the content pass; Draw clears it on
        /// that same frame, so the pass happens once per mode change.
        /// </summary>
        bool gameLoading = true;
        /// <summary>
        /// While true, LoadContent loads only the loader image. Draw clears it just before calling
        /// LoadContent again, which makes that call load the current mode's assets.
        /// </summary>
        bool startLoading = true;
        /// <summary>
        /// Once true, Draw skips the loader phases and draws menus or game. AnimateMenuMain clears
        /// it to bring the loader back on a mode change.
        /// </summary>
        bool endLoading = false;

        /// <summary>
        /// Also used as the texture of the black fade-in overlay, tinted to black with fade as its
        /// alpha.
        /// </summary>
        Texture2D loadScreen;

        /// <summary>
        /// Loader fade-out phase: started by the second LoadContent pass, finished when fade nearly
        /// reaches 0, at which point the black fade-in begins.
        /// </summary>
        bool fadeLoader = false;
        bool fadeLoaderDone = false;
        /// <summary>
        /// fadeIn runs the black overlay over the new screen; fadeInDone then gates the menu drop,
        /// space race and candy input, and the avatar board's starting height.
        /// </summary>
        bool fadeIn = false;
        bool fadeInDone = false;
        /// <summary>
        /// Set when the black fade-in ends; from then on Update calls AnimateMenuMain every frame.
        /// </summary>
        bool dropMenu = false;

        /// <summary>
        /// Shared by three fades in turn: the loader fade-in counts up to 255, the loader fade-out
        /// counts down as brightness and alpha, and the black overlay counts down as alpha. Each
        /// phase tests fade plus or minus fadeSpeed as an int before stepping, so the byte never
        /// wraps.
        /// </summary>
        byte fade = 255;

        /// <summary>
        /// Loader fade-in phase. Both start true, so the very first Draw completes the fade at once
        /// and goes straight into loading the title.
        /// </summary>
        bool fadeIntoLoader = true;
        bool fadeIntoLoaderDone = true;
        /// <summary>
        /// Step per frame for all three fades; 255 / 4 means a full fade takes about 64 frames.
        /// </summary>
        byte fadeSpeed = 4;
        //Loader Related

        //Question Related
        int vgMax = 99;
        /// <summary>
        /// These bounds limit the random row pick for each category table: Next(0, max) draws from
        /// rows 0 to max - 1. Each question taken moves its used row to index max and then lowers
        /// the bound by one, so used rows fall out of range. LoadContent resets them with the
        /// tables.
        /// </summary>
        int musicMax = 99;
        int animeMax = 99; 
        int moviesMax = 99;
        int battleMax = 49;

        SoundEffect sfx1;
        /// <summary>
        /// sfx1Loaded holds the latest click sound instance from playSFX; each call replaces it
        /// with a new one.
        /// </summary>
        SoundEffectInstance sfx1Loaded, sfx2Loaded;

        /// <summary>
        /// True from the moment a narrator line starts until checkVoiceStopped sees the cue
        /// stopped. The answer timer, menu movement, answer and category input, the space race
        /// start and the candy start all wait on it.
        /// </summary>
        bool voicePlaying = false;
        /// <summary>
        /// Set by setPlayVoice; checkVoicePlay only plays a line while it holds.
        /// </summary>
        bool canPlayVoice = false;
        bool bgMusicPlay = false;
        bool playBGMCheck = false;
        
        int voiceType = 0;
        /// <summary>
        /// Line number last requested through setPlayVoice; playVoice maps it to a cue name, 0 to
        /// 14.
        /// </summary>
        int quoteType = 0;

        bool normalGameTalk = false;
        bool candyShopTalk = false;
        bool spaceRaceTalk = false;
        bool gameWinnerTalk = false;
        bool rapidGameTalk = false;

        /// <summary>
        /// Becomes true when the black fade-in finishes; the opening battle question of a
        /// multiplayer game waits for it.
        /// </summary>
        bool startTime = false;
        
        bool endRoundVoice1 = false;
        bool endRoundVoice2 = false;

        bool beginGameVoice = false;

        /// <summary>
        /// Each row holds a question in column 0 and answers in columns 1 to 4, column 1 being the
        /// one scored as correct. RandomizeAnswer blanks cells as it consumes them and
        /// shiftArrayDown packs used rows out of range.
        /// </summary>
        string[,] videoGames;
        string[,] music;
        string[,] animeManga;
        string[,] moviesTV;
        string[,] battle;

        /// <summary>
        /// Text of the current question and its four answers in on-screen order, after wrapping by
        /// BreakDisplayQuestion and BreakDisplayAnswer.
        /// </summary>
        String dispalyQuestion;
        String dispalyAnswer1;
        String dispalyAnswer2;
        String dispalyAnswer3;
        String dispalyAnswer4;

        /// <summary>
        /// Column drawn on the current deal pass, from 1 up to answerLimit - 1.
        /// </summary>
        int answerRandom;

        bool correctSet = false;
        /// <summary>
        /// Slot 0 to 3 of the correct answer, top to bottom. It is compared with player answers,
        /// whose values 0 to 3 come from Y, X, B and A in that order.
        /// </summary>
        int correctAnswer;

        /// <summary>
        /// questionReady marks a question as chosen, which swaps the category cross for the
        /// question board; answerReady lets the text draw. Both clear when all players have
        /// answered or the timer reaches 0.
        /// </summary>
        bool questionReady = false;
        bool answerReady = false;

        Texture2D timeDisplay;
        Vector2 timeDisplayPos;
        /// <summary>
        /// Where the digits go inside the timer sprite; timerCountdown moves its X so one and two
        /// digit values both sit centered.
        /// </summary>
        Vector2 timeDisplayPos2;

        Texture2D questionBackground;
        Vector2 questionBackgroundPosition;

        Vector2 questionPosition;

        Vector2 display1Position;

        Vector2 display2Position;

        Vector2 display3Position;

        Vector2 display4Position;

        /// <summary>
        /// Positions are in viewport pixels around the screen center and pass through returnScaled,
        /// which scales them and adds the safe-zone offset.
        /// </summary>
        Vector2 vgQuestionsDispalyPos;
        Vector2 animeQuestionsDispalyPos;
        Vector2 musicQuestionsDispalyPos;
        Vector2 moviesQuestionsDispalyPos;

        /// <summary>
        /// The 1 sprites are the normal look; the 2 sprites mark the category chosen this turn.
        /// </summary>
        Texture2D vgQuestionsDispaly1;
        Texture2D animeQuestionsDispaly1;
        Texture2D musicQuestionsDispaly1;
        Texture2D moviesQuestionsDispaly1;

        Texture2D vgQuestionsDispaly2;
        Texture2D animeQuestionsDispaly2;
        Texture2D musicQuestionsDispaly2;
        Texture2D moviesQuestionsDispaly2;

        /// <summary>
        /// Center of the cross, faded in and out with checkColor like the four categories.
        /// </summary>
        Texture2D categoryQuestionsDisplay;
        Vector2 categoryQuestionsPos;
        
        /// <summary>
        /// Player 1 to 4 who picks the category; 0 marks a battle question, after which the player
        /// who locked in with the most time left becomes chooser. Update replaces 0 with a random
        /// player every frame in game modes.
        /// </summary>
        int whosTurn = 0;
        /// <summary>
        /// Category chosen for the current turn: 1 music, 2 anime, 3 movies, 4 games, 0 none. It
        /// feeds the next two questions of the turn, highlights that sprite and keeps the next
        /// chooser from picking it again.
        /// </summary>
        int checkQuestionDisplayable = 0;
        /// <summary>
        /// Questions left in the game. Turn-based modes subtract 3 after each turn of three and
        /// rapid fire subtracts 1 per question; at 0 with no question up the game finishes. In
        /// multiplayer, reaching 12 or 24 after a subtraction can start a minigame.
        /// </summary>
        int questionCounter = 0;
        /// <summary>
        /// Questions asked in the current turn: 0 waits for a category, 1 and 2 draw from the same
        /// category without input, 3 passes the turn on. Rapid fire holds it at 1.
        /// </summary>
        int questionsAsked = 0;

        /// <summary>
        /// Set every frame while questionCounter is 0 and no question is up; answer and round logic
        /// then stop, AnimateEnd runs, and Start returns to the title.
        /// </summary>
        bool gameFinish = false;

        /// <summary>
        /// Real scores. The HUD shows the display copies, which animateScore walks toward these.
        /// </summary>
        int player1Score = 0;
        int player2Score = 0;
        int player3Score = 0;
        int player4Score = 0;
        //Question Related

        //Animation Related
        int player1ScoreDispaly = 0;
        /// <summary>
        /// Displayed scores. animateScore raises each by 100 a frame toward the real score and
        /// snaps down at once, and the question board waits until all four match.
        /// </summary>
        int player2ScoreDispaly = 0;
        int player3ScoreDispaly = 0;
        int player4ScoreDispaly = 0;

        /// <summary>
        /// checkColor fades the category cross in and out. checkColor2's alpha runs from 0 to 255
        /// as a 17-frame delay before the question text begins to fade in.
        /// </summary>
        Color checkColor = new Color(Color.White, 0);
        Color checkColor2 = new Color(Color.White, 0);
        /// <summary>
        /// Alphas start at 0 and move in steps of 15. Since 255 is 17 * 15 they land exactly on 0
        /// or 255 and the byte never wraps.
        /// </summary>
        Color questionColor = new Color(Color.Black, 0);

        Color answer1Color = new Color(Color.Black, 0);
        Color answer2Color = new Color(Color.Black, 0);
        Color answer3Color = new Color(Color.Black, 0);
        Color answer4Color = new Color(Color.Black, 0);
        //Animation Related

        //Game Play Related
        bool battleTime = false;

        /// <summary>
        /// 4 means not locked in; 0 to 3 are the slots chosen with Y, X, B and A. The HUD shows
        /// Locked In for any other value than 4.
        /// </summary>
        int player1Answer = 4;
        int player2Answer = 4;
        int player3Answer = 4;
        int player4Answer = 4;

        /// <summary>
        /// Net right minus wrong answers since checkVoiceConditions last reset them; +3 or -3 picks
        /// a narrator streak line.
        /// </summary>
        int player1Right = 0;
        int player2Right = 0;
        int player3Right = 0;
        int player4Right = 0;

        /// <summary>
        /// battleHigh is the exclusive upper bound of the battle roll Next(1, battleHigh), which
        /// succeeds on 1. Each turn without a battle lowers it by one, raising the odds, and a
        /// battle resets it to battleHighSet. Example: the normal length starts at 7, a 1 in 6
        /// chance, then 1 in 5 and so on.
        /// </summary>
        int battleHigh = 4;
        int battleHighSet = 4;
        //Game Play Related

        //Character Select
        bool changeState;

        /// <summary>
        /// newGameState is what input asks for, gameState is the mode in effect after
        /// ChangeGameState, and oldState is the mode whose content is loaded; a mismatch between
        /// the last two makes AnimateMenuMain reload.
        /// </summary>
        GameModes newGameState;
        GameModes gameState;
        GameModes oldState;

        /// <summary>
        /// Index 0 is the empty-slot picture used for players who have not joined; indexes 1 to 8
        /// are the choices cycled with the stick, matching avatarSelectionN.
        /// </summary>
        List<Texture2D> avatars = new List<Texture2D>();
        //Character Select

        //Particle Related
        Particle[] particleArray;

        int particleCount = 0;

        bool particlesLoaded = false;
        //Particle Related

        //Menu Related
        Animation menuCursor;
        /// <summary>
        /// Plays the animated arrow; Draw places it beside the title menu row given by cursorSet.
        /// </summary>
        AnimationPlayer cursorSprite;
        /// <summary>
        /// Seconds left on the answer or candy timer. It starts at 31 so the first whole number
        /// shown, after flooring, is 30.
        /// </summary>
        float timerCounter = 31.0f;

        Vector2 cursorPos;
        /// <summary>
        /// Title menu row 0 to 4; rows are 96 units apart starting at Y 216.
        /// </summary>
        int cursorSet = 0;

        Texture2D menuSprite;
        /// <summary>
        /// Top-left of the sliding menu board. It starts above the screen, and AnimateMenuMain
        /// drops it to center and later off the bottom.
        /// </summary>
        Vector2 menuPos;
        /// <summary>
        /// True while the board is centered and waiting. Update runs HandleInput only then, and
        /// every confirmed choice clears it to start the exit slide.
        /// </summary>
        bool menuReady = false;

        /// <summary>
        /// menuEnter means the board is dropping in; menuExit means it will fall out once a choice
        /// clears menuReady.
        /// </summary>
        bool menuEnter;
        bool menuExit;

        /// <summary>
        /// Current slide speed, grown each frame for an accelerating fall and reset to 0 at each
        /// stop.
        /// </summary>
        float menuSpd = 0f;

        /// <summary>
        /// Stick latch for title navigation and player 1's avatar cycling: one step per push,
        /// re-armed when the stick returns within plus or minus 0.5.
        /// </summary>
        bool changeOption = false;

        /// <summary>
        /// Back-button latches for avatar select: buttonPressed for player 1, buttonPressed5 for 2,
        /// buttonPressed3 for 3 and buttonPressed4 for 4. They stop the B press that unjoins a
        /// player from also leaving to the title while it is held.
        /// </summary>
        Texture2D menuBackground;

        bool buttonPressed = false;
        bool buttonPressed2 = false;
        bool buttonPressed3 = false;
        bool buttonPressed4 = false;
        bool buttonPressed5 = false;

        /// <summary>
        /// Which title submenu is showing: 0 main, 1 multiplayer lengths, 2 single player, 3
        /// rapid-fire counts, and 4 once a game is set up, which makes AnimateMenuMain request
        /// avatar select. Submenus 1 and 3 have five rows, the others three.
        /// </summary>
        int titleChangedToo = 0;

        /// <summary>
        /// True for multiplayer games; in avatar select it is recomputed each frame from how many
        /// players have joined.
        /// </summary>
        bool isMulti = false;

        /// <summary>
        /// 0 rapid fire, 1 short, 2 normal, 3 long. It picks the music track, the question flow and
        /// which minigames occur.
        /// </summary>
        int gameType = 0;
        //Menu Related

        //Avatar Related
        Texture2D avatar1, avatar2, avatar3, avatar4;

        /// <summary>
        /// Player N has joined and may cycle avatars with the stick.
        /// </summary>
        bool avatarBeginSelection = false;

        bool avatarBeginSelection1 = false;
        bool avatarBeginSelection2 = false;
        bool avatarBeginSelection3 = false;
        bool avatarBeginSelection4 = false;

        /// <summary>
        /// Index into avatars for each player; 0 means not joined, which also keeps that player out
        /// of turns, answers, scores and the HUD.
        /// </summary>
        int avatarSelection1 = 0;
        int avatarSelection2 = 0;
        int avatarSelection3 = 0;
        int avatarSelection4 = 0;

        /// <summary>
        /// Stick latches for players 2 to 4, working like changeOption does for player 1.
        /// </summary>
        bool changeOption2 = false;
        bool changeOption3 = false;
        bool changeOption4 = false;
        //Avatar Related

        //Text Related
        Texture2D avatarDisplay;

        /// <summary>
        /// Whole seconds shown on the timer, also stored as a player's answer time at lock-in.
        /// </summary>
        int timerDisplay = 0;

        /// <summary>
        /// True while a question's timer runs. showQuestion sets it after the last answer fades in,
        /// and answers can only lock in while it holds.
        /// </summary>
        bool timeCount = false;

        SpriteFont spFont;
        /// <summary>
        /// spFont2 is the timer font, loaded only with the game-mode content.
        /// </summary>
        SpriteFont spFont2;
        //Text Related

        //Space Race Related
        Texture2D spaceBackground;

        Texture2D player1ship;
        Texture2D player2ship;
        Texture2D player3ship;
        Texture2D player4ship;

        Texture2D spaceCurtain;
        /// <summary>
        /// Space race curtain position, parked at -1200 and moved 10 a frame by
        /// AnimateSpaceRaceCurtain.
        /// </summary>
        Vector2 curtainSpacePos;

        /// <summary>
        /// Ship offsets. Each release of the player's race button adds 16, and a ship that reaches
        /// exactly 1088, after 68 presses, finishes.
        /// </summary>
        int player1advance = 0;
        int player2advance = 0;
        int player3advance = 0;
        int player4advance = 0;

        /// <summary>
        /// Finishing place per player; -1 marks a player who never joined, counted once as done and
        /// skipped when points are paid.
        /// </summary>
        int player1place = 0;
        int player2place = 0;
        int player3place = 0;
        int player4place = 0;
        /// <summary>
        /// Count of players finished or absent; the race ends when it reaches 4.
        /// </summary>
        int playerPlaces = 0;

        /// <summary>
        /// Place handed to the next finisher. Players crossing in the same frame share it, and it
        /// then grows by one.
        /// </summary>
        int realPlayerPlaces = 1;

        /// <summary>
        /// spaceRaceTime runs the race sequence, spaceRaceStart allows input once the curtain is
        /// up, spaceRaceOver stops the payout repeating, and spaceRaceEnd turns off the safe-zone
        /// overlay while the curtain comes down.
        /// </summary>
        bool spaceRaceTime = false;
        bool spaceRaceOver = false;
        bool spaceRaceStart = false;
        bool spaceRaceEnd = false;

        /// <summary>
        /// Set once the race intro line ends; Draw only renders the race scene while it holds.
        /// </summary>
        bool realSpaceRace = false;

        /// <summary>
        /// Prestart lowers the curtain, Begin queues the intro voice, Middle waits for it,
        /// StartGame raises the curtain and runs the race, End restores music and lowers the
        /// curtain, End2 raises it and ends the race.
        /// </summary>
        enum SpaceRaceState
        {
            Prestart,
            Begin,
            Middle,
            StartGame,
            End,
            End2
        }

        /// <summary>
        /// Reset to Prestart by ResetMainGameVariables; in End2 Draw stops drawing the race scene.
        /// </summary>
        SpaceRaceState spaceRGameState = SpaceRaceState.Prestart;
        
        /// <summary>
        /// Cleared when a ship finishes so later presses can't move it past the line.
        /// </summary>
        bool player1CanAdvance = true;
        bool player2CanAdvance = true;
        bool player3CanAdvance = true;
        bool player4CanAdvance = true;
        //Space Race Related

        //Candy Game Related
        Texture2D[] player1jar;
        /// <summary>
        /// Per-player jar images: index 0 is shown while beans fall, and 1 to 4 show the finishing
        /// place after the count.
        /// </summary>
        Texture2D[] player2jar;
        Texture2D[] player3jar;
        Texture2D[] player4jar;

        Texture2D candyCurtain;
        Texture2D candyCurtainTexutre;

        Vector2 candyCurtainPos = Vector2.Zero;

        /// <summary>
        /// Used as a frame counter: it rises by 15 from 0 and reaches 255 after 17 frames, delaying
        /// the curtain drop in Prestart.
        /// </summary>
        byte candyCurtainColor = 0;
        byte candyCurtainAlpha = 0;

        /// <summary>
        /// Beans each player has dropped; the candy ranking compares them.
        /// </summary>
        int player1count = 0;
        int player2count = 0;
        int player3count = 0;
        int player4count = 0;

        /// <summary>
        /// Index into that player's jar array; 0 while playing, then the player's place after the
        /// count.
        /// </summary>
        int player1JarState = 0;
        int player2JarState = 0;
        int player3JarState = 0;
        int player4JarState = 0;

        /// <summary>
        /// candyShopTime runs the minigame; candyRealStart lets the jars draw once the intro line
        /// ends.
        /// </summary>
        bool candyShopTime = false;
        bool candyShipOver = false;
        bool candyRealStart = false;

        /// <summary>
        /// Fixed pools of 50 beans per color used as ring buffers: each press overwrites the slot
        /// at the color's counter.
        /// </summary>
        JellyBean[] blueBean;
        JellyBean[] redBean;
        JellyBean[] yellowBean;
        JellyBean[] greenBean;

        Texture2D blueBeanDisplay;
        Texture2D redBeanDisplay;
        Texture2D yellowBeanDisplay;
        Texture2D greenBeanDisplay;

        Texture2D blueBeanLabel;
        Texture2D redBeanLabel;
        Texture2D yellowBeanLabel;
        Texture2D greenBeanLabel;

        /// <summary>
        /// Next slot to overwrite in each bean pool, wrapping from 49 back to 0.
        /// </summary>
        int blueBeanCounter = 0;
        int redBeanCounter = 0;
        int yellowBeanCounter = 0;
        int greenBeanCounter = 0;

        /// <summary>
        /// Requests for adjustCurtain to move the candy curtain up or down by 4 per call.
        /// </summary>
        bool raiseCurtain = false;
        bool lowerCurtain = false;
        bool curtainRaiseDone = false;
        bool curtainLowerDone = false;

        /// <summary>
        /// candyStart means mashing and the timer run; candyEnd means results may be scored;
        /// candyAddScore means they have been; candyEnd2 means jars are no longer drawn.
        /// </summary>
        bool candyStart = false;
        bool candyEnd = false;
        bool candyAddScore = false;
        bool candyEnd2 = false;

        /// <summary>
        /// Per-pad press latches shared by answer lock-in, category choice, the space race and
        /// candy mashing: a press sets the latch and the matching release acts on it. Outside candy
        /// mashing, HandleInput also clears each latch once all four face buttons are up.
        /// </summary>
        bool buttonPressedP1 = false, buttonPressedP2 = false, buttonPressedP3 = false, buttonPressedP4 = false;
        /// <summary>
        /// Which face button started the current category press, so the release of a different
        /// button is not taken as the choice.
        /// </summary>
        Buttons pressedButton = Buttons.B;

        /// <summary>
        /// Player N has pressed a category button and its release will confirm the choice.
        /// </summary>
        bool madeChoice1 = false, madeChoice2 = false, madeChoice3 = false, madeChoice4 = false;

        /// <summary>
        /// Prestart lowers the curtain and queues the intro voice, Prestart2 waits for it, Begin
        /// raises the curtain, StartGame runs the timed mashing, Middle1 and Middle2 lower and
        /// raise it around scoring, and End and End2 do the same before the game's music returns.
        /// </summary>
        enum CandyState
        {
            Prestart,
            Prestart2,
            Begin,
            StartGame,
            Middle1,
            Middle2,
            End,
            End2
        }

        /// <summary>
        /// Reset to Prestart by ResetMainGameVariables at each game load.
        /// </summary>
        CandyState candyGameState = CandyState.Prestart;
        //Candy Game Related

        //Battle Related
        int player1Time = -1;
        /// <summary>
        /// Whole seconds left when each player locked in; ResetTitleVariables sets -1. They scale
        /// the score and, after a battle, pick the next chooser.
        /// </summary>
        int player2Time = -1;
        int player3Time = -1;
        int player4Time = -1;
        //Battle Related

        //Multiplayer Related
        List<Texture2D> playerWins = new List<Texture2D>();

        /// <summary>
        /// End curtain drawn by AnimateEnd; it falls from -1200 and then rises again to uncover the
        /// trophy.
        /// </summary>
        Texture2D curtainEnd;
        Vector2 curtainEndPos;

        /// <summary>
        /// Set once the end curtain has fully dropped; Draw then shows playerWins[gameWinner]
        /// beneath it.
        /// </summary>
        bool endCurtainDown = false;
        
        /// <summary>
        /// Ensures the opening battle question of a multiplayer game is asked once;
        /// ResetTitleVariables clears it.
        /// </summary>
        bool multiStart;
        //Multiplayer Related

        enum GameModes
        {
            /// <summary>
            /// Title is the first value, so gameState and oldState both start there and no reload
            /// fires before the first real change.
            /// </summary>
            Title,
            Avatar,
            MainGame1,
            MainGame2,
            Trial,
            Options
        }

        //Safe Zone Related
        DrawSafeZone safeZoneDraw = new DrawSafeZone();

        /// <summary>
        /// Title-safe rectangle from SafeZone.GetTitleSafeArea. returnScaled offsets by its corner,
        /// and the HUD, question board and race track are placed inside it.
        /// </summary>
        public Rectangle safeZone;

        GraphicsDevice device;
        //Safe Zone Related

        public Game1()
        {
            // Registering GamerServicesComponent makes Gamer.SignedInGamers and the Guide calls
            // used in Update and HandleInput available.
            Components.Add(new GamerServicesComponent(this));
            graphics = new GraphicsDeviceManager(this);
            // Requests a 1280 by 720 back buffer; layouts read the resulting viewport and
            // title-safe area in LoadContent.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = true;
            // Multisampling is asked for above, and this handler sets 4 samples on the
            // presentation parameters each time the device is prepared.
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;

            graphics.ApplyChanges();

            Content.RootDirectory = "Content";
            // Both fields hold Title here, so AnimateMenuMain sees no change until a mode is
            // actually switched.
            oldState = gameState;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Base Initialize initializes components and then calls LoadContent for the first time
            // while startLoading is still true, so only the loader image loads here.
            base.Initialize();
        }

        /// <summary>
        /// Loads the picture for selection 1 to 8, which are Avatar2 to Avatar9 so the number
        /// matches the avatars list, where Avatar1 at index 0 is the empty slot. Any other value
        /// returns tex unchanged. Game mode needs this because the avatars list is only built in
        /// avatar select and content is unloaded between modes.
        /// </summary>
        Texture2D loadSelectedAvatar(Texture2D tex, int avaCheck)
        {
            if(avaCheck == 1)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar2");
            }
            if (avaCheck == 2)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar3");
            }
            if (avaCheck == 3)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar4");
            }
            if (avaCheck == 4)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar5");
            }
            if (avaCheck == 5)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar6");
            }
            if (avaCheck == 6)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar7");
            }
            if (avaCheck == 7)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar8");
            }
            if (avaCheck == 8)
            {
                tex = Content.Load<Texture2D>("Characters/Avatar9");
            }

            return tex;
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            if (spriteBatch == null)
                spriteBatch = new SpriteBatch(GraphicsDevice);

            // Each load makes its own engine and banks, so the ones made before are let go first.
            if (audioEngine != null)
            {
                soundBank.Dispose();
                waveBank.Dispose();
                audioEngine.Dispose();
            }

            // These paths are opened outside the ContentManager, so Content.Unload does not
            // release them; the disposal above does on the next pass.
            audioEngine = new AudioEngine(@"Content\Audio\TriviaSound.xgs");
            waveBank = new WaveBank(audioEngine, @"Content\Audio\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\Audio\Sound Bank.xsb");

            spFont = Content.Load<SpriteFont>("gameText");
            // Starts with no particles each pass; Update only walks the array while
            // particlesLoaded holds.
            particleArray = new Particle[0];

            menuBackground = Content.Load<Texture2D>("Backgrounds/menuBack");

            particlesLoaded = false;

            device = graphics.GraphicsDevice;
            // Recomputed each pass from the live device so later layout uses the current viewport.
            safeZone = SafeZone.GetTitleSafeArea(device, scale);
            fullScreen = new Rectangle(0, 0, device.Viewport.Width, device.Viewport.Height);

            // Second pass: Draw has cleared startLoading, so the assets of the current mode load
            // here. The first pass after each mode change takes the else branch and loads only the
            // loader image.
            if (!startLoading)
            {
                if (gameState == GameModes.MainGame1 || gameState == GameModes.MainGame2)
                {
                    safeZoneDraw.LoadContent(device);
                    // Clears minigame, finish and round state before play; scores are not touched
                    // here and are zeroed by ResetTitleVariables instead.
                    ResetMainGameVariables();

                    candyCurtain = Content.Load<Texture2D>("CandyShop/curtain");
                    // -1200 parks the curtain above the screen; the candy states lower it to 0 and
                    // raise it to -820.
                    candyCurtainPos = new Vector2(0, -1200);

                    // Jar 0 is shown while beans fall; after scoring, the jar index becomes the
                    // player's place 1 to 4.
                    player1jar = new Texture2D[5];
                    player1jar[0] = Content.Load<Texture2D>("CandyShop/sec1mystery");
                    player1jar[1] = Content.Load<Texture2D>("CandyShop/sec1first");
                    player1jar[2] = Content.Load<Texture2D>("CandyShop/sec1second");
                    player1jar[3] = Content.Load<Texture2D>("CandyShop/sec1third");
                    player1jar[4] = Content.Load<Texture2D>("CandyShop/sec1last");
                    player1JarState = 0;

                    player2jar = new Texture2D[5];
                    player2jar[0] = Content.Load<Texture2D>("CandyShop/sec2mystery");
                    player2jar[1] = Content.Load<Texture2D>("CandyShop/sec2first");
                    player2jar[2] = Content.Load<Texture2D>("CandyShop/sec2second");
                    player2jar[3] = Content.Load<Texture2D>("CandyShop/sec2third");
                    player2jar[4] = Content.Load<Texture2D>("CandyShop/sec2last");
                    player2JarState = 0;

                    player3jar = new Texture2D[5];
                    player3jar[0] = Content.Load<Texture2D>("CandyShop/sec3mystery");
                    player3jar[1] = Content.Load<Texture2D>("CandyShop/sec3first");
                    player3jar[2] = Content.Load<Texture2D>("CandyShop/sec3second");
                    player3jar[3] = Content.Load<Texture2D>("CandyShop/sec3third");
                    player3jar[4] = Content.Load<Texture2D>("CandyShop/sec3last");
                    player3JarState = 0;

                    player4jar = new Texture2D[5];
                    player4jar[0] = Content.Load<Texture2D>("CandyShop/sec4mystery");
                    player4jar[1] = Content.Load<Texture2D>("CandyShop/sec4first");
                    player4jar[2] = Content.Load<Texture2D>("CandyShop/sec4second");
                    player4jar[3] = Content.Load<Texture2D>("CandyShop/sec4third");
                    player4jar[4] = Content.Load<Texture2D>("CandyShop/sec4last");
                    player4JarState = 0;

                    // Empty pools; slots fill as players press during mashing.
                    blueBean = new JellyBean[50];
                    redBean = new JellyBean[50];
                    yellowBean = new JellyBean[50];
                    greenBean = new JellyBean[50];

                    // Bean pictures for each color, handed to every new JellyBean at spawn.
                    blueBeanDisplay = Content.Load<Texture2D>("CandyShop/BlueBean");
                    redBeanDisplay = Content.Load<Texture2D>("CandyShop/RedBean");
                    yellowBeanDisplay = Content.Load<Texture2D>("CandyShop/YellowBean");
                    greenBeanDisplay = Content.Load<Texture2D>("CandyShop/GreenBean");

                    blueBeanLabel = Content.Load<Texture2D>("CandyShop/BlueBeanLabel");
                    redBeanLabel = Content.Load<Texture2D>("CandyShop/RedBeanLabel");
                    yellowBeanLabel = Content.Load<Texture2D>("CandyShop/YellowBeanLabel");
                    greenBeanLabel = Content.Load<Texture2D>("CandyShop/GreenBeanLabel");

                    // Race background, drawn over the safe area while the race scene is up.
                    spaceBackground = Content.Load<Texture2D>("SpaceRace/SpaceRaceBack");

                    player1ship = Content.Load<Texture2D>("SpaceRace/blueship");
                    player2ship = Content.Load<Texture2D>("SpaceRace/redship");
                    player3ship = Content.Load<Texture2D>("SpaceRace/yellowship");
                    player4ship = Content.Load<Texture2D>("SpaceRace/greenship");

                    spaceCurtain = Content.Load<Texture2D>("SpaceRace/curtain2");
                    curtainSpacePos = new Vector2(0, -1200);

                    spFont2 = Content.Load<SpriteFont>("gameTimerText");

                    avatarDisplay = Content.Load<Texture2D>("MainGame/PlayerBoxes");

                    // Reloads each joined player's picture by number, since the avatar list
                    // belongs to avatar select and was unloaded with it. Players who did not join
                    // are skipped and the HUD does not draw them.
                    if (avatarSelection1 != 0)
                    {
                        avatar1 = loadSelectedAvatar(avatar1, avatarSelection1);
                    }

                    if (avatarSelection2 != 0)
                    {
                        avatar2 = loadSelectedAvatar(avatar2, avatarSelection2);
                    }

                    if (avatarSelection3 != 0)
                    {
                        avatar3 = loadSelectedAvatar(avatar3, avatarSelection3);
                    }

                    if (avatarSelection4 != 0)
                    {
                        avatar4 = loadSelectedAvatar(avatar4, avatarSelection4);
                    }

                    // Screen center in pixels. The category sprites form a cross around it, music
                    // above, anime left, movies right and games below, matching the Y, X, B and A
                    // buttons that choose them.
                    int xPos = device.Viewport.Width / 2, yPos = device.Viewport.Height / 2;

                    vgQuestionsDispaly1 = Content.Load<Texture2D>("QuestionSprites/games1");
                    vgQuestionsDispaly2 = Content.Load<Texture2D>("QuestionSprites/games2");
                    // Example with a 200 by 100 sprite and a 1280 by 720 viewport: games sits at
                    // (640 - 100, 360 + 50) = (540, 410) before returnScaled scales it and adds
                    // the safe-zone offset.
                    vgQuestionsDispalyPos = new Vector2(xPos - (vgQuestionsDispaly1.Width / 2), yPos + (vgQuestionsDispaly1.Height / 2));

                    animeQuestionsDispaly1 = Content.Load<Texture2D>("QuestionSprites/anime1");
                    animeQuestionsDispaly2 = Content.Load<Texture2D>("QuestionSprites/anime2");
                    // Anime sits one and a half widths left of center, so its right edge meets the
                    // center sprite's left edge.
                    animeQuestionsDispalyPos = new Vector2(xPos - (animeQuestionsDispaly1.Width) - (animeQuestionsDispaly1.Width / 2), yPos - (animeQuestionsDispaly1.Height / 2));

                    moviesQuestionsDispaly1 = Content.Load<Texture2D>("QuestionSprites/movies1");
                    moviesQuestionsDispaly2 = Content.Load<Texture2D>("QuestionSprites/movies2");
                    // Movies starts half a width right of center, mirroring anime.
                    moviesQuestionsDispalyPos = new Vector2(xPos + (moviesQuestionsDispaly1.Width / 2), yPos - (moviesQuestionsDispaly1.Height / 2));

                    musicQuestionsDispaly1 = Content.Load<Texture2D>("QuestionSprites/music1");
                    musicQuestionsDispaly2 = Content.Load<Texture2D>("QuestionSprites/music2");
                    // Music sits one and a half heights above center, mirroring games below.
                    musicQuestionsDispalyPos = new Vector2(xPos - (musicQuestionsDispaly1.Width / 2), yPos - (musicQuestionsDispaly1.Height) - (musicQuestionsDispaly1.Height / 2));

                    categoryQuestionsDisplay = Content.Load<Texture2D>("QuestionSprites/selectcat");
                    // The center sprite is centered exactly on the screen midpoint before scaling.
                    categoryQuestionsPos = new Vector2(xPos - (categoryQuestionsDisplay.Width / 2), yPos - (categoryQuestionsDisplay.Height / 2));

                    questionBackground = Content.Load<Texture2D>("MainGame/QuestionsBack");
                    // Centers the board horizontally in the safe area using its scaled width and
                    // puts it 50 below the safe top. This is already in screen pixels, so Draw
                    // uses the overload that adds no safe-zone offset.
                    questionBackgroundPosition = new Vector2(safeZone.X + (safeZone.Width / 2) - (questionBackground.Width * scale / 2), safeZone.Y + 50);

                    // Text anchors are fixed offsets from the board corner; the four answer rows
                    // sit roughly 98 apart.
                    questionPosition = new Vector2(questionBackgroundPosition.X + 45, questionBackgroundPosition.Y + 36);

                    display1Position = new Vector2(questionBackgroundPosition.X + 90, questionBackgroundPosition.Y + 171);

                    display2Position = new Vector2(questionBackgroundPosition.X + 90, questionBackgroundPosition.Y + 267.3f);

                    display3Position = new Vector2(questionBackgroundPosition.X + 90, questionBackgroundPosition.Y + 365.4f);

                    display4Position = new Vector2(questionBackgroundPosition.X + 90, questionBackgroundPosition.Y + 463.5f);

                    // Each table is allocated and then filled by XMLQuestion; the matching bound
                    // is reset so picks cover rows 0 to 98.
                    animeManga = new string[100, 6];
                    animeManga = XMLQuestion(animeManga, "Content/Questions/anime.xml");
                    animeMax = 99;

                    // The games table has room for 250 rows, but like the others its picks begin
                    // bounded by vgMax.
                    videoGames = new string[250, 6];
                    videoGames = XMLQuestion(videoGames, "Content/Questions/games.xml");
                    vgMax = 99;

                    music = new string[100, 6];
                    music = XMLQuestion(music, "Content/Questions/music.xml");
                    musicMax = 99;

                    moviesTV = new string[100, 6];
                    moviesTV = XMLQuestion(moviesTV, "Content/Questions/movies.xml");
                    moviesMax = 99;

                    // Battle questions use their own table of 50 rows with bound 49.
                    battle = new string[50, 6];
                    battle = XMLQuestion(battle, "Content/Questions/battle.xml");
                    battleMax = 49;

                    timeDisplay = Content.Load<Texture2D>("MainGame/Timer");
                    // Timer sprite centered in the safe width at the top; timeDisplayPos2 offsets
                    // the digits into it.
                    timeDisplayPos = new Vector2(safeZone.X + (safeZone.Width / 2) - (timeDisplay.Width * scale / 2), 0);
                    timeDisplayPos2 = new Vector2(timeDisplayPos.X + (14 * scale), timeDisplayPos.Y + (12 * scale));

                    // Index 0 is the tie picture and 1 to 4 the players' trophies, matching
                    // CompareScores' result.
                    playerWins.Clear();
                    playerWins.Add(Content.Load<Texture2D>("Trophy/tieGame"));
                    playerWins.Add(Content.Load<Texture2D>("Trophy/player1trophy"));
                    playerWins.Add(Content.Load<Texture2D>("Trophy/player2trophy"));
                    playerWins.Add(Content.Load<Texture2D>("Trophy/player3trophy"));
                    playerWins.Add(Content.Load<Texture2D>("Trophy/player4trophy"));

                    curtainEnd = Content.Load<Texture2D>("MainGame/cutrinOver");
                    // Parked above the screen until the game finishes.
                    curtainEndPos = new Vector2(0, -1200);
                }

                // Title: the board starts above the screen for AnimateMenuMain to drop, and
                // ResetTitleVariables clears everything from the last game, including scores.
                if (gameState == GameModes.Title)
                {
                    titleScreen = Content.Load<Texture2D>("Backgrounds/TitleScreen");
                    menuSprite = Content.Load<Texture2D>("MenuSprites/Backboard2");
                    menuPos = new Vector2(safeZone.X + (safeZone.Width / 2 - menuSprite.Width / 2), -500);

                    menuEnter = true;
                    menuExit = false;
                    menuReady = false;

                    ResetTitleVariables();
                }

                if (gameState == GameModes.Title || gameState == GameModes.Options)
                {
                    // Arrow frames advance every 0.05 seconds and loop.
                    menuCursor = new Animation(Content.Load<Texture2D>("MenuSprites/ArrowRendered"), 0.05f, true);
                    cursorSprite.PlayAnimation(menuCursor);

                    // Row 0 of the menu; Draw repositions the arrow each frame from cursorSet.
                    cursorPos.X = menuPos.X;
                    cursorPos.Y = 216;
                    cursorSet = 0;
                }

                if (gameState == GameModes.Avatar)
                {
                    ResetAvatarVariables();

                    // Turns on particle updates for avatar select.
                    particlesLoaded = true;

                    menuSprite = Content.Load<Texture2D>("MenuSprites/SelectAvatar");
                    // Starts above the screen; Draw holds it at -650 until the fade-in finishes,
                    // so the drop begins from there.
                    menuPos = new Vector2(safeZone.X + (safeZone.Width / 2 - (menuSprite.Width * scale / 2)), -500 + 184);
                    menuEnter = true;
                    menuExit = false;
                    menuReady = false;

                    menuBackground = Content.Load<Texture2D>("Backgrounds/menuBack");

                    avatarBeginSelection = false;

                    // Rebuilt each visit so indexes 0 to 8 map to Avatar1 to Avatar9; all four
                    // boards show the empty slot until players join.
                    avatars.Clear();
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar1"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar2"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar3"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar4"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar5"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar6"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar7"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar8"));
                    avatars.Add(Content.Load<Texture2D>("Characters/Avatar9"));

                    avatar1 = avatars[0];
                    avatar2 = avatars[0];
                    avatar3 = avatars[0];
                    avatar4 = avatars[0];

                    avatarBeginSelection = false;

                    avatarBeginSelection1 = false;
                    avatarBeginSelection2 = false;
                    avatarBeginSelection3 = false;
                    avatarBeginSelection4 = false;

                    // Nobody has joined on entry.
                    avatarSelection1 = 0;
                    avatarSelection2 = 0;
                    avatarSelection3 = 0;
                    avatarSelection4 = 0;
                }

                // Replaces the sprite batch once the mode's content is in.
                spriteBatch.Dispose();
                spriteBatch = new SpriteBatch(GraphicsDevice);

                // Starts the fade out of the loader image from fully visible: Draw counts fade
                // down from 255.
                fadeLoader = true;
                // isLoaded lets Update read title input and start music.
                isLoaded = true;
                // The fade-out starts from full brightness and opacity.
                fade = 255;
            }
            else
            {
                // First pass: only the loader image is needed before Draw fades it in and triggers
                // the full pass.
                loadScreen = Content.Load<Texture2D>("Loader/Loader");
                gameLoading = true;
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Drops references to the old cues so playBGM and playVoice start fresh after the
            // reload; songNum -1 makes Update choose music again once the next load finishes.
            voiceCue = null;
            bgmCue = null;
            sfx2Loaded = null;
            songNum = -1;

            // isLoaded false stops title input until the next full pass; loadedContent false lets
            // Draw run that pass.
            isLoaded = false;
            startGameVoice = true;
            startTime = false;
            loadedContent = false;
            // Releases every asset loaded through Content; fields that pointed at them are
            // refilled by the next full pass.
            Content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Read each frame so a change in trial status applies at once.
            trialMode = Guide.IsTrialMode;

            if (isLoaded == true)
            {
                // Any pad's A press queues the intro line; once beginGameVoice is set this no
                // longer fires.
                if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed || GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                {
                    if (buttonCheckTitle == false && beginGameVoice == false)
                    {
                        buttonCheckTitle = true;
                        setPlayVoice(14);
                    }
                }

                if (buttonCheckTitle)
                {
                    // titleDone waits until every A is up and the intro line has ended, so the
                    // press that accepted the title does not also pick a menu row.
                    if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Released && GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Released &&
                        GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Released && GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Released)
                    {
                        if ((voiceCue == null || voiceCue.IsStopped) && beginGameVoice == false)
                        {
                            beginGameVoice = true;
                            titleDone = true;
                            buttonCheckTitle = false;
                        }
                    }
                }

                // HandleInput runs only once AnimateMenuMain has settled the board; a confirmed
                // choice clears menuReady to send it away.
                if (menuReady == true)
                {
                    HandleInput();
                }
            }

            if (particlesLoaded == true)
            {
                // Null slots are skipped, so the array may hold gaps.
                foreach (Particle particle in particleArray)
                {
                    if (particle != null)
                    {
                        particle.Update();
                    }
                }
            }

            if (dropMenu)
            {
                AnimateMenuMain();
            }

            // Music starts once per load: after the loader fade-out and with no track chosen.
            // Title and avatar select share track 0; rapid fire and short share 1, normal uses 2,
            // long uses 3.
            if (isLoaded == true && songNum == -1 && fadeLoaderDone)
            {
                if (gameState == GameModes.Title || gameState == GameModes.Avatar)
                {
                    playBGM(0);
                }

                if(gameState == GameModes.MainGame1 && startGameVoice)
                {
                    if (gameType == 0 || gameType == 1)
                    {
                        playBGM(1);
                    }
                    if (gameType == 2)
                    {
                        playBGM(2);
                    }
                    if (gameType == 3)
                    {
                        playBGM(3);
                    }
                }
            }

            // Polls the narrator cue so voicePlaying clears when it ends.
            if (voicePlaying)
            {
                checkVoiceStopped();
            }
            
            // Restarts music that has played through.
            continueBGM();

            // Runs each game frame: picks a random chooser if none, then skips players who did not
            // join, in order 1 to 4, wrapping 5 to 1. Example: only players 2 and 4 joined and
            // whosTurn is 3, so it becomes 4; at 1 it becomes 2. A wrap onto an absent player 1 is
            // corrected on the next frame.
            if (gameState == GameModes.MainGame1 || gameState == GameModes.MainGame2)
            {
                if (whosTurn == 0)
                {
                    whosTurn = randNum.Next(1, 5);
                }

                if(whosTurn == 1 && avatarSelection1 == 0)
                {
                    whosTurn++;
                }

                if (whosTurn == 2 && avatarSelection2 == 0)
                {
                    whosTurn++;
                }

                if (whosTurn == 3 && avatarSelection3 == 0)
                {
                    whosTurn++;
                }

                if (whosTurn == 4 && avatarSelection4 == 0)
                {
                    whosTurn++;
                }

                if (whosTurn >= 5)
                {
                    whosTurn = 1;
                }
            }

            // Candy states step here in Update while the curtain and beans are drawn in Draw.
            HandleCandyGameState();

            // XACT needs this each frame to advance cues and update IsStopped.
            audioEngine.Update();

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // Loader phases run in order: fade the loader in, show it for one frame while
            // LoadContent does the full pass, then fade it out and hand over to the black fade-in.
            if (endLoading == false)
            {
                if (fadeIntoLoader)
                {
                    // NonPremultiplied blending lets the fade byte act as straight alpha and
                    // brightness.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                    spriteBatch.Draw(loadScreen, fullScreen, new Color(fade, fade, fade));

                    // The sum is an int, so the byte can't wrap: from 250, 250 + 4 = 254 ends the
                    // fade at 255. Finishing also resets every later loader flag for the coming
                    // pass.
                    if (fade + fadeSpeed >= 254)
                    {
                        playBGMCheck = true;
                        fade = 255;
                        fadeIntoLoaderDone = true;
                        fadeIntoLoader = false;
                        gameLoading = true;
                        startLoading = true;
                        endLoading = false;

                        fadeLoader = false;
                        fadeLoaderDone = false;
                        fade = 255;
                        fadeIn = false;
                        fadeInDone = false;

                        dropMenu = false;
                    }
                    else
                    {
                        fade += fadeSpeed;
                    }

                    spriteBatch.End();
                }

                // One frame at full brightness, then the full content pass. startLoading must be
                // cleared before the call so LoadContent takes its second branch; loadedContent
                // stops a repeat.
                if (gameLoading == true && fadeIntoLoaderDone == true)
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                    spriteBatch.Draw(loadScreen, fullScreen, Color.White);
                    startLoading = false;
                    gameLoading = false;

                    spriteBatch.End();

                    if (loadedContent == false)
                    {
                        LoadContent();
                        loadedContent = true;
                    }
                }

                // LoadContent set fade to 255; the loader darkens and turns transparent by 4 a
                // frame. When the next step would reach 2 or less it stops, endLoading hands Draw
                // to the game screens and fadeIn starts the black overlay from 255.
                if (fadeLoader == true && fadeLoaderDone == false)
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                    spriteBatch.Draw(loadScreen, fullScreen, new Color(fade, fade, fade, fade));
                    
                    if (fade - fadeSpeed <= 2)
                    {
                        fadeLoaderDone = true;
                        fadeIn = true;
                        endLoading = true;
                        fade = 255;
                    }
                    else
                    {
                        fade -= fadeSpeed;
                    }

                    spriteBatch.End();
                }
            }

            if (endLoading)
            {
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

                // Menu background is drawn first in every mode, beneath the board, HUD and
                // minigames.
                spriteBatch.Draw(menuBackground, fullScreen, Color.White);

                if (gameState == GameModes.Title || gameState == GameModes.Avatar)
                {
                    // Board for title and avatar select, scaled and offset into the safe area.
                    Rectangle posScale = returnScaled(menuPos, menuSprite);

                    spriteBatch.Draw(menuSprite, posScale, null, Color.White);

                    if (gameState == GameModes.Avatar)
                    {
                        // The four player pictures sit at fixed offsets on the avatar board, two
                        // per row, all sized from avatar1.
                        spriteBatch.Draw(avatar1, new Rectangle(posScale.X + 77, posScale.Y + 59, (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                        spriteBatch.Draw(avatar2, new Rectangle(posScale.X + 311, posScale.Y + 59, (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                        spriteBatch.Draw(avatar3, new Rectangle(posScale.X + 77, posScale.Y + 276, (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                        spriteBatch.Draw(avatar4, new Rectangle(posScale.X + 311, posScale.Y + 276, (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                    }

                    // Holds the avatar board high until the fade-in ends, so its later drop starts
                    // off screen.
                    if (fadeInDone == false && gameState == GameModes.Avatar)
                    {
                        menuPos.Y = -650;
                    }
                }

                if (gameState == GameModes.Title || gameState == GameModes.Options)
                {
                    // Title art covers everything until the intro has been accepted.
                    if (!titleDone)
                    {
                        spriteBatch.Draw(titleScreen, fullScreen, Color.White);
                    }

                    if (menuReady == true && titleDone == true && gameState == GameModes.Title)
                    {
                        // Rows are 96 apart from 216: cursorSet 3 puts the arrow at Y 504.
                        if (cursorSet == 0)
                        {
                            cursorPos.X = menuPos.X;
                            cursorPos.Y = 216;
                        }

                        if (cursorSet == 1)
                        {
                            cursorPos.X = menuPos.X;
                            cursorPos.Y = 312;
                        }

                        if (cursorSet == 2)
                        {
                            cursorPos.X = menuPos.X;
                            cursorPos.Y = 408;
                        }

                        if (cursorSet == 3)
                        {
                            cursorPos.X = menuPos.X;
                            cursorPos.Y = 504;
                        }

                        if (cursorSet == 4)
                        {
                            cursorPos.X = menuPos.X;
                            cursorPos.Y = 600;
                        }

                        cursorSprite.Draw(gameTime, spriteBatch, cursorPos, SpriteEffects.None, safeZone);
                    }
                }

                if (gameState == GameModes.MainGame1 || gameState == GameModes.MainGame2)
                {
                    // Safe-zone overlay only while a minigame is actually in play.
                    if (spaceRaceTime && !spaceRaceEnd && realSpaceRace)
                    {
                        safeZoneDraw.Draw(gameTime, spriteBatch);
                    }
                    if (candyShopTime && !candyEnd2 && candyRealStart)
                    {
                        safeZoneDraw.Draw(gameTime, spriteBatch);
                    }

                    // While no question is up the chooser's prompt is drawn twice, offset by 2, as
                    // a black shadow under white text. An absent chooser is skipped by moving
                    // whosTurn on.
                    if (!questionReady)
                    {
                        if (whosTurn == 1)
                        {
                            if (avatarSelection1 != 0)
                            {

                                spriteBatch.DrawString(spFont, "Player 1 - Choose a Category", new Vector2(safeZone.X + (52), device.DisplayMode.Height / 2 + 2), Color.Black);
                                spriteBatch.DrawString(spFont, "Player 1 - Choose a Category", new Vector2(safeZone.X + (50), device.DisplayMode.Height / 2), Color.White);
                            }
                            else
                            {
                                whosTurn++;
                            }
                        }
                        if (whosTurn == 2)
                        {
                            if (avatarSelection2 != 0)
                            {
                                spriteBatch.DrawString(spFont, "Player 2 - Choose a Category", new Vector2(safeZone.X + (52), device.DisplayMode.Height / 2 + 2), Color.Black);
                                spriteBatch.DrawString(spFont, "Player 2 - Choose a Category", new Vector2(safeZone.X + (50), device.DisplayMode.Height / 2), Color.White);
                            }
                            else
                            {
                                whosTurn++;
                            }
                        }
                        if (whosTurn == 3)
                        {
                            if (avatarSelection3 != 0)
                            {
                                spriteBatch.DrawString(spFont, "Player 3 - Choose a Category", new Vector2(safeZone.X + (52), device.DisplayMode.Height / 2 + 2), Color.Black);
                                spriteBatch.DrawString(spFont, "Player 3 - Choose a Category", new Vector2(safeZone.X + (50), device.DisplayMode.Height / 2), Color.White);
                            }
                            else
                            {
                                whosTurn++;
                            }
                        }
                        if (whosTurn == 4)
                        {
                            if (avatarSelection4 != 0)
                            {
                                spriteBatch.DrawString(spFont, "Player 4 - Choose a Category", new Vector2(safeZone.X + (52), device.DisplayMode.Height / 2 + 2), Color.Black);
                                spriteBatch.DrawString(spFont, "Player 4 - Choose a Category", new Vector2(safeZone.X + (50), device.DisplayMode.Height / 2), Color.White);
                            }
                            else
                            {
                                whosTurn++;
                            }
                        }
                    }

                    // The trophy sits beneath the end curtain, so it appears as the curtain rises.
                    if (endCurtainDown)
                    {
                        spriteBatch.Draw(playerWins[gameWinner], fullScreen, Color.White);
                    }

                    // HUD of four corner boxes, hidden during minigames. Each joined player shows
                    // score, picture and a Locked In tag turned 45 degrees once answered.
                    if (!candyShopTime && !spaceRaceTime)
                    {
                        spriteBatch.Draw(avatarDisplay, new Rectangle(safeZone.X, safeZone.Y, safeZone.Width, safeZone.Height), Color.White);

                        if (avatarSelection1 != 0)
                        {
                            // Corner offsets are given in layout units times scale from the safe
                            // corner; the right-hand boxes use 994 and 1167.
                            spriteBatch.DrawString(spFont, player1ScoreDispaly.ToString(), new Vector2(safeZone.X + (132 * scale), safeZone.Y + (16 * scale)), Color.Black);
                            spriteBatch.Draw(avatar1, new Rectangle((int)(safeZone.X + (16 * scale)), (int)(safeZone.Y + (16 * scale)), (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                            if (player1Answer != 4)
                            {
                                spriteBatch.DrawString(spFont, "Locked In", new Vector2(safeZone.X + (32 * scale), safeZone.Y + (16 * scale)), Color.White, MathHelper.ToRadians(45), new Vector2(0, 0), 1.25f, SpriteEffects.None, 0);
                            }
                        }
                        if (avatarSelection2 != 0)
                        {
                            spriteBatch.DrawString(spFont, player2ScoreDispaly.ToString(), new Vector2(safeZone.X + (994 * scale), safeZone.Y + (16 * scale)), Color.Black);
                            spriteBatch.Draw(avatar2, new Rectangle((int)(safeZone.X + (1167 * scale)), (int)(safeZone.Y + (16 * scale)), (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                            if (player2Answer != 4)
                            {
                                spriteBatch.DrawString(spFont, "Locked In", new Vector2(safeZone.X + (1183 * scale), safeZone.Y + (16 * scale)), Color.White, MathHelper.ToRadians(45), new Vector2(0, 0), 1.25f, SpriteEffects.None, 0);
                            }
                        }
                        if (avatarSelection3 != 0)
                        {
                            spriteBatch.DrawString(spFont, player3ScoreDispaly.ToString(), new Vector2(safeZone.X + (132 * scale), safeZone.Y + (678 * scale)), Color.Black);
                            spriteBatch.Draw(avatar3, new Rectangle((int)(safeZone.X + (16 * scale)), (int)(safeZone.Y + (607 * scale)), (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                            if (player3Answer != 4)
                            {
                                spriteBatch.DrawString(spFont, "Locked In", new Vector2(safeZone.X + (32 * scale), safeZone.Y + (607 * scale)), Color.White, MathHelper.ToRadians(45), new Vector2(0, 0), 1.25f, SpriteEffects.None, 0);
                            }
                        }
                        if (avatarSelection4 != 0)
                        {
                            spriteBatch.DrawString(spFont, player4ScoreDispaly.ToString(), new Vector2(safeZone.X + (994 * scale), safeZone.Y + (678 * scale)), Color.Black);
                            spriteBatch.Draw(avatar4, new Rectangle((int)(safeZone.X + (1167 * scale)), (int)(safeZone.Y + (607 * scale)), (int)(avatar1.Width * scale), (int)(avatar1.Height * scale)), null, Color.White);
                            if (player4Answer != 4)
                            {
                                spriteBatch.DrawString(spFont, "Locked In", new Vector2(safeZone.X + (1183 * scale), safeZone.Y + (607 * scale)), Color.White, MathHelper.ToRadians(45), new Vector2(0, 0), 1.25f, SpriteEffects.None, 0);
                            }
                        }
                    }
                    

                    if (displayMainGame)
                    {
                        // Categories fade out once a question is chosen; the question board waits
                        // until the score counters have caught up.
                        if (!questionReady)
                        {
                            showCategories();
                            hideQuestionBack();
                        }
                        else
                        {
                            hideCategories();
                            if (checkAnimateScore())
                            {
                                showQuestionBack();
                            }
                        }

                        // Scores count up before the next question appears.
                        if (!checkAnimateScore())
                        {
                            animateScore();
                        }

                        // The category picked this turn draws with its alternate sprite.
                        if (checkQuestionDisplayable != 1)
                        {
                            spriteBatch.Draw(musicQuestionsDispaly1, returnScaled(musicQuestionsDispalyPos, musicQuestionsDispaly1), null, checkColor);
                        }
                        else
                        {
                            spriteBatch.Draw(musicQuestionsDispaly2, returnScaled(musicQuestionsDispalyPos, musicQuestionsDispaly2), null, checkColor);
                        }

                        if (checkQuestionDisplayable != 2)
                        {
                            spriteBatch.Draw(animeQuestionsDispaly1, returnScaled(animeQuestionsDispalyPos, animeQuestionsDispaly1), null, checkColor);
                        }
                        else
                        {
                            spriteBatch.Draw(animeQuestionsDispaly2, returnScaled(animeQuestionsDispalyPos, animeQuestionsDispaly2), null, checkColor);
                        }

                        if (checkQuestionDisplayable != 3)
                        {
                            spriteBatch.Draw(moviesQuestionsDispaly1, returnScaled(moviesQuestionsDispalyPos, moviesQuestionsDispaly1), null, checkColor);
                        }
                        else
                        {
                            spriteBatch.Draw(moviesQuestionsDispaly2, returnScaled(moviesQuestionsDispalyPos, moviesQuestionsDispaly2), null, checkColor);
                        }

                        if (checkQuestionDisplayable != 4)
                        {
                            spriteBatch.Draw(vgQuestionsDispaly1, returnScaled(vgQuestionsDispalyPos, vgQuestionsDispaly1), null, checkColor);
                        }
                        else
                        {
                            spriteBatch.Draw(vgQuestionsDispaly2, returnScaled(vgQuestionsDispalyPos, vgQuestionsDispaly2), null, checkColor);
                        }

                        spriteBatch.Draw(categoryQuestionsDisplay, returnScaled(categoryQuestionsPos, categoryQuestionsDisplay), null, checkColor);

                        if (questionReady == true)
                        {
                            // Uses the raw-coordinate overload because questionBackgroundPosition
                            // already includes the safe-zone offset.
                            spriteBatch.Draw(questionBackground, returnScaled(questionBackgroundPosition.X, questionBackgroundPosition.Y, questionBackground), null, Color.White);
                        }

                        if (answerReady == true)
                        {
                            spriteBatch.DrawString(spFont, dispalyQuestion, questionPosition, questionColor, 0f, vecZero, scale, SpriteEffects.None, 0);
                            spriteBatch.DrawString(spFont, dispalyAnswer1, display1Position, answer1Color, 0f, vecZero, scale, SpriteEffects.None, 0);
                            spriteBatch.DrawString(spFont, dispalyAnswer2, display2Position, answer2Color, 0f, vecZero, scale, SpriteEffects.None, 0);
                            spriteBatch.DrawString(spFont, dispalyAnswer3, display3Position, answer3Color, 0f, vecZero, scale, SpriteEffects.None, 0);
                            spriteBatch.DrawString(spFont, dispalyAnswer4, display4Position, answer4Color, 0f, vecZero, scale, SpriteEffects.None, 0);

                            // The timer counts down here in Draw, only once answers are shown and
                            // no narrator line is playing.
                            if (timeCount == true && voicePlaying == false)
                            {
                                timerCountdown(gameTime);

                                // The sprite is shifted left by half its unscaled width and down
                                // by the safe top.
                                spriteBatch.Draw(timeDisplay, new Rectangle((int)(timeDisplayPos.X - timeDisplay.Width / 2), (int)(timeDisplayPos.Y + safeZone.Y), (int)(timeDisplay.Width * scale), (int)(timeDisplay.Height * scale)), null, Color.White);

                                spriteBatch.DrawString(spFont2, timerDisplay.ToString(), new Vector2(timeDisplayPos2.X - timeDisplay.Width / 2, timeDisplayPos2.Y + safeZone.Y), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                            }
                        }
                    }

                    // After the last question, answers are held cleared and AnimateEnd runs the
                    // end curtain each frame.
                    if(gameFinish)
                    {
                        player1Answer = 4;
                        player2Answer = 4;
                        player3Answer = 4;
                        player4Answer = 4;

                        AnimateEnd();
                    }

                    if (spaceRaceTime)
                    {
                        // Ships are hidden while the race has not started and once it reaches
                        // End2.
                        if (realSpaceRace && spaceRGameState != SpaceRaceState.End2)
                        {
                            spriteBatch.Draw(spaceBackground, safeZone, null, Color.White);

                            // Four lanes 150 apart; x grows with each player's advance, scaled,
                            // from the safe left edge. Example: advance 160 puts ship 1 at
                            // safeZone.X + 168 * 0.9 = safeZone.X + 151.2.
                            spriteBatch.Draw(player1ship, new Vector2(safeZone.X + ((8 + player1advance) * scale), 121), null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(player2ship, new Vector2(safeZone.X + ((8 + player2advance) * scale), 271), null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(player3ship, new Vector2(safeZone.X + ((8 + player3advance) * scale), 421), null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(player4ship, new Vector2(safeZone.X + ((8 + player4advance) * scale), 571), null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                        }

                        // The curtain draws over the ships and drives the race states.
                        AnimateSpaceRaceCurtain();
                    }

                    if (candyShopTime)
                    {
                        if (!candyEnd2)
                        {
                            if (candyRealStart)
                            {
                                // Jars are laid left to right: the first via the safe-zone
                                // overload, each next one starting at the previous jar's right
                                // edge. The last is one pixel wider.
                                float xPos = 0;

                                Rectangle jarScale = returnScaled(new Vector2(0, 0), player1jar[0]);

                                spriteBatch.Draw(player1jar[player1JarState], jarScale, null, Color.White);
                                // Labels are centered under each jar at 605 scaled units below the
                                // safe top, all sized from the blue label.
                                spriteBatch.Draw(blueBeanLabel, new Rectangle(jarScale.X + (jarScale.Width / 2 - blueBeanLabel.Width / 2), (int)(safeZone.Y + (605 * scale)), (int)(blueBeanLabel.Width * scale), (int)(blueBeanLabel.Height * scale)), Color.White);

                                xPos = jarScale.Width + jarScale.X;
                                jarScale = returnScaled(xPos, safeZone.Y, player2jar[0]);

                                spriteBatch.Draw(player2jar[player2JarState], jarScale, null, Color.White);
                                spriteBatch.Draw(redBeanLabel, new Rectangle(jarScale.X + (jarScale.Width / 2 - redBeanLabel.Width / 2), (int)(safeZone.Y + (605 * scale)), (int)(blueBeanLabel.Width * scale), (int)(blueBeanLabel.Height * scale)), Color.White);

                                xPos = jarScale.Width + jarScale.X;
                                jarScale = returnScaled(xPos, safeZone.Y, player3jar[0]);

                                spriteBatch.Draw(player3jar[player3JarState], jarScale, null, Color.White);
                                spriteBatch.Draw(yellowBeanLabel, new Rectangle(jarScale.X + (jarScale.Width / 2 - yellowBeanLabel.Width / 2), (int)(safeZone.Y + (605 * scale)), (int)(blueBeanLabel.Width * scale), (int)(blueBeanLabel.Height * scale)), Color.White);

                                xPos = jarScale.Width + jarScale.X;
                                jarScale = returnScaled(xPos, safeZone.Y, player4jar[0]);
                                jarScale.Width = jarScale.Width + 1;

                                spriteBatch.Draw(player4jar[player4JarState], jarScale, null, Color.White);
                                spriteBatch.Draw(greenBeanLabel, new Rectangle(jarScale.X + (jarScale.Width / 2 - greenBeanLabel.Width / 2), (int)(safeZone.Y + (605 * scale)), (int)(blueBeanLabel.Width * scale), (int)(blueBeanLabel.Height * scale)), Color.White);

                                // Same timer as questions; reaching 0 ends mashing and moves the
                                // candy state to Middle1.
                                if (candyStart == true && voicePlaying == false)
                                {
                                    timerCountdown(gameTime);

                                    spriteBatch.Draw(timeDisplay, new Rectangle((int)(timeDisplayPos.X - (58 * scale)), (int)(timeDisplayPos.Y + 153), (int)(timeDisplay.Width * scale), (int)(timeDisplay.Height * scale)), null, Color.White);
                                    spriteBatch.DrawString(spFont2, timerDisplay.ToString(), new Vector2(timeDisplayPos2.X - (58 * scale), timeDisplayPos2.Y + 153), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                                }

                                // Beans are moved and drawn here in Draw, so they fall once per
                                // frame.
                                foreach (JellyBean j in blueBean)
                                {
                                    if (j != null)
                                    {
                                        j.Update();
                                        j.Draw(gameTime, spriteBatch, safeZone);
                                    }
                                }
                                foreach (JellyBean j in redBean)
                                {
                                    if (j != null)
                                    {
                                        j.Update();
                                        j.Draw(gameTime, spriteBatch, safeZone);
                                    }
                                }
                                foreach (JellyBean j in yellowBean)
                                {
                                    if (j != null)
                                    {
                                        j.Update();
                                        j.Draw(gameTime, spriteBatch, safeZone);
                                    }
                                }
                                foreach (JellyBean j in greenBean)
                                {
                                    if (j != null)
                                    {
                                        j.Update();
                                        j.Draw(gameTime, spriteBatch, safeZone);
                                    }
                                }
                            }
                        }

                        // The curtain covers 110% of the screen so its edges stay hidden while it
                        // moves.
                        spriteBatch.Draw(candyCurtain, new Rectangle((int)candyCurtainPos.X, (int)candyCurtainPos.Y, (int)(fullScreen.Width + (fullScreen.Width * 0.1f)), (int)(fullScreen.Height + (fullScreen.Height * 0.1f))), null, Color.White);
                    }
                }

                //Black Fade In
                if (fadeIn && !fadeInDone)
                {
                    // Black overlay fading from opaque to clear over the new screen. On finishing
                    // it lets the menu drop and, through startTime, allows the opening battle.
                    spriteBatch.Draw(loadScreen, fullScreen, new Color((byte)0, (byte)0, (byte)0, fade));

                    if (fade - fadeSpeed <= 1)
                    {
                        playBGMCheck = true;
                        fade = 0;
                        fadeInDone = true;
                        dropMenu = true;
                        startTime = true;
                    }
                    else
                    {
                        startTime = false;
                        fade -= fadeSpeed;
                    }
                }

                spriteBatch.End();
            }
            
            base.Draw(gameTime);
        }

        private void getVideoGameQuestion()
        {
            // Only while rows remain; at a bound of 0 nothing changes and the previous question
            // stays.
            if (vgMax > 0)
            {
                // Next(0, vgMax) picks a row below the bound; once RandomizeAnswer has packed the
                // table, the bound shrinks by one.
                RandomizeAnswer(randNum.Next(0, vgMax), videoGames, vgMax);
                
                vgMax--;
            }
        }

        private void getAnimeQuestion()
        {
            // Same pattern as the games category, on the anime table.
            if (animeMax > 0)
            {
                RandomizeAnswer(randNum.Next(0, animeMax), animeManga, animeMax);

                animeMax--;
            }
        }

        private void getMusicQuestion()
        {
            // Same pattern on the music table.
            if (musicMax > 0)
            {
                RandomizeAnswer(randNum.Next(0, musicMax), music, musicMax);

                musicMax--;
            }
        }

        private void getMovieQuestion()
        {
            // Same pattern on the movies table.
            if (moviesMax > 0)
            {
                RandomizeAnswer(randNum.Next(0, moviesMax), moviesTV, moviesMax);

                moviesMax--;
            }
        }

        private void getBattleQuestion()
        {
            // Same pattern on the battle table, whose bound starts at 49.
            if (battleMax > 0)
            {
                RandomizeAnswer(randNum.Next(0, battleMax), battle, battleMax);

                battleMax--;
            }
        }

        /// <summary>
        /// Puts one question on screen: takes a random unused row, copies its question, deals its
        /// four answers into the slots in random order while recording which slot got column 1,
        /// then packs the table. maxChecker is the caller's row bound.
        /// </summary>
        private void RandomizeAnswer(int question, string[,] questions, int maxChecker)
        {
            int questionCheck = question;
            int counter = 0;
            int answerLimit = 5;
            bool check = false;

            // Hides the new text so showQuestion can fade it in.
            questionColor.A = 0;
            answer1Color.A = 0;
            answer2Color.A = 0;
            answer3Color.A = 0;
            answer4Color.A = 0;

            // 101 ends the outer loop; an empty or null question at the picked row leads to
            // another random row.
            while (questionCheck != 101)
            {
                if ((questions[questionCheck, 0] != "") && (questions[questionCheck, 0] != null))
                {
                    dispalyQuestion = questions[questionCheck, 0];
                    BreakDisplayQuestion();

                    // Blanks the question so the row counts as used; shiftArrayDown then moves it
                    // out of range.
                    questions[questionCheck, 0] = "";

                    correctSet = false;

                    // Deals one answer per pass into slots 1 to 4. answerLimit shrinks with each
                    // deal and shiftQuestionDown packs the rest into columns 1 upward, so Next(1,
                    // answerLimit) lands on a filled column. Example: answers C, W1, W2, W3;
                    // drawing 3 puts W2 in slot 1, leaving C, W1, W3; drawing 1 then puts C in
                    // slot 2, so correctAnswer is 1.
                    while (counter != 4)
                    {
                        // Next excludes answerLimit: 5 gives 1 to 4, then 1 to 3, 1 to 2 and
                        // finally 1.
                        answerRandom = randNum.Next(1, answerLimit);

                        if (questions[questionCheck, answerRandom] != "")
                        {
                            check = false;

                            // check makes each pass fill exactly one slot even though counter
                            // rises inside the block.
                            if (counter == 0 && check == false)
                            {
                                // Column 1 keeps the correct answer until it is dealt, since
                                // packing only moves columns above a blank; correctSet stops a
                                // later answer that lands in column 1 from taking over.
                                if (answerRandom == 1 && correctSet == false)
                                {
                                    correctAnswer = counter;
                                    correctSet = true;
                                }

                                dispalyAnswer1 = questions[questionCheck, answerRandom];

                                questions[questionCheck, answerRandom] = "";

                                shiftQuestionDown(questionCheck, questions);

                                counter++;
                                answerLimit--;
                                check = true;
                            }

                            if (counter == 1 && check == false)
                            {
                                if (answerRandom == 1 && correctSet == false)
                                {
                                    correctAnswer = counter;
                                    correctSet = true;
                                }

                                dispalyAnswer2 = questions[questionCheck, answerRandom];

                                questions[questionCheck, answerRandom] = "";

                                shiftQuestionDown(questionCheck, questions);

                                counter++;
                                answerLimit--;
                                check = true;
                            }

                            if (counter == 2 && check == false)
                            {
                                if (answerRandom == 1 && correctSet == false)
                                {
                                    correctAnswer = counter;
                                    correctSet = true;
                                }

                                dispalyAnswer3 = questions[questionCheck, answerRandom];

                                questions[questionCheck, answerRandom] = "";

                                shiftQuestionDown(questionCheck, questions);

                                counter++;
                                answerLimit--;
                                check = true;
                            }

                            if (counter == 3 && check == false)
                            {
                                if (answerRandom == 1 && correctSet == false)
                                {
                                    correctAnswer = counter;
                                    correctSet = true;
                                }

                                // The last answer is left in place, since the whole row is about
                                // to be packed away.
                                dispalyAnswer4 = questions[questionCheck, answerRandom];

                                counter++;
                                answerLimit--;
                                check = true;

                                // Wrapping runs once all four slots are filled.
                                BreakDisplayAnswer();
                            }
                        }
                    }

                    // Ends the search after one question.
                    questionCheck = 101;

                    // questions is the caller's array, so packing changes the category table
                    // itself.
                    questions = shiftArrayDown(questions, maxChecker);
                }
                else
                {
                    // Re-picks within the same bound.
                    questionCheck = randNum.Next(0, maxChecker);
                }
            }
        }

        /// <summary>
        /// Moves a used row to the end of the live range: a row with an empty question takes the
        /// next row's contents and passes the blank down, one step per row. Example: bound 99 and
        /// row 5 used, so rows 6 to 99 each move up one and row 99 ends with an empty question,
        /// which the caller's decrement then excludes. Reads row arrayLimiter, so the array needs
        /// at least arrayLimiter + 1 rows.
        /// </summary>
        private string[,] shiftArrayDown(string[,] questions, int arrayLimiter)
        {
            for (int i = 0; i < arrayLimiter; ++i)
            {
                if (questions[i, 0] == "")
                {
                    questions[i, 0] = questions[i + 1, 0];
                    questions[i + 1, 0] = "";
                    questions[i, 1] = questions[i + 1, 1];
                    questions[i, 2] = questions[i + 1, 2];
                    questions[i, 3] = questions[i + 1, 3];
                    questions[i, 4] = questions[i + 1, 4];
                }
            }

            return questions;
        }

        /// <summary>
        /// Packs the answer columns toward column 1 after one has been blanked. For example, if
        /// column 2 is taken, column 3 moves to 2 and column 4 moves to 3, so Next(1, answerLimit)
        /// only reaches filled cells.
        /// </summary>
        private void shiftQuestionDown(int questionRow, string[,] questions)
        {
            // A single pass: a blank at column i takes column i + 1 and the blank moves up, so one
            // blank ends in column 4.
            for (int i = 1; i < 4; ++i)
            {
                if (questions[questionRow, i] == "")
                {
                    questions[questionRow, i] = questions[questionRow, i + 1];
                    questions[questionRow, i + 1] = "";
                }
            }
        }

        /// <summary>
        /// Reads question and answer elements in document order into consecutive cells, and after
        /// five values starts the next row. Each question should be followed by its four answers,
        /// the correct one first, since column 1 is scored as correct. Other element names are
        /// passed over. Returns the same array it was given.
        /// </summary>
        private string[,] XMLQuestion(string[,] questions, string file)
        {
            XmlTextReader reader = new XmlTextReader(file);
            // With no resolver, external entities and DTDs are not fetched while reading.
            reader.XmlResolver = null;

            int arrayNum = 0, charNum = 0;
            
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.Name == "question")
                    {
                        // ReadElementContentAsString returns the element's text and moves the
                        // reader past its end tag.
                        questions[arrayNum, charNum] = reader.ReadElementContentAsString();
                        charNum++;
                    }

                    if (reader.Name == "answer")
                    {
                        questions[arrayNum, charNum] = reader.ReadElementContentAsString();
                        charNum++;
                    }

                    if (charNum == 5)
                    {
                        arrayNum++;
                        charNum = 0;
                    }
                }
            }

            reader.Close();
            return questions;
        }

        /// <summary>
        /// Lowers the shared timer by the frame's elapsed seconds and shows its floor. Reaching 0
        /// ends the question without scoring and, in the candy game, stops mashing and moves on.
        /// Does nothing while a narrator line plays.
        /// </summary>
        private void timerCountdown(GameTime time)
        {
            if (voicePlaying == false)
            {
                timerCounter -= (float)time.ElapsedGameTime.TotalSeconds;
                timerDisplay = (int)Math.Floor(timerCounter);

                // Moves the digit X so two digits and a single 9 both sit centered in the sprite.
                if (timerDisplay > 9)
                {
                    timeDisplayPos2.X = timeDisplayPos.X + 14;
                }

                if (timerDisplay == 9)
                {
                    timeDisplayPos2.X = timeDisplayPos.X + 24;
                }

                if (timerDisplay == 0)
                {
                    // Reset for the next question or round.
                    timerCounter = 31;

                    timeCount = false;
                    questionReady = false;
                    answerReady = false;

                    if (candyStart == true)
                    {
                        candyStart = false;
                        candyGameState = CandyState.Middle1;
                    }
                }
            }
        }

        /// <summary>
        /// Slides the menu board: it drops with growing speed until its center is at 384, then,
        /// once a choice clears menuReady, falls past the bottom, where the next board loads or the
        /// mode changes. It also triggers the reload whenever gameState has moved away from
        /// oldState.
        /// </summary>
        private void AnimateMenuMain()
        {
            if (menuReady == false && voicePlaying == false)
            {
                if (menuEnter == true && fadeInDone == true)
                {
                    // Speed grows by 0.25 a frame, so after n frames the board has fallen 0.25 * n
                    // * (n - 1) / 2; a 200-unit drop takes about 41 frames.
                    if (menuPos.Y < 384 - (menuSprite.Height / 2))
                    {
                        menuPos.Y += menuSpd;
                        menuSpd += 0.25f;
                    }
                    else
                    {
                        // Snaps exactly to center and arms the exit for when a choice clears
                        // menuReady.
                        menuPos.Y = 384 - (menuSprite.Height / 2);
                        menuSpd = 0;
                        menuReady = true;
                        menuEnter = false;
                        menuExit = true;
                    }
                }

                if (menuExit == true)
                {
                    // The exit accelerates twice as fast, 0.5 a frame.
                    if (menuPos.Y < backBufferHeight)
                    {
                        menuPos.Y += menuSpd;
                        menuSpd += 0.5f;
                    }
                    else
                    {
                        // The next board starts above the screen: -350 in avatar select, -700 on
                        // the title.
                        if (gameState == GameModes.Avatar)
                        {
                            menuPos.Y = -500 + 150;
                        }

                        if (gameState == GameModes.Title)
                        {
                            menuPos.Y = -500 - 200;

                            // The next title board depends on the submenu chosen; 4 instead
                            // requests avatar select.
                            if (titleChangedToo == 0)
                            {
                                menuSprite = Content.Load<Texture2D>("MenuSprites/Backboard2");
                            }
                            if (titleChangedToo == 1)
                            {
                                menuSprite = Content.Load<Texture2D>("MenuSprites/Backboard3");
                            }
                            if (titleChangedToo == 2)
                            {
                                menuSprite = Content.Load<Texture2D>("MenuSprites/Backboard4");
                            }
                            if (titleChangedToo == 3)
                            {
                                menuSprite = Content.Load<Texture2D>("MenuSprites/RapidFire");
                            }

                            if (titleChangedToo == 4)
                            {
                                changeState = true;
                                newGameState = GameModes.Avatar;
                            }


                            cursorSet = 0;
                        }

                        menuSpd = 0;
                        menuExit = false;
                        menuEnter = true;

                        if (gameState == GameModes.Avatar)
                        {
                            avatarBeginSelection = true;
                        }

                        // A pending mode is applied only here, after the board has left the
                        // screen.
                        ChangeGameState();
                    }
                }
            }

            // A mode change unloads all content, restarts the loader fade-in and runs the first
            // LoadContent pass; Draw then runs the second. oldState is updated so this fires once
            // per change.
            if (oldState != gameState)
            {
                UnloadContent();

                endLoading = false;

                fadeIntoLoader = true;
                fadeIntoLoaderDone = false;
                startLoading = true;
                particlesLoaded = false;

                LoadContent();
                oldState = gameState;
            }
        }

        /// <summary>
        /// Copies the requested mode into gameState while changeState is set.
        /// </summary>
        private void ChangeGameState()
        {
            if (changeState == true)
            {
                gameState = newGameState;
            }
        }

        /// <summary>
        /// Reads all four pads once per frame and acts on them by mode: title navigation, avatar
        /// joining, answer lock-in, category choice, turn flow and battles, space race and candy
        /// mashing. Update runs it only while menuReady is true.
        /// </summary>
        private void HandleInput()
        {
            GamePadState currentStateP1 = GamePad.GetState(PlayerIndex.One);
            GamePadState currentStateP2 = GamePad.GetState(PlayerIndex.Two);
            GamePadState currentStateP3 = GamePad.GetState(PlayerIndex.Three);
            GamePadState currentStateP4 = GamePad.GetState(PlayerIndex.Four);

            if (gameState != GameModes.Title)
            {
                // Outside the title, a joined controller with no signed-in profile opens the
                // sign-in pane, one pane and not limited to online profiles; IsVisible keeps it
                // from reopening while shown. Answers require a signed-in profile.
                if (currentStateP1.IsConnected && avatarSelection1 != 0)
                {
                    SignedInGamer checkGamer = Gamer.SignedInGamers[PlayerIndex.One];

                    if (checkGamer == null && !Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, false);
                    }
                }

                if (currentStateP2.IsConnected && avatarSelection2 != 0)
                {
                    SignedInGamer checkGamer = Gamer.SignedInGamers[PlayerIndex.Two];

                    if (checkGamer == null && !Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, false);
                    }
                }

                if (currentStateP3.IsConnected && avatarSelection3 != 0)
                {
                    SignedInGamer checkGamer = Gamer.SignedInGamers[PlayerIndex.Three];

                    if (checkGamer == null && !Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, false);
                    }
                }

                if (currentStateP4.IsConnected && avatarSelection4 != 0)
                {
                    SignedInGamer checkGamer = Gamer.SignedInGamers[PlayerIndex.Four];

                    if (checkGamer == null && !Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, false);
                    }
                }
            }

            if (gameState == GameModes.Title)
            {
                if (titleDone)
                {
                    // Stick down moves the cursor one row and up moves it back, wrapping at 3 rows
                    // or, in submenus 1 and 3, at 5; changeOption allows one step per push.
                    if (currentStateP1.ThumbSticks.Left.Y <= -0.5f || currentStateP2.ThumbSticks.Left.Y <= -0.5f ||
                        currentStateP3.ThumbSticks.Left.Y <= -0.5f || currentStateP4.ThumbSticks.Left.Y <= -0.5f)
                    {
                        if (changeOption == false)
                        {
                            cursorSet += 1;
                            if (titleChangedToo != 1 && titleChangedToo != 3)
                            {
                                if (cursorSet >= 3)
                                {
                                    cursorSet = 0;
                                }
                            }
                            else
                            {
                                if (cursorSet >= 5)
                                {
                                    cursorSet = 0;
                                }
                            }

                            changeOption = true;
                            playSFX("trivia_click", false);
                        }
                    }

                    if (currentStateP1.ThumbSticks.Left.Y >= 0.5f || currentStateP2.ThumbSticks.Left.Y >= 0.5f ||
                        currentStateP3.ThumbSticks.Left.Y >= 0.5f || currentStateP4.ThumbSticks.Left.Y >= 0.5f)
                    {
                        if (changeOption == false)
                        {
                            cursorSet -= 1;
                            if (cursorSet <= -1)
                            {
                                if (titleChangedToo != 1 && titleChangedToo != 3)
                                {
                                    cursorSet = 2;
                                }
                                else
                                {
                                    cursorSet = 4;
                                }
                            }

                            changeOption = true;
                            playSFX("trivia_click", false);
                        }
                    }

                    // Re-arms only when every pad's stick is back within plus or minus 0.5.
                    if (currentStateP1.ThumbSticks.Left.Y <= 0.5f && currentStateP1.ThumbSticks.Left.Y >= -0.5f &&
                        currentStateP2.ThumbSticks.Left.Y <= 0.5f && currentStateP2.ThumbSticks.Left.Y >= -0.5f &&
                        currentStateP3.ThumbSticks.Left.Y <= 0.5f && currentStateP3.ThumbSticks.Left.Y >= -0.5f &&
                        currentStateP4.ThumbSticks.Left.Y <= 0.5f && currentStateP4.ThumbSticks.Left.Y >= -0.5f)
                    {
                        changeOption = false;
                    }

                    if(currentStateP1.Buttons.A == ButtonState.Pressed || currentStateP2.Buttons.A == ButtonState.Pressed ||
                       currentStateP3.Buttons.A == ButtonState.Pressed || currentStateP4.Buttons.A == ButtonState.Pressed)
                    {
                        // Each submenu block clears menuReady, so a row chosen here cannot also
                        // trigger the block of the submenu it opens in the same frame.
                        if (titleChangedToo == 0 && menuReady)
                        {
                            if (cursorSet == 0)
                            {
                                titleChangedToo = 2;
                                cursorSet = 0;
                            }

                            // Trial mode cannot open multiplayer.
                            if (cursorSet == 1 && trialMode == false)
                            {
                                titleChangedToo = 1;
                                cursorSet = 0;
                            }

                            if (cursorSet == 2)
                            {
                                // Row 2 quits the game.
                                this.Exit();
                                
                            }

                            menuReady = false;
                        }

                        if (titleChangedToo == 2 && menuReady)
                        {
                            // Single-player normal game: 24 questions with player 1 as chooser,
                            // then straight to avatar select.
                            if (cursorSet == 0)
                            {
                                gameType = 2;

                                setPlayVoice(9);

                                titleChangedToo = 4;
                                isMulti = false;

                                whosTurn = 1;
                                questionCounter = 24;

                            }

                            if (cursorSet == 1)
                            {
                                // Rapid fire opens the question-count submenu before avatar
                                // select.
                                gameType = 0;

                                setPlayVoice(7);

                                whosTurn = 1;
                                titleChangedToo = 3;
                                isMulti = false;
                            }

                            if (cursorSet == 2)
                            {
                                titleChangedToo = 0;
                                cursorSet = 0;
                                isMulti = false;
                            }

                            menuReady = false;
                        }

                        if (titleChangedToo == 1 && menuReady)
                        {
                            // Multiplayer lengths: short has 12 questions with battle bound 3,
                            // normal 24 with 7, long 36 with 11. Longer games start with lower
                            // battle odds: 1 in 2, 1 in 6 and 1 in 10.
                            if (cursorSet == 0)
                            {
                                setPlayVoice(8);

                                gameType = 1;
                                isMulti = true;
                                questionCounter = 12;

                                battleHigh = 3;
                                battleHighSet = battleHigh;

                                titleChangedToo = 4;
                            }

                            if (cursorSet == 1)
                            {
                                setPlayVoice(9);

                                gameType = 2;
                                isMulti = true;
                                questionCounter = 24;

                                battleHigh = 7;
                                battleHighSet = battleHigh;

                                titleChangedToo = 4;
                            }

                            if (cursorSet == 2)
                            {
                                setPlayVoice(10);

                                gameType = 3;
                                isMulti = true;
                                questionCounter = 36;
                                
                                battleHigh = 11;
                                battleHighSet = battleHigh;

                                titleChangedToo = 4;
                            }

                            if (cursorSet == 3)
                            {
                                setPlayVoice(7);

                                gameType = 0;

                                isMulti = true;
                                titleChangedToo = 3;
                            }

                            if (cursorSet == 4)
                            {
                                titleChangedToo = 0;
                                cursorSet = 0;
                                isMulti = false;
                            }

                            menuReady = false;
                        }

                        if (titleChangedToo == 3 && menuReady)
                        {
                            // Rapid-fire counts run from 10 to 30 in steps of 5.
                            if (cursorSet == 0)
                            {
                                questionCounter = 10;

                                titleChangedToo = 4;
                            }

                            if (cursorSet == 1)
                            {
                                questionCounter = 15;
                                titleChangedToo = 4;
                            }

                            if (cursorSet == 2)
                            {
                                questionCounter = 20;
                                titleChangedToo = 4;
                            }

                            if (cursorSet == 3)
                            {
                                questionCounter = 25;
                                titleChangedToo = 4;
                            }

                            if (cursorSet == 4)
                            {
                                questionCounter = 30;
                                titleChangedToo = 4;
                            }

                            menuReady = false;
                        }
                    }
                }
            }

            if (gameState == GameModes.Avatar)
            {
                // Counts joined players: one means single player with that player as chooser, more
                // means multiplayer with whosTurn 0 until the game picks.
                int checkIfJoined = 0;

                if (avatarSelection1 != 0)
                {
                    checkIfJoined++;
                }
                if (avatarSelection2 != 0)
                {
                    checkIfJoined++;
                }
                if (avatarSelection3 != 0)
                {
                    checkIfJoined++;
                }
                if (avatarSelection4 != 0)
                {
                    checkIfJoined++;
                }

                if (checkIfJoined == 1)
                {
                    isMulti = false;

                    if (avatarSelection1 != 0)
                    {
                        whosTurn = 1;
                    }

                    if (avatarSelection2 != 0)
                    {
                        whosTurn = 2;
                    }

                    if (avatarSelection3 != 0)
                    {
                        whosTurn = 3;
                    }

                    if (avatarSelection4 != 0)
                    {
                        whosTurn = 4;
                    }
                }

                if (checkIfJoined > 1)
                {
                    isMulti = true;
                    whosTurn = 0;
                }

                // A joins player 1 with avatar 1. In trial mode whoPlaysTrial holds the first pad
                // that pressed A and only that pad may join. The picture changes now only if the
                // board has finished dropping in.
                if (currentStateP1.Buttons.A == ButtonState.Pressed && avatarBeginSelection1 == false && menuReady == true)
                {
                    if (whoPlaysTrial == 0)
                    {
                        whoPlaysTrial = 1;
                    }

                    if (trialMode == false || (trialMode == true && whoPlaysTrial == 1))
                    {
                        avatarBeginSelection1 = true;
                        avatarSelection1 = 1;

                        if (menuEnter == false)
                        {
                            avatar1 = avatars[avatarSelection1];
                        }
                    }
                }

                // B unjoins a joined player and sets the latch; B from a player who has not joined
                // returns to the title. Unjoining also frees the trial slot.
                if (currentStateP1.Buttons.B == ButtonState.Pressed)
                {
                    if (avatarBeginSelection1 == true && menuReady == true)
                    {
                        avatarBeginSelection1 = false;
                        avatarSelection1 = 0;
                        avatar1 = avatars[avatarSelection1];

                        buttonPressed = true;

                        whoPlaysTrial = 0;
                    }

                    if (buttonPressed == false)
                    {
                        changeState = true;
                        newGameState = GameModes.Title;

                        menuReady = false;
                    }
                }
                else
                {
                    buttonPressed = false;
                }

                // Start begins the game: single player needs one joined player, multiplayer more
                // than one. In single player whosTurn is moved past absent slots.
                if (currentStateP1.Buttons.Start == ButtonState.Pressed || currentStateP2.Buttons.Start == ButtonState.Pressed ||
                   currentStateP3.Buttons.Start == ButtonState.Pressed || currentStateP4.Buttons.Start == ButtonState.Pressed)
                {
                    if (isMulti == false)
                    {
                        if (avatarBeginSelection1 == true || avatarBeginSelection2 == true || avatarBeginSelection3 == true || avatarBeginSelection4)
                        {
                            changeState = true;
                            newGameState = GameModes.MainGame1;

                            menuReady = false;

                            if (whosTurn == 1 && avatarSelection1 == 0)
                            {
                                whosTurn++;
                            }

                            if (whosTurn == 2 && avatarSelection2 == 0)
                            {
                                whosTurn++;
                            }

                            if (whosTurn == 3 && avatarSelection3 == 0)
                            {
                                whosTurn++;
                            }

                            if (whosTurn == 4 && avatarSelection4 == 0)
                            {
                                whosTurn++;
                            }
                        }
                    }
                    else
                    {
                        if (checkIfJoined > 1)
                        {
                            changeState = true;
                            newGameState = GameModes.MainGame1;

                            menuReady = false;
                        }
                    }
                }

                // Player 1's stick cycles avatars 1 to 8, wrapping both ways, so 0 is never
                // reached here. Example: left from 1 gives 0, which wraps to 8.
                if (avatarBeginSelection1)
                {
                    if (currentStateP1.ThumbSticks.Left.X <= -0.5f && changeOption == false)
                    {
                        changeOption = true;
                        avatarSelection1 -= 1;

                        if (avatarSelection1 <= 0)
                        {
                            avatarSelection1 = 8;
                        }

                        avatar1 = avatars[avatarSelection1];
                    }

                    if (currentStateP1.ThumbSticks.Left.X >= 0.5f && changeOption == false)
                    {
                        changeOption = true;
                        avatarSelection1 += 1;

                        if (avatarSelection1 >= 9)
                        {
                            avatarSelection1 = 1;
                        }

                        avatar1 = avatars[avatarSelection1];
                    }

                    if (currentStateP1.ThumbSticks.Left.X <= 0.5f && currentStateP1.ThumbSticks.Left.X >= -0.5f)
                    {
                        changeOption = false;
                    }
                }

                // Player 2 joins, leaves and cycles the same way as player 1, with its own
                // latches.
                if (currentStateP2.Buttons.A == ButtonState.Pressed && avatarBeginSelection2 == false && menuReady == true)
                {
                    if (whoPlaysTrial == 0)
                    {
                        whoPlaysTrial = 2;
                    }

                    if (trialMode == false || (trialMode == true && whoPlaysTrial == 2))
                    {
                        avatarBeginSelection2 = true;
                        avatarSelection2 = 1;

                        if (menuEnter == false)
                        {
                            avatar2 = avatars[avatarSelection2];
                        }
                    }
                }

                if (currentStateP2.Buttons.B == ButtonState.Pressed)
                {
                    if (avatarBeginSelection2 == true && menuReady == true)
                    {
                        avatarBeginSelection2 = false;
                        avatarSelection2 = 0;
                        avatar2 = avatars[avatarSelection2];

                        buttonPressed5 = true;

                        whoPlaysTrial = 0;
                    }

                    if (buttonPressed5 == false)
                    {
                        changeState = true;
                        newGameState = GameModes.Title;

                        menuReady = false;
                    }
                }
                else
                {
                    buttonPressed5 = false;
                }

                if (avatarBeginSelection2)
                {
                    if (currentStateP2.ThumbSticks.Left.X <= -0.5f && changeOption2 == false)
                    {
                        changeOption2 = true;
                        avatarSelection2 -= 1;

                        if (avatarSelection2 <= 0)
                        {
                            avatarSelection2 = 8;
                        }

                        avatar2 = avatars[avatarSelection2];
                    }

                    if (currentStateP2.ThumbSticks.Left.X >= 0.5f && changeOption2 == false)
                    {
                        changeOption2 = true;
                        avatarSelection2 += 1;

                        if (avatarSelection2 >= 9)
                        {
                            avatarSelection2 = 1;
                        }

                        avatar2 = avatars[avatarSelection2];
                    }

                    if (currentStateP2.ThumbSticks.Left.X <= 0.5f && currentStateP2.ThumbSticks.Left.X >= -0.5f)
                    {
                        changeOption2 = false;
                    }
                }

                // Player 3 works the same way.
                if (currentStateP3.Buttons.A == ButtonState.Pressed && avatarBeginSelection3 == false && menuReady == true)
                {
                    if (whoPlaysTrial == 0)
                    {
                        whoPlaysTrial = 3;
                    }

                    if (trialMode == false || (trialMode == true && whoPlaysTrial == 3))
                    {
                        avatarBeginSelection3 = true;
                        avatarSelection3 = 1;

                        if (menuEnter == false)
                        {
                            avatar3 = avatars[avatarSelection3];
                        }
                    }
                }

                if (currentStateP3.Buttons.B == ButtonState.Pressed)
                {
                    if (avatarBeginSelection3 == true && menuReady == true)
                    {
                        avatarBeginSelection3 = false;
                        avatarSelection3 = 0;
                        avatar3 = avatars[avatarSelection3];

                        buttonPressed3 = true;

                        whoPlaysTrial = 0;
                    }

                    if (buttonPressed3 == false)
                    {
                        changeState = true;
                        newGameState = GameModes.Title;

                        menuReady = false;
                    }
                }
                else
                {
                    buttonPressed3 = false;
                }

                if (avatarBeginSelection3)
                {
                    if (currentStateP3.ThumbSticks.Left.X <= -0.5f && changeOption3 == false)
                    {
                        changeOption3 = true;
                        avatarSelection3 -= 1;

                        if (avatarSelection3 <= 0)
                        {
                            avatarSelection3 = 8;
                        }

                        avatar3 = avatars[avatarSelection3];
                    }

                    if (currentStateP3.ThumbSticks.Left.X >= 0.5f && changeOption3 == false)
                    {
                        changeOption3 = true;
                        avatarSelection3 += 1;

                        if (avatarSelection3 >= 9)
                        {
                            avatarSelection3 = 1;
                        }

                        avatar3 = avatars[avatarSelection3];
                    }

                    if (currentStateP3.ThumbSticks.Left.X <= 0.5f && currentStateP3.ThumbSticks.Left.X >= -0.5f)
                    {
                        changeOption3 = false;
                    }
                }

                // Player 4 works the same way.
                if (currentStateP4.Buttons.A == ButtonState.Pressed && avatarBeginSelection4 == false && menuReady == true)
                {
                    if (whoPlaysTrial == 0)
                    {
                        whoPlaysTrial = 4;
                    }

                    if (trialMode == false || (trialMode == true && whoPlaysTrial == 4))
                    {
                        avatarBeginSelection4 = true;
                        avatarSelection4 = 1;

                        if (menuEnter == false)
                        {
                            avatar4 = avatars[avatarSelection4];
                        }
                    }
                }

                if (currentStateP4.Buttons.B == ButtonState.Pressed)
                {
                    if (avatarBeginSelection4 == true && menuReady == true)
                    {
                        avatarBeginSelection4 = false;
                        avatarSelection4 = 0;
                        avatar4 = avatars[avatarSelection4];

                        buttonPressed4 = true;

                        whoPlaysTrial = 0;
                    }

                    if (buttonPressed4 == false)
                    {
                        changeState = true;
                        newGameState = GameModes.Title;

                        menuReady = false;
                    }
                }
                else
                {
                    buttonPressed4 = false;
                }

                if (avatarBeginSelection4)
                {
                    if (currentStateP4.ThumbSticks.Left.X <= -0.5f && changeOption4 == false)
                    {
                        changeOption4 = true;
                        avatarSelection4 -= 1;

                        if (avatarSelection4 <= 0)
                        {
                            avatarSelection4 = 8;
                        }

                        avatar4 = avatars[avatarSelection4];
                    }

                    if (currentStateP4.ThumbSticks.Left.X >= 0.5f && changeOption4 == false)
                    {
                        changeOption4 = true;
                        avatarSelection4 += 1;

                        if (avatarSelection4 >= 9)
                        {
                            avatarSelection4 = 1;
                        }

                        avatar4 = avatars[avatarSelection4];
                    }

                    if (currentStateP4.ThumbSticks.Left.X <= 0.5f && currentStateP4.ThumbSticks.Left.X >= -0.5f)
                    {
                        changeOption4 = false;
                    }
                }
            }

            if (gameState == GameModes.MainGame1 || gameState == GameModes.MainGame2)
            {
                // With no questions left and none showing, the game finishes and the ending line
                // is queued; once AnimateEnd sets playEndVoice, setPlayVoice ignores further
                // requests.
                if (questionCounter == 0 && !questionReady)
                {
                    gameFinish = true;

                    setPlayVoice(5);
                }
                else
                {
                    gameFinish = false;
                }
            }

            if (gameState == GameModes.MainGame1 || gameState == GameModes.MainGame2)
            {
                // Nothing in the round advances while a narrator line plays.
                if (gameFinish == false && voicePlaying == false)
                {
                    // Lock-in needs a running timer, no minigame, an unanswered, joined and
                    // signed-in player, and a fresh press. The seconds left at that moment are
                    // stored for scoring.
                    if (questionReady == true && timeCount == true)
                    {
                        if (!spaceRaceTime && !candyShopTime)
                        {
                            SignedInGamer gamer1 = Gamer.SignedInGamers[PlayerIndex.One];

                            if (player1Answer == 4 && avatarSelection1 != 0 && gamer1 != null)
                            {
                                if (currentStateP1.Buttons.Y == ButtonState.Pressed && buttonPressedP1 == false)
                                {
                                    player1Answer = 0;
                                    player1Time = timerDisplay;

                                    buttonPressedP1 = true;
                                }
                                if (currentStateP1.Buttons.X == ButtonState.Pressed && buttonPressedP1 == false)
                                {
                                    player1Answer = 1;
                                    player1Time = timerDisplay;

                                    buttonPressedP1 = true;
                                }
                                if (currentStateP1.Buttons.B == ButtonState.Pressed && buttonPressedP1 == false)
                                {
                                    player1Answer = 2;
                                    player1Time = timerDisplay;

                                    buttonPressedP1 = true;
                                }
                                if (currentStateP1.Buttons.A == ButtonState.Pressed && buttonPressedP1 == false)
                                {
                                    player1Answer = 3;
                                    player1Time = timerDisplay;

                                    buttonPressedP1 = true;
                                }
                            }

                            SignedInGamer gamer2 = Gamer.SignedInGamers[PlayerIndex.Two];

                            if (player2Answer == 4 && avatarSelection2 != 0 && gamer2 != null)
                            {
                                if (currentStateP2.Buttons.Y == ButtonState.Pressed && buttonPressedP2 == false)
                                {
                                    player2Answer = 0;
                                    player2Time = timerDisplay;

                                    buttonPressedP2 = true;
                                }
                                if (currentStateP2.Buttons.X == ButtonState.Pressed && buttonPressedP2 == false)
                                {
                                    player2Answer = 1;
                                    player2Time = timerDisplay;

                                    buttonPressedP2 = true;
                                }
                                if (currentStateP2.Buttons.B == ButtonState.Pressed && buttonPressedP2 == false)
                                {
                                    player2Answer = 2;
                                    player2Time = timerDisplay;

                                    buttonPressedP2 = true;
                                }
                                if (currentStateP2.Buttons.A == ButtonState.Pressed && buttonPressedP2 == false)
                                {
                                    player2Answer = 3;
                                    player2Time = timerDisplay;

                                    buttonPressedP2 = true;
                                }
                            }

                            SignedInGamer gamer3 = Gamer.SignedInGamers[PlayerIndex.Three];

                            if (player3Answer == 4 && avatarSelection3 != 0 && gamer3 != null)
                            {
                                if (currentStateP3.Buttons.Y == ButtonState.Pressed && buttonPressedP3 == false)
                                {
                                    player3Answer = 0;
                                    player3Time = timerDisplay;

                                    buttonPressedP3 = true;
                                }
                                if (currentStateP3.Buttons.X == ButtonState.Pressed && buttonPressedP3 == false)
                                {
                                    player3Answer = 1;
                                    player3Time = timerDisplay;

                                    buttonPressedP3 = true;
                                }
                                if (currentStateP3.Buttons.B == ButtonState.Pressed && buttonPressedP3 == false)
                                {
                                    player3Answer = 2;
                                    player3Time = timerDisplay;

                                    buttonPressedP3 = true;
                                }
                                if (currentStateP3.Buttons.A == ButtonState.Pressed && buttonPressedP3 == false)
                                {
                                    player3Answer = 3;
                                    player3Time = timerDisplay;

                                    buttonPressedP3 = true;
                                }
                            }

                            SignedInGamer gamer4 = Gamer.SignedInGamers[PlayerIndex.Four];

                            if (player4Answer == 4 && avatarSelection4 != 0 && gamer4 != null)
                            {
                                if (currentStateP4.Buttons.Y == ButtonState.Pressed && buttonPressedP4 == false)
                                {
                                    player4Answer = 0;
                                    player4Time = timerDisplay;

                                    buttonPressedP4 = true;
                                }
                                if (currentStateP4.Buttons.X == ButtonState.Pressed && buttonPressedP4 == false)
                                {
                                    player4Answer = 1;
                                    player4Time = timerDisplay;

                                    buttonPressedP4 = true;
                                }
                                if (currentStateP4.Buttons.B == ButtonState.Pressed && buttonPressedP4 == false)
                                {
                                    player4Answer = 2;
                                    player4Time = timerDisplay;

                                    buttonPressedP4 = true;
                                }
                                if (currentStateP4.Buttons.A == ButtonState.Pressed && buttonPressedP4 == false)
                                {
                                    player4Answer = 3;
                                    player4Time = timerDisplay;

                                    buttonPressedP4 = true;
                                }
                            }
                        }
                        
                        // Joined players minus those locked in; at 0 the question is scored. If
                        // the timer runs out first, timerCountdown ends the question and this
                        // scoring does not happen.
                        int playersToAnswer = 0;

                        if (avatarSelection1 > 0)
                        {
                            playersToAnswer++;
                        }
                        if (avatarSelection2 > 0)
                        {
                            playersToAnswer++;
                        }
                        if (avatarSelection3 > 0)
                        {
                            playersToAnswer++;
                        }
                        if (avatarSelection4 > 0)
                        {
                            playersToAnswer++;
                        }

                        if (player1Answer != 4)
                        {
                            playersToAnswer--;
                        }
                        if (player2Answer != 4)
                        {
                            playersToAnswer--;
                        }
                        if (player3Answer != 4)
                        {
                            playersToAnswer--;
                        }
                        if (player4Answer != 4)
                        {
                            playersToAnswer--;
                        }
                        
                        if (playersToAnswer == 0)
                        {
                            // A right answer adds time * 100 and counts toward a streak; a wrong
                            // one counts against it and, in a battle, subtracts time * 100.
                            // Example: a wrong battle answer with 12 left costs 1200. Points are
                            // skipped while whosTurn is 0.
                            if (player1Answer == correctAnswer)
                            {
                                if (whosTurn != 0)
                                {
                                    AddScore(player1Time, 0, 0, 0, pointMultiply);

                                    if (avatarSelection1 != 0)
                                    {
                                        player1Right++;
                                    }
                                }
                            }
                            else
                            {
                                if (whosTurn != 0)
                                {
                                    if (battleTime && avatarSelection1 != 0)
                                    {
                                        AddScore(player1Time, 0, 0, 0, -pointMultiply);
                                    }
                                }
                                if (avatarSelection1 != 0)
                                {
                                    player1Right--;
                                }
                            }

                            if (player2Answer == correctAnswer)
                            {
                                if (whosTurn != 0)
                                {
                                    AddScore(0, player2Time, 0, 0, pointMultiply);

                                    if (avatarSelection2 != 0)
                                    {
                                        player2Right++;
                                    }
                                }
                            }
                            else
                            {
                                if (whosTurn != 0)
                                {
                                    if (battleTime && avatarSelection2 != 0)
                                    {
                                        AddScore(0, player2Time, 0, 0, -pointMultiply);
                                    }
                                }

                                if(avatarSelection2 != 0)
                                {
                                    player2Right--;
                                }
                            }

                            if (player3Answer == correctAnswer)
                            {
                                if (whosTurn != 0)
                                {
                                    AddScore(0, 0, player3Time, 0, pointMultiply);

                                    if (avatarSelection3 != 0)
                                    {
                                        player3Right++;
                                    }
                                }
                            }
                            else
                            {
                                if (whosTurn != 0 && avatarSelection3 != 0)
                                {
                                    if (battleTime)
                                    {
                                        AddScore(0, 0, player3Time, 0, -pointMultiply);
                                    }
                                }
                                if (avatarSelection3 != 0)
                                {
                                    player3Right--;
                                }
                            }

                            if (player4Answer == correctAnswer)
                            {
                                if (whosTurn != 0)
                                {
                                    AddScore(0, 0, 0, player4Time, pointMultiply);

                                    if (avatarSelection4 != 0)
                                    {
                                        player4Right++;
                                    }
                                }
                            }
                            else
                            {
                                if (whosTurn != 0 && avatarSelection4 != 0)
                                {
                                    if (battleTime)
                                    {
                                        AddScore(0, 0, 0, player4Time, -pointMultiply);
                                    }
                                }
                                if (avatarSelection4 != 0)
                                {
                                    player4Right--;
                                }
                            }

                            // After a battle the next chooser is whoever locked in with the most
                            // time left; ties go to the lower player number. With no times at all
                            // it is random.
                            if (whosTurn == 0)
                            {
                                if (player1Time == -1 && player2Time == -1 && player3Time == -1 && player4Time == -1)
                                {
                                    whosTurn = randNum.Next(1, 5);
                                }
                                else
                                {
                                    int checkValue = 0, checkWho = randNum.Next(1, 5);

                                    if (player1Time >= player2Time)
                                    {
                                        checkValue = player1Time;
                                        checkWho = 1;
                                    }
                                    else
                                    {
                                        checkValue = player2Time;
                                        checkWho = 2;
                                    }

                                    if (checkValue < player3Time)
                                    {
                                        checkValue = player3Time;
                                        checkWho = 3;
                                    }

                                    if (checkValue < player4Time)
                                    {
                                        checkValue = player4Time;
                                        checkWho = 4;
                                    }

                                    whosTurn = checkWho;
                                }
                            }

                            // Clears the question and answers for the next one.
                            timerCounter = 31;

                            timeCount = false;
                            questionReady = false;
                            answerReady = false;

                            battleTime = false;

                            player1Answer = 4;
                            player2Answer = 4;
                            player3Answer = 4;
                            player4Answer = 4;
                        }
                    }
                    // Turn-based modes; rapid fire takes the else branch below.
                    if (gameType != 0)
                    {
                        if (questionReady == false)
                        {
                            player1Answer = 4;
                            player2Answer = 4;
                            player3Answer = 4;
                            player4Answer = 4;

                            // Start of a turn: in multiplayer the opening battle may come first,
                            // then the chooser picks a category.
                            if (questionsAsked == 0)
                            {
                                if (whosTurn == 0)
                                {
                                    if (isMulti == true)
                                    {
                                        if (multiStart == false)
                                        {
                                            if (startTime == true)
                                            {
                                                // The opening battle is skipped when the counter
                                                // sits on a minigame value for normal or long games.
                                                if ((gameType != 2 || questionCounter != 12) && (gameType != 3 || questionCounter != 12) &&
                                            (gameType != 3 || questionCounter != 24))
                                                {
                                                    setPlayVoice(13);

                                                    startGameVoice = false;

                                                    getBattleQuestion();
                                                    questionReady = true;

                                                    multiStart = true;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Single player: the turn goes to the first joined player,
                                        // starting from 1.
                                        whosTurn = 1;

                                        if(whosTurn == 1 && avatarSelection1 == 0)
                                        {
                                            whosTurn++;
                                        }

                                        if (whosTurn == 2 && avatarSelection2 == 0)
                                        {
                                            whosTurn++;
                                        }

                                        if (whosTurn == 3 && avatarSelection3 == 0)
                                        {
                                            whosTurn++;
                                        }

                                        if (whosTurn == 4 && avatarSelection4 == 0)
                                        {
                                            whosTurn = 1;
                                        }
                                    }
                                }

                                // The chooser picks by pressing and releasing a face button: Y
                                // music, B movies, A games, X anime, matching the cross on screen.
                                // The category of the previous turn is not offered. The release
                                // brings up the turn's first question.
                                if (!candyShopTime && !spaceRaceTime)
                                {
                                    if (whosTurn == 1)
                                    {
                                        if (checkQuestionDisplayable != 1)
                                        {
                                            if (currentStateP1.Buttons.Y == ButtonState.Pressed && buttonPressedP1 == false)
                                            {
                                                buttonPressedP1 = true;

                                                madeChoice1 = true;

                                                pressedButton = Buttons.Y;
                                            }
                                            // pressedButton must match, so releasing a different
                                            // button doesn't confirm.
                                            if (currentStateP1.Buttons.Y == ButtonState.Released && buttonPressedP1 == true && pressedButton == Buttons.Y && madeChoice1 == true)
                                            {
                                                buttonPressedP1 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice1 = false;
                                                checkQuestionDisplayable = 1;

                                                getMusicQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 3)
                                        {
                                            if (currentStateP1.Buttons.B == ButtonState.Pressed && buttonPressedP1 == false)
                                            {
                                                buttonPressedP1 = true;

                                                madeChoice1 = true;

                                                pressedButton = Buttons.B;
                                            }
                                            if (currentStateP1.Buttons.B == ButtonState.Released && buttonPressedP1 == true && pressedButton == Buttons.B && madeChoice1 == true)
                                            {
                                                buttonPressedP1 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice1 = false;
                                                checkQuestionDisplayable = 3;

                                                getMovieQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 4)
                                        {
                                            if (currentStateP1.Buttons.A == ButtonState.Pressed && buttonPressedP1 == false)
                                            {
                                                buttonPressedP1 = true;

                                                madeChoice1 = true;
                                                
                                                pressedButton = Buttons.A;
                                            }
                                            if (currentStateP1.Buttons.A == ButtonState.Released && buttonPressedP1 == true && pressedButton == Buttons.A && madeChoice1 == true)
                                            {
                                                buttonPressedP1 = false;

                                                questionReady = true;
                                                
                                                questionsAsked++;
                                                madeChoice1 = false;
                                                checkQuestionDisplayable = 4;

                                                getVideoGameQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 2)
                                        {
                                            if (currentStateP1.Buttons.X == ButtonState.Pressed && buttonPressedP1 == false)
                                            {
                                                buttonPressedP1 = true;

                                                madeChoice1 = true;

                                                pressedButton = Buttons.X;
                                            }
                                            if (currentStateP1.Buttons.X == ButtonState.Released && buttonPressedP1 == true && pressedButton == Buttons.X && madeChoice1 == true)
                                            {
                                                buttonPressedP1 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice1 = false;
                                                checkQuestionDisplayable = 2;

                                                getAnimeQuestion();
                                            }
                                        }
                                    }

                                    if (whosTurn == 2)
                                    {
                                        if (checkQuestionDisplayable != 1)
                                        {
                                            if (currentStateP2.Buttons.Y == ButtonState.Pressed && buttonPressedP2 == false)
                                            {
                                                buttonPressedP2 = true;

                                                madeChoice2 = true;
                                                pressedButton = Buttons.Y;
                                            }
                                            if (currentStateP2.Buttons.Y == ButtonState.Released && buttonPressedP2 == true && pressedButton == Buttons.Y && madeChoice2 == true)
                                            {
                                                buttonPressedP2 = false;

                                                questionReady = true;
                                                madeChoice2 = false;
                                                questionsAsked++;
                                                checkQuestionDisplayable = 1;

                                                getMusicQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 3)
                                        {
                                            if (currentStateP2.Buttons.B == ButtonState.Pressed && buttonPressedP2 == false)
                                            {
                                                buttonPressedP2 = true;

                                                madeChoice2 = true;

                                                pressedButton = Buttons.B;
                                            }
                                            if (currentStateP2.Buttons.B == ButtonState.Released && buttonPressedP2 == true && pressedButton == Buttons.B && madeChoice2 == true)
                                            {
                                                buttonPressedP2 = false;

                                                questionReady = true;
                                                madeChoice2 = false;
                                                questionsAsked++;
                                                checkQuestionDisplayable = 3;

                                                getMovieQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 4)
                                        {
                                            if (currentStateP2.Buttons.A == ButtonState.Pressed && buttonPressedP2 == false)
                                            {
                                                buttonPressedP2 = true;

                                                madeChoice2 = true;

                                                pressedButton = Buttons.A;
                                            }
                                            if (currentStateP2.Buttons.A == ButtonState.Released && buttonPressedP2 == true && pressedButton == Buttons.A && madeChoice2 == true)
                                            {
                                                buttonPressedP2 = false;

                                                questionReady = true;
                                                madeChoice2 = false;
                                                questionsAsked++;
                                                checkQuestionDisplayable = 4;

                                                getVideoGameQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 2)
                                        {
                                            if (currentStateP2.Buttons.X == ButtonState.Pressed && buttonPressedP2 == false)
                                            {
                                                buttonPressedP2 = true;

                                                madeChoice2 = true;

                                                pressedButton = Buttons.X;
                                            }
                                            if (currentStateP2.Buttons.X == ButtonState.Released && buttonPressedP2 == true && pressedButton == Buttons.X && madeChoice2 == true)
                                            {
                                                buttonPressedP2 = false;

                                                questionReady = true;
                                                madeChoice2 = false;
                                                questionsAsked++;
                                                checkQuestionDisplayable = 2;

                                                getAnimeQuestion();
                                            }
                                        }
                                    }


                                    if (whosTurn == 3)
                                    {
                                        if (checkQuestionDisplayable != 1)
                                        {
                                            if (currentStateP3.Buttons.Y == ButtonState.Pressed && buttonPressedP3 == false)
                                            {
                                                buttonPressedP3 = true;

                                                madeChoice3 = true;

                                                pressedButton = Buttons.Y;
                                            }
                                            if (currentStateP3.Buttons.Y == ButtonState.Released && buttonPressedP3 == true && pressedButton == Buttons.Y && madeChoice3 == true)
                                            {
                                                buttonPressedP3 = false;

                                                questionReady = true;
                                                
                                                questionsAsked++;
                                                madeChoice3 = false;
                                                checkQuestionDisplayable = 1;

                                                getMusicQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 3)
                                        {
                                            if (currentStateP3.Buttons.B == ButtonState.Pressed && buttonPressedP3 == false)
                                            {
                                                buttonPressedP3 = true;

                                                madeChoice3 = true;

                                                pressedButton = Buttons.B;
                                            }
                                            if (currentStateP3.Buttons.B == ButtonState.Released && buttonPressedP3 == true && pressedButton == Buttons.B && madeChoice3 == true)
                                            {
                                                buttonPressedP3 = false;

                                                questionReady = true;
                                                
                                                questionsAsked++;
                                                madeChoice3 = false;
                                                checkQuestionDisplayable = 3;

                                                getMovieQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 4)
                                        {
                                            if (currentStateP3.Buttons.A == ButtonState.Pressed && buttonPressedP3 == false)
                                            {
                                                buttonPressedP3 = true;

                                                madeChoice3 = true;

                                                pressedButton = Buttons.A;
                                            }
                                            if (currentStateP3.Buttons.A == ButtonState.Released && buttonPressedP3 == true && pressedButton == Buttons.A && madeChoice3 == true)
                                            {
                                                buttonPressedP3 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice3 = false;
                                                checkQuestionDisplayable = 4;

                                                getVideoGameQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 2)
                                        {
                                            if (currentStateP3.Buttons.X == ButtonState.Pressed && buttonPressedP3 == false)
                                            {
                                                buttonPressedP3 = true;

                                                madeChoice3 = true;

                                                pressedButton = Buttons.X;
                                            }
                                            if (currentStateP3.Buttons.X == ButtonState.Released && buttonPressedP3 == true && pressedButton == Buttons.X && madeChoice3 == true)
                                            {
                                                buttonPressedP3 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice3 = false;
                                                checkQuestionDisplayable = 2;

                                                getAnimeQuestion();
                                            }
                                        }
                                    }

                                    if (whosTurn == 4)
                                    {
                                        if (checkQuestionDisplayable != 1)
                                        {
                                            if (currentStateP4.Buttons.Y == ButtonState.Pressed && buttonPressedP4 == false)
                                            {
                                                buttonPressedP4 = true;

                                                madeChoice4 = true;

                                                pressedButton = Buttons.Y;
                                            }
                                            if (currentStateP4.Buttons.Y == ButtonState.Released && buttonPressedP4 == true && pressedButton == Buttons.Y && madeChoice4 == true)
                                            {
                                                buttonPressedP4 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice4 = false;
                                                checkQuestionDisplayable = 1;

                                                getMusicQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 3)
                                        {
                                            if (currentStateP4.Buttons.B == ButtonState.Pressed && buttonPressedP4 == false)
                                            {
                                                buttonPressedP4 = true;

                                                madeChoice4 = true;

                                                pressedButton = Buttons.B;
                                            }
                                            if (currentStateP4.Buttons.B == ButtonState.Released && buttonPressedP4 == true && pressedButton == Buttons.B && madeChoice4 == true)
                                            {
                                                buttonPressedP4 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice4 = false;
                                                checkQuestionDisplayable = 3;

                                                getMovieQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 4)
                                        {
                                            if (currentStateP4.Buttons.A == ButtonState.Pressed && buttonPressedP4 == false)
                                            {
                                                buttonPressedP4 = true;

                                                madeChoice4 = true;

                                                pressedButton = Buttons.A;
                                            }
                                            if (currentStateP4.Buttons.A == ButtonState.Released && buttonPressedP4 == true && pressedButton == Buttons.A && madeChoice4 == true)
                                            {
                                                buttonPressedP4 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice4 = false;
                                                checkQuestionDisplayable = 4;

                                                getVideoGameQuestion();
                                            }
                                        }

                                        if (checkQuestionDisplayable != 2)
                                        {
                                            if (currentStateP4.Buttons.X == ButtonState.Pressed && buttonPressedP4 == false)
                                            {
                                                buttonPressedP4 = true;

                                                madeChoice4 = true;

                                                pressedButton = Buttons.X;
                                            }
                                            if (currentStateP4.Buttons.X == ButtonState.Released && buttonPressedP4 == true && pressedButton == Buttons.X && madeChoice4 == true)
                                            {
                                                buttonPressedP4 = false;

                                                questionReady = true;

                                                questionsAsked++;
                                                madeChoice4 = false;
                                                checkQuestionDisplayable = 2;

                                                getAnimeQuestion();
                                            }
                                        }
                                    }
                                }
                            }
                            else if (questionsAsked < 3 && !gameFinish)
                            {
                                if (checkQuestionDisplayable == 1)
                                {
                                    getMusicQuestion();
                                    questionReady = true;
                                    questionsAsked++;
                                }

                                if (checkQuestionDisplayable == 2)
                                {

                                    getAnimeQuestion();
                                    questionReady = true;
                                    questionsAsked++;
                                }

                                if (checkQuestionDisplayable == 3)
                                {

                                    getMovieQuestion();
                                    questionReady = true;
                                    questionsAsked++;
                                }

                                if (checkQuestionDisplayable == 4)
                                {

                                    getVideoGameQuestion();
                                    questionReady = true;
                                    questionsAsked++;
                                }
                            }
                            else
                            {
                                // The turn passes to the next joined player.
                                whosTurn++;

                                if(whosTurn == 1 && avatarSelection1 == 0)
                                {
                                    whosTurn++;
                                }

                                if (whosTurn == 2 && avatarSelection2 == 0)
                                {
                                    whosTurn++;
                                }

                                if (whosTurn == 3 && avatarSelection3 == 0)
                                {
                                    whosTurn++;
                                }

                                if (whosTurn == 4 && avatarSelection4 == 0)
                                {
                                    whosTurn++;
                                }

                                if (whosTurn > 4)
                                {
                                    whosTurn = 1;
                                }

                                if (isMulti == true)
                                {
                                    // Battle roll for multiplayer, only with more than one
                                    // question left and after a full turn of three. A miss lowers
                                    // battleHigh.
                                    if (randNum.Next(1, battleHigh) == 1 && questionCounter > 1)
                                    {
                                        if (questionsAsked >= 3)
                                        {
                                            // Also skipped in rapid fire and on turns whose
                                            // subtraction below lands on a minigame value: 15
                                            // becomes 12 and 27 becomes 24.
                                            if (gameType != 0 && (gameType != 2 || questionCounter != 15) && (gameType != 3 || questionCounter != 15) &&
                                                (gameType != 3 || questionCounter != 27))
                                            {
                                                setPlayVoice(13);

                                                getBattleQuestion();

                                                battleTime = true;
                                                questionReady = true;

                                                battleHigh = battleHighSet;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        battleHigh -= 1;
                                    }
                                }

                                if (voicePlaying == false)
                                {
                                    if (battleTime == false)
                                    {
                                        if (questionCounter > 1)
                                        {
                                            // With no battle, a streak line plays if earned,
                                            // otherwise a random first or last place line;
                                            // checkVoiceConditions also clears the streak counts.
                                            bool voiceChecker = false;

                                            voiceChecker = checkVoiceConditions();

                                            if (voiceChecker == false)
                                            {
                                                int voicePicker = randNum.Next(0, 2);

                                                if (voicePicker == 0)
                                                {
                                                    setPlayVoice(4);
                                                }
                                                else
                                                {
                                                    setPlayVoice(3);
                                                }
                                            }
                                        }
                                    }
                                }

                                questionsAsked = 0;



                                if (isMulti == true)
                                {
                                    // Normal game: reaching 12 starts one minigame chosen at
                                    // random. Long game: 24 starts the space race and 12 the candy
                                    // shop.
                                    questionCounter -= 3;

                                    if (gameType == 2 && isMulti == true && questionCounter == 12)
                                    {
                                        if (!spaceRaceTime && !candyShopTime)
                                        {
                                            int goRace = 0;
                                            // Next(0, 2) returns 0 or 1: 0 is the space race, 1
                                            // the candy shop.
                                            goRace = (int)MathHelper.Clamp(randNum.Next(0, 2), 0, 1);

                                            if (goRace == 0)
                                            {
                                                spaceRaceTime = true;
                                            }
                                            else
                                            {
                                                candyShopTime = true;
                                            }
                                        }
                                    }

                                    if(gameType == 3 && isMulti == true)
                                    {
                                        if (questionCounter == 24)
                                        {
                                            if (!spaceRaceTime)
                                            {
                                                spaceRaceTime = true;
                                            }
                                        }

                                        if (questionCounter == 12)
                                        {
                                            if (!candyShopTime)
                                            {
                                                candyShopTime = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    questionCounter -= 3;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Rapid fire: each question comes from a random category and lowers the
                        // count by one, with no choosing or turns.
                        if (questionReady == false && !gameFinish && questionCounter > 0 && !candyShopTime && !spaceRaceTime)
                        {
                            questionsAsked = 1;

                            int tempRand = 0;
                            tempRand = (int)MathHelper.Clamp(randNum.Next(0, 4), 0, 3);
                            
                            if (tempRand == 0)
                            {
                                getMusicQuestion();
                                questionReady = true;

                                questionCounter -= 1;
                            }

                            if (tempRand == 1)
                            {
                                getAnimeQuestion();
                                questionReady = true;

                                questionCounter -= 1;
                            }

                            if (tempRand == 2)
                            {
                                getMovieQuestion();
                                questionReady = true;

                                questionCounter -= 1;
                            }

                            if (tempRand == 3)
                            {
                                getVideoGameQuestion();
                                questionReady = true;

                                questionCounter -= 1;
                            }
                        }
                    }
                }
                else
                {
                    // Once finished, Start on any pad returns to the title.
                    if (currentStateP1.Buttons.Start == ButtonState.Pressed || currentStateP2.Buttons.Start == ButtonState.Pressed || currentStateP3.Buttons.Start == ButtonState.Pressed ||
                       currentStateP4.Buttons.Start == ButtonState.Pressed)
                    {
                        changeState = true;
                        newGameState = GameModes.Title;

                        menuReady = false;
                    }
                }
            }

            // Space race input: player 1 uses X, 2 uses B, 3 uses Y and 4 uses A; each full press
            // and release adds 16.
            if (fadeInDone)
            {
                if (spaceRaceTime)
                {
                    if (spaceRGameState == SpaceRaceState.StartGame)
                    {
                        if (spaceRaceStart)
                        {
                            int winPlayers = 0;

                            if (currentStateP1.Buttons.X == ButtonState.Pressed && buttonPressedP1 == false)
                            {
                                buttonPressedP1 = true;
                            }

                            if (buttonPressedP1)
                            {
                                if (currentStateP1.Buttons.X == ButtonState.Released)
                                {
                                    if (player1CanAdvance)
                                    {
                                        player1advance += 16;
                                    }

                                    buttonPressedP1 = false;
                                }
                            }

                            if (currentStateP2.Buttons.B == ButtonState.Pressed && buttonPressedP2 == false)
                            {
                                buttonPressedP2 = true;
                            }

                            if (buttonPressedP2)
                            {
                                if (currentStateP2.Buttons.B == ButtonState.Released)
                                {
                                    if (player2CanAdvance)
                                    {
                                        player2advance += 16;
                                    }

                                    buttonPressedP2 = false;
                                }
                            }

                            if (currentStateP3.Buttons.Y == ButtonState.Pressed && buttonPressedP3 == false)
                            {
                                buttonPressedP3 = true;
                            }

                            if (buttonPressedP3)
                            {
                                if (currentStateP3.Buttons.Y == ButtonState.Released)
                                {
                                    if (player3CanAdvance)
                                    {
                                        player3advance += 16;
                                    }

                                    buttonPressedP3 = false;
                                }
                            }

                            if (currentStateP4.Buttons.A == ButtonState.Pressed && buttonPressedP4 == false)
                            {
                                buttonPressedP4 = true;
                            }

                            if (buttonPressedP4)
                            {
                                if (currentStateP4.Buttons.A == ButtonState.Released)
                                {
                                    if (player4CanAdvance)
                                    {
                                        player4advance += 16;
                                    }

                                    buttonPressedP4 = false;
                                }
                            }

                            // Finishers this frame get the current place; absent players are
                            // counted once as finished with place -1.
                            bool checkPlayers = false;

                            if (avatarSelection1 != 0)
                            {
                                // Exact equality works because advance only grows from 0 in steps
                                // of 16 and stops when CanAdvance clears.
                                if (player1advance == 1088 && player1CanAdvance)
                                {
                                    winPlayers++;
                                    checkPlayers = true;
                                    player1place = realPlayerPlaces;
                                    player1CanAdvance = false;
                                }
                            }
                            else
                            {
                                if (player1place != -1)
                                {
                                    winPlayers++;
                                    player1place = -1;
                                }
                            }

                            if (avatarSelection2 != 0)
                            {
                                if (player2advance == 1088 && player2CanAdvance)
                                {
                                    winPlayers++;
                                    checkPlayers = true;
                                    player2place = realPlayerPlaces;
                                    player2CanAdvance = false;
                                }
                            }
                            else
                            {
                                if (player2place != -1)
                                {
                                    winPlayers++;
                                    player2place = -1;
                                }
                            }

                            if (avatarSelection3 != 0)
                            {
                                if (player3advance == 1088 && player3CanAdvance)
                                {
                                    winPlayers++;
                                    checkPlayers = true;
                                    player3place = realPlayerPlaces;
                                    player3CanAdvance = false;
                                }
                            }
                            else
                            {
                                if (player3place != -1)
                                {
                                    winPlayers++;
                                    player3place = -1;
                                }
                            }

                            if (avatarSelection4 != 0)
                            {
                                if (player4advance == 1088 && player4CanAdvance)
                                {
                                    winPlayers++;
                                    checkPlayers = true;
                                    player4place = realPlayerPlaces;
                                    player4CanAdvance = false;
                                }
                            }
                            else
                            {
                                if (player4place != -1)
                                {
                                    winPlayers++;
                                    player4place = -1;
                                }
                            }

                            // Example with four players: two cross together and both get place 1,
                            // then realPlayerPlaces is 2 for the next finisher.
                            playerPlaces += winPlayers;

                            if (checkPlayers)
                            {
                                realPlayerPlaces++;
                            }

                            // Pays 1000 / place once all four are counted: 1000, 500, 333 and 250
                            // after integer division; place -1 gets nothing.
                            if (playerPlaces == 4 && spaceRaceOver == false)
                            {
                                spaceRaceOver = true;

                                dividePointsBy(player1place, player2place, player3place, player4place, 1000);

                                spaceRGameState = SpaceRaceState.End;
                            }
                        }
                    }
                }
            }

            if(fadeInDone && candyShopTime)
            {
                if (candyShopTime)
                {
                    // Ranks candy players once, after Middle2 sets candyEnd: place is 1 plus the
                    // number of joined opponents with strictly more beans, so ties share a place.
                    // Example: counts 30, 45 and 30 give places 2, 1 and 2 and scores 750, 1000
                    // and 750.
                    if (candyStart == false && candyEnd == true && candyAddScore == false)
                    {
                        int check;
                        check = 1;

                        if (avatarSelection1 != 0)
                        {
                            if (avatarSelection2 != 0)
                            {
                                if (player1count < player2count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection3 != 0)
                            {
                                if (player1count < player3count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection4 != 0)
                            {
                                if (player1count < player4count)
                                {
                                    check++;
                                }
                            }

                            // The place also picks that player's jar picture.
                            player1JarState = check;
                            player1Score += CandyScoreReturn(check);
                        }

                        check = 1;

                        if (avatarSelection2 != 0)
                        {
                            if (avatarSelection1 != 0)
                            {
                                if (player2count < player1count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection3 != 0)
                            {
                                if (player2count < player3count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection4 != 0)
                            {
                                if (player2count < player4count)
                                {
                                    check++;
                                }
                            }

                            player2JarState = check;
                            player2Score += CandyScoreReturn(check);
                        }

                        check = 1;

                        if (avatarSelection3 != 0)
                        {
                            if (avatarSelection1 != 0)
                            {
                                if (player3count < player1count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection2 != 0)
                            {
                                if (player3count < player2count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection4 != 0)
                            {
                                if (player3count < player4count)
                                {
                                    check++;
                                }
                            }

                            player3JarState = check;
                            player3Score += CandyScoreReturn(check);
                        }

                        check = 1;

                        if (avatarSelection4 != 0)
                        {
                            if (avatarSelection1 != 0)
                            {
                                if (player4count < player1count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection2 != 0)
                            {
                                if (player4count < player2count)
                                {
                                    check++;
                                }
                            }

                            if (avatarSelection3 != 0)
                            {
                                if (player4count < player3count)
                                {
                                    check++;
                                }
                            }

                            player4JarState = check;
                            player4Score += CandyScoreReturn(check);
                        }

                        candyAddScore = true;
                    }

                    // Each release drops a bean of the player's color at a fixed x above that
                    // player's jar and counts it.
                    if (candyStart == true)
                    {
                        if (currentStateP1.Buttons.X == ButtonState.Pressed && buttonPressedP1 == false)
                        {
                            buttonPressedP1 = true;
                        }

                        if (buttonPressedP1)
                        {
                            if (currentStateP1.Buttons.X == ButtonState.Released)
                            {
                                player1count++;

                                // Overwrites the oldest bean once 50 are out.
                                blueBean[blueBeanCounter] = null;
                                blueBean[blueBeanCounter] = new JellyBean();
                                blueBean[blueBeanCounter].setJellyBean(blueBeanDisplay, new Vector2(203, -8));
                                buttonPressedP1 = false;

                                if (blueBeanCounter < 49)
                                {
                                    blueBeanCounter++;
                                }
                                else
                                {
                                    blueBeanCounter = 0;
                                }
                            }
                        }

                        if (currentStateP2.Buttons.B == ButtonState.Pressed && buttonPressedP2 == false)
                        {
                            buttonPressedP2 = true;
                        }

                        if (buttonPressedP2)
                        {
                            if (currentStateP2.Buttons.B == ButtonState.Released)
                            {
                                player2count++;

                                redBean[redBeanCounter] = null;
                                redBean[redBeanCounter] = new JellyBean();
                                redBean[redBeanCounter].setJellyBean(redBeanDisplay, new Vector2(476, -8));
                                buttonPressedP2 = false;

                                if (redBeanCounter < 49)
                                {
                                    redBeanCounter++;
                                }
                                else
                                {
                                    redBeanCounter = 0;
                                }
                            }
                        }

                        if (currentStateP3.Buttons.Y == ButtonState.Pressed && buttonPressedP3 == false)
                        {
                            buttonPressedP3 = true;
                        }

                        if (buttonPressedP3)
                        {
                            if (currentStateP3.Buttons.Y == ButtonState.Released)
                            {
                                player3count++;

                                yellowBean[yellowBeanCounter] = null;
                                yellowBean[yellowBeanCounter] = new JellyBean();
                                yellowBean[yellowBeanCounter].setJellyBean(yellowBeanDisplay, new Vector2(745, -8));
                                buttonPressedP3 = false;

                                if (yellowBeanCounter < 49)
                                {
                                    yellowBeanCounter++;
                                }
                                else
                                {
                                    yellowBeanCounter = 0;
                                }
                            }
                        }

                        if (currentStateP4.Buttons.A == ButtonState.Pressed && buttonPressedP4 == false)
                        {
                            buttonPressedP4 = true;
                        }

                        if (buttonPressedP4)
                        {
                            if (currentStateP4.Buttons.A == ButtonState.Released)
                            {
                                player4count++;

                                greenBean[greenBeanCounter] = null;
                                greenBean[greenBeanCounter] = new JellyBean();
                                greenBean[greenBeanCounter].setJellyBean(greenBeanDisplay, new Vector2(1040, -8));
                                buttonPressedP4 = false;

                                if (greenBeanCounter < 49)
                                {
                                    greenBeanCounter++;
                                }
                                else
                                {
                                    greenBeanCounter = 0;
                                }
                            }
                        }
                    }
                }
            }

            // Outside candy mashing, a player's latch clears once all four face buttons are up.
            // This runs after the category and race checks, so their own release handling sees the
            // latch first.
            if (candyStart == false)
            {
                if (buttonPressedP1)
                {
                    if (currentStateP1.Buttons.Y == ButtonState.Released)
                    {
                        if (currentStateP1.Buttons.X == ButtonState.Released)
                        {
                            if (currentStateP1.Buttons.A == ButtonState.Released)
                            {
                                if (currentStateP1.Buttons.B == ButtonState.Released)
                                {
                                    buttonPressedP1 = false;
                                }
                            }
                        }
                    }
                }

                if (buttonPressedP2)
                {
                    if (currentStateP2.Buttons.Y == ButtonState.Released)
                    {
                        if (currentStateP2.Buttons.X == ButtonState.Released)
                        {
                            if (currentStateP2.Buttons.A == ButtonState.Released)
                            {
                                if (currentStateP2.Buttons.B == ButtonState.Released)
                                {
                                    buttonPressedP2 = false;
                                }
                            }
                        }
                    }
                }

                if (buttonPressedP3)
                {
                    if (currentStateP3.Buttons.Y == ButtonState.Released)
                    {
                        if (currentStateP3.Buttons.X == ButtonState.Released)
                        {
                            if (currentStateP3.Buttons.A == ButtonState.Released)
                            {
                                if (currentStateP3.Buttons.B == ButtonState.Released)
                                {
                                    buttonPressedP3 = false;
                                }
                            }
                        }
                    }
                }

                if (buttonPressedP4)
                {
                    if (currentStateP4.Buttons.Y == ButtonState.Released)
                    {
                        if (currentStateP4.Buttons.X == ButtonState.Released)
                        {
                            if (currentStateP4.Buttons.A == ButtonState.Released)
                            {
                                if (currentStateP4.Buttons.B == ButtonState.Released)
                                {
                                    buttonPressedP4 = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from Draw each frame of the space race: draws the curtain and steps the race
        /// states. The curtain moves 10 a frame, from -1200 to 0 in 120 frames and back up to -820
        /// in 82.
        /// </summary>
        private void AnimateSpaceRaceCurtain()
        {
            if (spaceRaceTime)
            {
                spriteBatch.Draw(spaceCurtain, new Rectangle((int)curtainSpacePos.X, (int)curtainSpacePos.Y, (int)(fullScreen.Width + (fullScreen.Width * 0.1f)), (int)(fullScreen.Height + (fullScreen.Height * 0.1f))), null, Color.White);

                if (spaceRGameState == SpaceRaceState.Prestart)
                {
                    if (curtainSpacePos.Y < 0)
                    {
                        curtainSpacePos.Y += 10;
                    }
                    else
                    {
                        spaceRGameState = SpaceRaceState.Begin;
                    }
                }

                if (spaceRGameState == SpaceRaceState.Begin)
                {
                    // Queues the race intro and moves on at once, so the line is requested once.
                    setPlayVoice(11);

                    spaceRGameState = SpaceRaceState.Middle;
                }

                // The race scene appears once the intro ends.
                if (spaceRGameState == SpaceRaceState.Middle && voicePlaying == false)
                {
                    realSpaceRace = true;
                    spaceRGameState = SpaceRaceState.StartGame;
                    spaceRaceStart = false;
                }

                if (spaceRGameState == SpaceRaceState.StartGame)
                {
                    // Starts race music once; the curtain then lifts and input begins when it
                    // reaches -820.
                    if (songNum != 5)
                    {
                        playBGM(5);
                        songNum = 5;
                    }

                    if (curtainSpacePos.Y > -820)
                    {
                        curtainSpacePos.Y -= 10;
                    }
                    else
                    {
                        spaceRaceStart = true;
                        spaceRaceEnd = false;
                    }
                }

                if (spaceRGameState == SpaceRaceState.End)
                {
                    // After payout the game's track returns for the chosen length, only while
                    // startGameVoice is set.
                    if (gameState == GameModes.MainGame1 && startGameVoice)
                    {
                        if (gameType == 0 || gameType == 1)
                        {
                            if (songNum != 1)
                            {
                                playBGM(1);
                            }
                        }
                        if (gameType == 2)
                        {
                            if (songNum != 2)
                            {
                                playBGM(2);
                            }
                        }
                        if (gameType == 3)
                        {
                            if (songNum != 3)
                            {
                                playBGM(3);
                            }
                        }

                        candyShopTime = false;
                    }

                    if (curtainSpacePos.Y < 0)
                    {
                        curtainSpacePos.Y += 10;
                    }
                    else
                    {
                        spaceRGameState = SpaceRaceState.End2;
                    }
                }

                // The curtain rises again while continueBGM keeps music going; at -820 the race
                // ends.
                if (spaceRGameState == SpaceRaceState.End2)
                {
                    if (curtainSpacePos.Y > -820)
                    {
                        continueBGM();
                        curtainSpacePos.Y -= 10;

                        spaceRaceEnd = true;
                    }
                    else
                    {
                        spaceRaceTime = false;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the ending line as played, then drops the end curtain 10 a frame until it passes
        /// 0, works out the winner once, hides the board and raises the curtain to reveal the
        /// trophy.
        /// </summary>
        private void AnimateEnd()
        {
            // Setting playEndVoice before the call makes setPlayVoice ignore it while the game is
            // finished, so the line queued by HandleInput is not restarted.
            if (playEndVoice == false)
            {
                playEndVoice = true;
                setPlayVoice(5);
            }
            

            spriteBatch.Draw(curtainEnd, new Rectangle((int)curtainEndPos.X, (int)curtainEndPos.Y, (int)(fullScreen.Width + (fullScreen.Width * 0.1f)), (int)(fullScreen.Height + (fullScreen.Height * 0.1f))), null, Color.White);

            if (curtainEndPos.Y <= 0 && endCurtainDown == false)
            {
                curtainEndPos.Y += 10;

            }
            else
            {
                if (displayMainGame)
                {
                    // CompareScores runs once because displayMainGame is cleared right after.
                    gameWinner = CompareScores(player1Score, player2Score, player3Score, player4Score);
                }
                
                displayMainGame = false;
                endCurtainDown = true;

                curtainEndPos.Y -= 10;
            }
        }

        /// <summary>
        /// Wraps dispalyQuestion near 52 characters. When the count reaches 52 and the character
        /// before is a space, a newline goes in before that space; otherwise it scans back to the
        /// nearest space and puts the newline after it. Counting restarts after each break, and a
        /// leading space is added at the end. Example: a space at index 50 puts the newline at 50
        /// when i is 51.
        /// </summary>
        private void BreakDisplayQuestion()
        {
            char[] newQuestion;

            int checkLength = 0;
            string checkIfSpace = " ";

            dispalyQuestion = dispalyQuestion.Trim();
            newQuestion = new char[dispalyQuestion.Length];
            newQuestion = dispalyQuestion.ToCharArray();

            for (int i = 0; i < dispalyQuestion.Length; i++)
            {
                checkLength++;

                if (checkLength == 52)
                {
                    checkIfSpace = newQuestion[i - 1].ToString();

                    if (checkIfSpace == " ")
                    {
                        // Insert returns a new string; the char array is rebuilt to match.
                        dispalyQuestion = dispalyQuestion.Insert(i - 1, "\n");

                        checkLength = 0;

                        newQuestion = new char[dispalyQuestion.Length];
                        newQuestion = dispalyQuestion.ToCharArray();
                    }
                    else
                    {
                        for (int j = i; j < dispalyQuestion.Length; j--)
                        {
                            checkIfSpace = newQuestion[j - 1].ToString();

                            if (checkIfSpace == " ")
                            {
                                dispalyQuestion = dispalyQuestion.Insert(j, "\n");

                                // Setting j past the length ends the backward scan.
                                j = dispalyQuestion.Length + 500;

                                checkLength = 0;

                                newQuestion = new char[dispalyQuestion.Length];
                                newQuestion = dispalyQuestion.ToCharArray();
                            }
                        }
                    }
                }
            }

            dispalyQuestion = dispalyQuestion.Insert(0, " ");
        }

        /// <summary>
        /// Applies the same wrapping to each of the four answers in turn, without the leading
        /// space.
        /// </summary>
        private void BreakDisplayAnswer()
        {
            char[] newAnswer;

            int checkLength = 0;
            string checkIfSpace = " ";

            dispalyAnswer1 = dispalyAnswer1.Trim();
            newAnswer = new char[dispalyAnswer1.Length];
            newAnswer = dispalyAnswer1.ToCharArray();

            checkLength = 0;
            for (int i = 0; i < dispalyAnswer1.Length; i++)
            {
                checkLength++;

                if (checkLength == 52)
                {
                    checkIfSpace = newAnswer[i - 1].ToString();

                    if (checkIfSpace == " ")
                    {
                        dispalyAnswer1 = dispalyAnswer1.Insert(i - 1, "\n");

                        checkLength = 0;

                        newAnswer = new char[dispalyAnswer1.Length];
                        newAnswer = dispalyAnswer1.ToCharArray();
                    }
                    else
                    {
                        for (int j = i; j < dispalyAnswer1.Length; j--)
                        {
                            checkIfSpace = newAnswer[j - 1].ToString();

                            if (checkIfSpace == " ")
                            {
                                dispalyAnswer1 = dispalyAnswer1.Insert(j, "\n");

                                j = dispalyAnswer1.Length + 500;

                                checkLength = 0;

                                newAnswer = new char[dispalyAnswer1.Length];
                                newAnswer = dispalyAnswer1.ToCharArray();
                            }
                        }
                    }
                }
            }

            dispalyAnswer2 = dispalyAnswer2.Trim();
            newAnswer = new char[dispalyAnswer2.Length];
            newAnswer = dispalyAnswer2.ToCharArray();

            checkLength = 0;

            for (int i = 0; i < dispalyAnswer2.Length; i++)
            {
                checkLength++;

                if (checkLength == 52)
                {
                    checkIfSpace = newAnswer[i - 1].ToString();

                    if (checkIfSpace == " ")
                    {
                        dispalyAnswer2 = dispalyAnswer2.Insert(i - 1, "\n");

                        checkLength = 0;

                        newAnswer = new char[dispalyAnswer2.Length];
                        newAnswer = dispalyAnswer2.ToCharArray();
                    }
                    else
                    {
                        for (int j = i; j < dispalyAnswer2.Length; j--)
                        {
                            checkIfSpace = newAnswer[j - 1].ToString();

                            if (checkIfSpace == " ")
                            {
                                dispalyAnswer2 = dispalyAnswer2.Insert(j, "\n");

                                j = dispalyAnswer2.Length + 500;

                                checkLength = 0;

                                newAnswer = new char[dispalyAnswer2.Length];
                                newAnswer = dispalyAnswer2.ToCharArray();
                            }
                        }
                    }
                }
            }

            dispalyAnswer3 = dispalyAnswer3.Trim();
            newAnswer = new char[dispalyAnswer3.Length];
            newAnswer = dispalyAnswer3.ToCharArray();

            checkLength = 0;

            for (int i = 0; i < dispalyAnswer3.Length; i++)
            {
                checkLength++;

                if (checkLength == 52)
                {
                    checkIfSpace = newAnswer[i - 1].ToString();

                    if (checkIfSpace == " ")
                    {
                        dispalyAnswer3 = dispalyAnswer3.Insert(i - 1, "\n");

                        checkLength = 0;

                        newAnswer = new char[dispalyAnswer3.Length];
                        newAnswer = dispalyAnswer3.ToCharArray();
                    }
                    else
                    {
                        for (int j = i; j < dispalyAnswer3.Length; j--)
                        {
                            checkIfSpace = newAnswer[j - 1].ToString();

                            if (checkIfSpace == " ")
                            {
                                dispalyAnswer3 = dispalyAnswer3.Insert(j, "\n");

                                j = dispalyAnswer3.Length + 500;

                                checkLength = 0;

                                newAnswer = new char[dispalyAnswer3.Length];
                                newAnswer = dispalyAnswer3.ToCharArray();
                            }
                        }
                    }
                }
            }

            dispalyAnswer4 = dispalyAnswer4.Trim();
            newAnswer = new char[dispalyAnswer4.Length];
            newAnswer = dispalyAnswer4.ToCharArray();

            checkLength = 0;

            for (int i = 0; i < dispalyAnswer4.Length; i++)
            {
                checkLength++;

                if (checkLength == 52)
                {
                    checkIfSpace = newAnswer[i - 1].ToString();

                    if (checkIfSpace == " ")
                    {
                        dispalyAnswer4 = dispalyAnswer4.Insert(i - 1, "\n");

                        checkLength = 0;

                        newAnswer = new char[dispalyAnswer4.Length];
                        newAnswer = dispalyAnswer4.ToCharArray();
                    }
                    else
                    {
                        for (int j = i; j < dispalyAnswer4.Length; j--)
                        {
                            checkIfSpace = newAnswer[j - 1].ToString();

                            if (checkIfSpace == " ")
                            {
                                dispalyAnswer4 = dispalyAnswer4.Insert(j, "\n");

                                j = dispalyAnswer4.Length + 500;

                                checkLength = 0;

                                newAnswer = new char[dispalyAnswer4.Length];
                                newAnswer = dispalyAnswer4.ToCharArray();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fades the category cross in by 15 a frame, 17 frames from 0 to 255, and picks a random
        /// chooser if none is set.
        /// </summary>
        private void showCategories()
        {
            if(whosTurn == 0)
            {
                whosTurn = randNum.Next(1, 5);
            }

            if (checkColor.A < 254)
            {
                checkColor.A += 15;
            }
        }

        /// <summary>
        /// Fades it out the same way; values stay multiples of 15, so it stops at 0.
        /// </summary>
        private void hideCategories()
        {
            if (checkColor.A > 1)
            {
                checkColor.A -= 15;
            }
        }

        /// <summary>
        /// Counts a 17-frame delay, then runs showQuestion every frame.
        /// </summary>
        private void showQuestionBack()
        {
            if (checkColor2.A < 254)
            {
                checkColor2.A += 15;
            }
            else
            {
                answerReady = true;
                showQuestion();
            }
        }

        /// <summary>
        /// Reverses the delay and fades the answers out with it.
        /// </summary>
        private void hideQuestionBack()
        {
            if (checkColor2.A > 1)
            {
                checkColor2.A -= 15;

                hideQuestion();
            }
        }

        /// <summary>
        /// Fades the question in, then the answers one after another, each taking 17 frames; only
        /// when the fourth is opaque does the timer start at 31. A full reveal takes 85 frames
        /// after the delay.
        /// </summary>
        private void showQuestion()
        {
            if (questionColor.A < 254)
            {
                questionColor.A += 15;
            }
            else
            {
                answerReady = true;
                if (answer1Color.A < 254)
                {
                    answer1Color.A += 15;
                }
                else
                {
                    if (answer2Color.A < 254)
                    {
                        answer2Color.A += 15;
                    }
                    else
                    {
                        if (answer3Color.A < 254)
                        {
                            answer3Color.A += 15;
                        }
                        else
                        {
                            if (answer4Color.A < 254)
                            {
                                answer4Color.A += 15;
                            }
                            else
                            {
                                if (timeCount == false)
                                {
                                    timeCount = true;
                                    timerCounter = 31;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fades all answers out together; the question text is hidden by RandomizeAnswer instead.
        /// </summary>
        private void hideQuestion()
        {
            if (answer1Color.A > 1)
            {
                answer1Color.A -= 15;
            }

            if (answer2Color.A > 1)
            {
                answer2Color.A -= 15;
            }

            if (answer3Color.A > 1)
            {
                answer3Color.A -= 15;
            }

            if (answer4Color.A > 1)
            {
                answer4Color.A -= 15;
            }
        }

        /// <summary>
        /// Stops the current music and starts track 0 to 5: menu, rapid and short, normal, long,
        /// candy shop, space race. With a cue in place, the new one starts only if its name
        /// differs; a same-name request leaves it stopped, and continueBGM then starts a fresh
        /// copy. songNum records the request.
        /// </summary>
        private void playBGM(int songNumber)
        {
            if (bgmCue != null)
            {
                bgmCue.Stop(AudioStopOptions.Immediate);
                
                if (songNumber == 0 && bgmCue.Name != "Trivia_MenuAvatarSelect")
                {
                    bgmCue = soundBank.GetCue("Trivia_MenuAvatarSelect");
                    bgmCue.Play();
                }

                if (songNumber == 1 && bgmCue.Name != "trivia_rapid_short_play")
                {
                    bgmCue = soundBank.GetCue("trivia_rapid_short_play");
                    bgmCue.Play();
                }
                if (songNumber == 2 && bgmCue.Name != "trivia_normal_play")
                {
                    bgmCue = soundBank.GetCue("trivia_normal_play");
                    bgmCue.Play();
                }
                if (songNumber == 3 && bgmCue.Name != "trivia_long_play")
                {
                    bgmCue = soundBank.GetCue("trivia_long_play");
                    bgmCue.Play();
                }
                if (songNumber == 4 && bgmCue.Name != "CandyShop")
                {
                    bgmCue = soundBank.GetCue("CandyShop");
                    bgmCue.Play();
                }

                if (songNumber == 5 && bgmCue.Name != "trivia_SpaceRace_minigame")
                {
                    bgmCue = soundBank.GetCue("trivia_SpaceRace_minigame");
                    bgmCue.Play();
                }
            }
            else
            {
                if (songNumber == 0)
                {
                    bgmCue = soundBank.GetCue("Trivia_MenuAvatarSelect");
                    bgmCue.Play();
                }

                if (songNumber == 1)
                {
                    bgmCue = soundBank.GetCue("trivia_rapid_short_play");
                    bgmCue.Play();
                }
                if (songNumber == 2)
                {
                    bgmCue = soundBank.GetCue("trivia_normal_play");
                    bgmCue.Play();
                }
                if (songNumber == 3)
                {
                    bgmCue = soundBank.GetCue("trivia_long_play");
                    bgmCue.Play();
                }
                if (songNumber == 4)
                {
                    bgmCue = soundBank.GetCue("CandyShop");
                    bgmCue.Play();
                }

                if (songNumber == 5)
                {
                    bgmCue = soundBank.GetCue("trivia_SpaceRace_minigame");
                    bgmCue.Play();
                }
            }

            songNum = songNumber;
        }

        private void continueBGM()
        {
            // The music cue plays through once, so it is started again whenever it has ended.
            if (bgmCue != null && bgmCue.IsStopped)
            {
                // A stopped XACT cue can't play again, so a new one is taken from the bank by
                // name.
                bgmCue = soundBank.GetCue(bgmCue.Name);
                bgmCue.Play();
            }
        }

        /// <summary>
        /// Loads the effect through Content, which returns the cached one after the first load, and
        /// plays a new instance.
        /// </summary>
        private void playSFX(string sfxName, bool loop)
        {
            sfx1 = Content.Load<SoundEffect>("Audio/SoundEffects/" + sfxName);
            sfx1.Name = sfxName;
            sfx1Loaded = sfx1.CreateInstance();
            sfx1Loaded.IsLooped = loop;
            sfx1Loaded.Play();
        }

        /// <summary>
        /// Queues and plays narrator line lineNum at once, interrupting any line in progress. After
        /// the ending line in a finished game it does nothing.
        /// </summary>
        private void setPlayVoice(int lineNum)
        {
            if (gameFinish == true && playEndVoice == true && gameState == GameModes.MainGame1)
            {
                return;
            }

            canPlayVoice = true;
            quoteType = lineNum;
            checkVoicePlay();
        }

        /// <summary>
        /// Stops the current line and starts the cue for lineNum 0 to 14; other values leave
        /// voiceCue on the stopped cue.
        /// </summary>
        private void playVoice(int voiceNum, int lineNum)
        {
            if (voiceCue != null)
            {
                voiceCue.Stop(AudioStopOptions.Immediate);
            }

            if (lineNum == 0)//AllWrong
            {
                voiceCue = soundBank.GetCue("AllWrong");
                voiceCue.Play();
            }
            if (lineNum == 1)//MultiCorrect
            {
                voiceCue = soundBank.GetCue("MultiCorrect");
                voiceCue.Play();
            }
            if (lineNum == 2)//AllCorrect
            {
                voiceCue = soundBank.GetCue("AllCorrect");
                voiceCue.Play();
            }
            if (lineNum == 3)//LastPlace
            {
                voiceCue = soundBank.GetCue("LastPlace");
                voiceCue.Play();
            }
            if (lineNum == 4)//FirstPlace
            {
                voiceCue = soundBank.GetCue("FirstPlace");
                voiceCue.Play();
            }
            if (lineNum == 5)
            {
                voiceCue = soundBank.GetCue("Ending");
                voiceCue.Play();
            }
            if(lineNum == 6)
            {
                voiceCue = soundBank.GetCue("WrongAnswers");
                voiceCue.Play();
            }
            if (lineNum == 7)
            {
                voiceCue = soundBank.GetCue("RapidFireIntro");
                voiceCue.Play();
            }
            if (lineNum == 8)
            {
                voiceCue = soundBank.GetCue("ShortPlayVoice");
                voiceCue.Play();
            }
            if (lineNum == 9)
            {
                voiceCue = soundBank.GetCue("NormalPlayVoice");
                voiceCue.Play();
            }
            if (lineNum == 10)
            {
                voiceCue = soundBank.GetCue("LongPlayVoice");
                voiceCue.Play();
            }
            if (lineNum == 11)
            {
                voiceCue = soundBank.GetCue("SpaceRaceVoice");
                voiceCue.Play();
            }
            if (lineNum == 12)
            {
                voiceCue = soundBank.GetCue("CandyShopVoice");
                voiceCue.Play();
            }
            if (lineNum == 13)
            {
                voiceCue = soundBank.GetCue("BattleVoice");
                voiceCue.Play();
            }
            if (lineNum == 14)
            {
                voiceCue = soundBank.GetCue("IntroGame");
                voiceCue.Play();
            }
        }

        /// <summary>
        /// Plays the queued line and marks voicePlaying, which holds the timer and input until
        /// checkVoiceStopped sees the end.
        /// </summary>
        private void checkVoicePlay()
        {
            if (canPlayVoice == true)
            {
                playVoice(voiceType, quoteType);
                voicePlaying = true;
            }
        }

        /// <summary>
        /// Clears voicePlaying once the cue has ended and sets startGameVoice, which music changes
        /// wait for.
        /// </summary>
        private void checkVoiceStopped()
        {
            if (voiceCue != null)
            {
                if (voiceCue.IsStopped == true && voicePlaying == true)
                {
                    voiceCue.Stop(AudioStopOptions.Immediate);
                    voicePlaying = false;
                    startGameVoice = true;
                    voiceCue = null;
                }
            }
        }

        /// <summary>
        /// Plays a streak line if any player reached -3 (WrongAnswers) or +3 (MultiCorrect); when
        /// both hold, the +3 line replaces the other, since playVoice stops the first. Resets all
        /// streaks and reports whether a line played.
        /// </summary>
        private bool checkVoiceConditions()
        {
            bool checkIfLinePlayed = false;

            if((player1Right == -3) || (player2Right == -3) || (player3Right == -3) || (player4Right == -3))
            {
                setPlayVoice(6);

                checkIfLinePlayed = true;
            }

            if ((player1Right == 3) || (player2Right == 3) || (player3Right == 3) || (player4Right == 3))
            {
                setPlayVoice(1);

                checkIfLinePlayed = true;
            }

            player1Right = 0;
            player2Right = 0;
            player3Right = 0;
            player4Right = 0;

            return checkIfLinePlayed;
        }
        
        /// <summary>
        /// Clears a finished game on return to the title: menu, mode, question count, race places,
        /// scores, answer times, chooser and trial owner.
        /// </summary>
        private void ResetTitleVariables()
        {
            cursorSet = 0;
            titleChangedToo = 0;
            multiStart = false;
            isMulti = false;
            gameType = 0;
            questionCounter = 0;

            playerPlaces = 0;
            realPlayerPlaces = 1;

            player1Score = 0;
            player2Score = 0;
            player3Score = 0;
            player4Score = 0;

            player1Time = -1;
            player2Time = -1;
            player3Time = -1;
            player4Time = -1;
            whosTurn = 0;

            realSpaceRace = false;
            candyRealStart = false;

            whoPlaysTrial = 0;
        }

        /// <summary>
        /// Unjoins everyone and clears the back-button latches when avatar select loads.
        /// </summary>
        private void ResetAvatarVariables()
        {
            buttonPressed = false;
            buttonPressed2 = false;
            buttonPressed3 = false;
            buttonPressed4 = false;
            buttonPressed5 = false;

            avatarSelection1 = 0;
            avatarSelection2 = 0;
            avatarSelection3 = 0;
            avatarSelection4 = 0;
        }

        /// <summary>
        /// Resets finish, end curtain, bean counters, round progress and both minigames before a
        /// game. Scores are left alone.
        /// </summary>
        private void ResetMainGameVariables()
        {
            gameFinish = false;

            displayMainGame = true;
            endCurtainDown = false;

            blueBeanCounter = 0;
            redBeanCounter = 0;
            yellowBeanCounter = 0;
            greenBeanCounter = 0;

            candyStart = false;
            candyEnd = false;
            candyAddScore = false;
            candyShopTime = false;
            spaceRaceTime = false;

            questionsAsked = 0;
            checkQuestionDisplayable = 0;

            playEndVoice = false;

            candyGameState = CandyState.Prestart;
            spaceRGameState = SpaceRaceState.Prestart;
            
            player1advance = 0;
            player2advance = 0;
            player3advance = 0;
            player4advance = 0;

            spaceRaceTime = false;
            spaceRaceOver = false;
            spaceRaceStart = false;
            spaceRaceEnd = false;

            realSpaceRace = false;

            player1CanAdvance = true;
            player2CanAdvance = true;
            player3CanAdvance = true;
            player4CanAdvance = true;

            playerPlaces = 0;
            realPlayerPlaces = 1;

            player1count = 0;
            player2count = 0;
            player3count = 0;
            player4count = 0;

            player1JarState = 0;
            player2JarState = 0;
            player3JarState = 0;
            player4JarState = 0;

            candyShopTime = false;
            candyShipOver = false;
            candyRealStart = false;

            candyStart = false;
            candyEnd = false;
            candyAddScore = false;
            candyEnd2 = false;

            player1place = 0;
            player2place = 0;
            player3place = 0;
            player4place = 0;
    }

        /// <summary>
        /// Moves each displayed score 100 a frame toward the real one; a lower real score, as after
        /// a battle loss, shows at once. Example: 0 to 1700 takes 17 frames, ending with a snap
        /// from 1600.
        /// </summary>
        private void animateScore()
        {
            if (player1ScoreDispaly != player1Score)
            {
                if (player1ScoreDispaly + 100 < player1Score)
                {
                    player1ScoreDispaly += 100;
                }
                else
                {
                    player1ScoreDispaly = player1Score;
                }
            }

            if (player2ScoreDispaly != player2Score)
            {
                if (player2ScoreDispaly + 100 < player2Score)
                {
                    player2ScoreDispaly += 100;
                }
                else
                {
                    player2ScoreDispaly = player2Score;
                }
            }

            if (player3ScoreDispaly != player3Score)
            {
                if (player3ScoreDispaly + 100 < player3Score)
                {
                    player3ScoreDispaly += 100;
                }
                else
                {
                    player3ScoreDispaly = player3Score;
                }
            }

            if (player4ScoreDispaly != player4Score)
            {
                if (player4ScoreDispaly + 100 < player4Score)
                {
                    player4ScoreDispaly += 100;
                }
                else
                {
                    player4ScoreDispaly = player4Score;
                }
            }
        }

        /// <summary>
        /// True when all four displayed scores match; the question board waits for it.
        /// </summary>
        private bool checkAnimateScore()
        {
            bool checkDone = false;

            if ((player1ScoreDispaly == player1Score) && (player2ScoreDispaly == player2Score) && (player3ScoreDispaly == player3Score) && (player4ScoreDispaly == player4Score))
            {
                checkDone = true;
            }

            return checkDone;
        }

        /// <summary>
        /// Returns the single highest scorer 1 to 4, or 0 on a tie for top, which selects the tie
        /// picture. Example: 3000, 3000, 1200 and 0 give 0.
        /// </summary>
        private int CompareScores(int p1, int p2, int p3, int p4)
        {
            int winnerCount = 0;
            int whoWon = 0;

            int highChecker = (int)MathHelper.Max(p1, p2);
            highChecker = (int)MathHelper.Max(highChecker, p3);
            highChecker = (int)MathHelper.Max(highChecker, p4);

            if(highChecker == p1)
            {
                winnerCount++;
                whoWon = 1;
            }

            if(highChecker == p2)
            {
                winnerCount++;
                whoWon = 2;
            }

            if(highChecker == p3)
            {
                winnerCount++;
                whoWon = 3;
            }

            if(highChecker == p4)
            {
                winnerCount++;
                whoWon = 4;
            }

            if(winnerCount == 1)
            {
                return whoWon;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Place 1 to 4 pays 1000, 750, 500 and 250; any other value pays 0.
        /// </summary>
        private int CandyScoreReturn(int place)
        {
            int tempInt = 0;

            if(place == 1)
            {
                tempInt = 1000;
            }

            if (place == 2)
            {
                tempInt = 750;
            }

            if (place == 3)
            {
                tempInt = 500;
            }

            if (place == 4)
            {
                tempInt = 250;
            }

            return tempInt;
        }

        /// <summary>
        /// Adds each amount as given.
        /// </summary>
        private void AddScore(int p1Add, int p2Add, int p3Add, int p4Add)
        {
            player1Score += p1Add;
            player2Score += p2Add;
            player3Score += p3Add;
            player4Score += p4Add;
        }

        /// <summary>
        /// Each player's first argument multiplies baseScore. Callers pass the answer time with
        /// pointMultiply or -pointMultiply, and 0 for players who are not scored.
        /// </summary>
        private void AddScore(int p1Multiby, int p2Multiby, int p3Multiby, int p4Multiby, int baseScore)
        {
            player1Score += (p1Multiby * baseScore);
            player2Score += (p2Multiby * baseScore);
            player3Score += (p3Multiby * baseScore);
            player4Score += (p4Multiby * baseScore);
        }

        /// <summary>
        /// Adds baseScore / place for each positive place, with integer division: 1000 / 3 gives
        /// 333. Zero and negative places get nothing, which also avoids dividing by zero.
        /// </summary>
        private void dividePointsBy(int p1Divide, int p2Divide, int p3Divide, int p4Divide, int baseScore)
        {
            if (p1Divide > 0)
            {
                player1Score += (baseScore / p1Divide);
            }

            if (p2Divide > 0)
            {
                player2Score += (baseScore / p2Divide);
            }

            if (p3Divide > 0)
            {
                player3Score += (baseScore / p3Divide);
            }

            if (p4Divide > 0)
            {
                player4Score += (baseScore / p4Divide);
            }
        }

        /// <summary>
        /// Moves up to amount from player giveBy to takeBy without taking the giver below 0: a
        /// giver with 300 and an amount of 500 ends at 0 and the taker gains 300. A giver outside 1
        /// to 4 hands over the full amount from nowhere.
        /// </summary>
        private void TakeScore(int giveBy, int takeBy, int amount)
        {
            if (giveBy == 1)
            {
                if (player1Score < amount)
                {
                    amount = player1Score;
                    player1Score = 0;
                }
                else
                {
                    player1Score -= amount;
                }
            }

            if (giveBy == 2)
            {
                if (player2Score < amount)
                {
                    amount = player2Score;
                    player2Score = 0;
                }
                else
                {
                    player2Score -= amount;
                }
            }

            if (giveBy == 3)
            {
                if (player3Score < amount)
                {
                    amount = player3Score;
                    player3Score = 0;
                }
                else
                {
                    player3Score -= amount;
                }
            }

            if (giveBy == 4)
            {
                if (player4Score < amount)
                {
                    amount = player4Score;
                    player4Score = 0;
                }
                else
                {
                    player4Score -= amount;
                }
            }

            if (takeBy == 1)
            {
                player1Score += amount;
            }

            if (takeBy == 2)
            {
                player2Score += amount;
            }

            if (takeBy == 3)
            {
                player3Score += amount;
            }

            if (takeBy == 4)
            {
                player4Score += amount;
            }
        }

        /// <summary>
        /// Moves the candy curtain 4 per call while a request is set: up to -820, down to 200.
        /// Callers stop lowering at 0 themselves. From -1200 it reaches 0 after 300 calls, and from
        /// 0 it rises to -820 in 205.
        /// </summary>
        private void adjustCurtain()
        {
            if (raiseCurtain == true)
            {
                if (candyCurtainPos.Y <= -820)
                {
                    raiseCurtain = false;
                }
                else
                {
                    candyCurtainPos.Y -= 4;
                }
            }

            if (lowerCurtain == true)
            {
                if (candyCurtainPos.Y >= 200)
                {
                    lowerCurtain = false;
                }
                else
                {
                    candyCurtainPos.Y += 4;
                }
            }
        }

        /// <summary>
        /// Steps the candy minigame once per Update; curtain moves happen here and drawing in Draw.
        /// Each state checks its curtain goal and moves on when it is reached.
        /// </summary>
        private void HandleCandyGameState()
        {
            // Outside the minigame, a curtain left in the End state is brought down to -200.
            if(candyGameState == CandyState.End && !candyShopTime)
            {
                if(candyCurtainPos.Y >= -200)
                {
                    lowerCurtain = false;
                }
                else
                {
                    lowerCurtain = true;

                    adjustCurtain();
                }
            }

            if (candyShopTime)
            {
                if (candyGameState == CandyState.Prestart)
                {
                    candyRealStart = false;

                    // The byte rises by 15 to exactly 255 after 17 frames, then the curtain
                    // lowers; at 0 the intro line plays.
                    if (candyCurtainColor <= 254)
                    {
                        candyCurtainColor += 15;
                    }
                    else
                    {
                        if (candyCurtainPos.Y >= 0)
                        {
                            setPlayVoice(12);

                            candyGameState = CandyState.Prestart2;
                        }
                        else
                        {
                            lowerCurtain = true;

                            adjustCurtain();
                        }
                    }
                }

                if (candyGameState == CandyState.Prestart2)
                {
                    // The jars appear behind the curtain once the intro has ended.
                    if (voicePlaying == false)
                    {
                        lowerCurtain = false;

                        candyEnd2 = false;
                        candyRealStart = true;

                        candyGameState = CandyState.Begin;
                    }
                }

                if (candyGameState == CandyState.Begin)
                {
                    if (candyCurtainColor <= 254)
                    {
                        candyCurtainColor += 15;
                    }
                    else
                    {
                        if (candyCurtainPos.Y <= -820)
                        {
                            raiseCurtain = false;

                            candyGameState = CandyState.StartGame;
                        }
                        else
                        {
                            raiseCurtain = true;

                            adjustCurtain();
                        }
                    }
                }

                if (candyGameState == CandyState.StartGame)
                {
                    // Starts candy music once and begins mashing and the timer; timerCountdown
                    // later moves the state to Middle1.
                    if (songNum != 4)
                    {
                        playBGM(4);
                        songNum = 4;
                    }

                    if (candyStart == false)
                    {
                        candyStart = true;
                    }
                }
                
                if (candyGameState == CandyState.Middle1)
                {
                    if (candyCurtainPos.Y >= 0)
                    {
                        lowerCurtain = false;
                        candyGameState = CandyState.Middle2;
                    }
                    else
                    {
                        lowerCurtain = true;

                        adjustCurtain();
                    }
                }

                // candyEnd lets HandleInput rank the players while the curtain is down, so the
                // jars show places when it rises.
                if (candyGameState == CandyState.Middle2)
                {
                    candyEnd = true;

                    if (candyCurtainPos.Y <= -820)
                    {
                        raiseCurtain = false;
                        candyGameState = CandyState.End;
                    }
                    else
                    {
                        raiseCurtain = true;

                        adjustCurtain();
                    }
                }

                // The curtain comes down again, then candyEnd2 stops the jars and beans from
                // drawing.
                if (candyGameState == CandyState.End)
                {
                    if (candyCurtainPos.Y < 0)
                    {
                        lowerCurtain = true;

                        adjustCurtain();
                    }
                    else
                    {
                        lowerCurtain = false;

                        candyEnd2 = true;
                        candyGameState = CandyState.End2;
                    }
                }

                if (candyGameState == CandyState.End2)
                {
                    // Once the curtain has lifted, the game's track returns and the minigame ends,
                    // only while startGameVoice is set.
                    if (candyCurtainPos.Y <= -820)
                    {
                        if (gameState == GameModes.MainGame1 && startGameVoice)
                        {
                            if (gameType == 0 || gameType == 1)
                            {
                                if (songNum != 1)
                                {
                                    playBGM(1);
                                }
                            }

                            if (gameType == 2)
                            {
                                if (songNum != 2)
                                {
                                    playBGM(2);
                                }
                            }

                            if (gameType == 3)
                            {
                                if (songNum != 3)
                                {
                                    playBGM(3);
                                }
                            }

                            candyShopTime = false;
                        }
                    }
                    else
                    {
                        raiseCurtain = true;

                        adjustCurtain();
                    }
                }
            }
        }

        /// <summary>
        /// Scales a position and size by scale and offsets by the safe-zone corner. Example: vec
        /// (100, 50), safe corner (64, 36) and a 200 by 100 texture give (154, 81, 180, 90).
        /// </summary>
        private Rectangle returnScaled(Vector2 vec, Texture2D tex)
        {
            return new Rectangle((int)(safeZone.X + (vec.X * scale)), (int)(safeZone.Y + (vec.Y * scale)),
                (int)(tex.Width * scale), (int)(tex.Height * scale));
        }

        /// <summary>
        /// Takes X and Y as screen pixels and scales only the size.
        /// </summary>
        private Rectangle returnScaled(float X, float Y, Texture2D tex)
        {
            return new Rectangle((int)X, (int)Y,
                (int)(tex.Width * scale), (int)(tex.Height * scale));
        }

        /// <summary>
        /// Counts frames over each second of game time and draws the last full count at the top
        /// right, 15 pixels in from the edge.
        /// </summary>
        private void checkFPS(GameTime gameTime, SpriteBatch _Sprites)
        {
            float _ElapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            _TotalTime += _ElapsedTime;

            if (_TotalTime >= 1.0f)
            {
                _DisplayFPS = _FPS;
                _FPS = 0;
                _TotalTime = 0;
            }

            _FPS += 1;

            string _DisplayString = _DisplayFPS.ToString() + " FPS";

            // Defines where in the screen we draw
            Vector2 _Position = new Vector2(this.GraphicsDevice.Viewport.Width - spFont2.MeasureString(_DisplayString).X - 15, 10);

            // Finally Draw the String with the FPS
            _Sprites.DrawString(spFont2, _DisplayString, _Position, Color.White);
        }
    }
}
