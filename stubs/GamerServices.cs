// Stand-in for XNA's GamerServices (the Xbox LIVE sign-in and trial service), which MonoGame
// does not have. It holds only what the game calls. There is no purchase here: the game is a
// trial unless a test's own call says otherwise, and sign-in gives each connected pad a local
// profile at once.
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        // Each game starts the service anew, with nobody signed in.
        public GamerServicesComponent(Game game)
            : base(game)
        {
            Gamer.SignedInGamers = new SignedInGamerCollection();
        }
    }

    public static class Guide
    {
        // Unpaid: only a test sets this.
        public static bool IsTrialMode { get; set; } = true;

        // Sign-in ends as soon as it is shown, so the guide is never left open.
        public static bool IsVisible { get { return false; } }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).IsConnected && Gamer.SignedInGamers[index] == null)
                {
                    Gamer.SignedInGamers.SignIn(index);
                }
            }
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; internal set; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer()
        {
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }

        internal void SignIn(PlayerIndex index)
        {
            gamers[(int)index] = new SignedInGamer();
        }
    }
}
