/*
 * Drives the avatar-select screen with the virtual pads and checks the game's fields by name. Each
 * test reaches the screen through menu rows 0 and 0, the single-player Normal game. Seats join
 * with A, cycle avatars with the left stick, leave with B and start the game with Start. A B on an
 * empty seat goes back to the title.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace TriviaGame.Tests
{
    public class AvatarTests
    {
        [Fact]
        public void SeatsJoinCycleAvatarsAndLeaveThenBReturnsToTheTitle()
        {
            // trial: false lets a second pad take a seat while pad 1 holds one.
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                // The engine and banks are read while the avatar screen still holds them, so the
                // last check is on these same objects after the screen is left.
                AudioEngine avatarAudio = h.Get<AudioEngine>("audioEngine");
                SoundBank avatarSounds = h.Get<SoundBank>("soundBank");
                WaveBank avatarWaves = h.Get<WaveBank>("waveBank");
                yield return h.Tap(1, "A");
                Assert.Equal(1, h.Get<int>("avatarSelection1"));
                // 0 is an empty seat and joining gives avatar 1; the pushes trace 1 to 2, back to
                // 1, then left from 1 wraps to 8 and right from 8 wraps to 1.
                int[] expected = { 2, 1, 8, 1 };
                float[] pushes = { 1, -1, -1, 1 };
                for (int i = 0; i < pushes.Length; i++)
                {
                    yield return h.Push(1, "LeftX", pushes[i]);
                    Assert.Equal(expected[i], h.Get<int>("avatarSelection1"));
                }

                yield return h.Tap(2, "A");
                Assert.Equal(1, h.Get<int>("avatarSelection2"));
                yield return h.Tap(2, "B");
                // After the wait, pad 2's seat is empty, but the screen is still Avatar and still
                // takes input.
                yield return h.Frames(30);
                Assert.Equal(0, h.Get<int>("avatarSelection2"));
                Assert.Equal("Avatar", h.State());
                Assert.True(h.Get<bool>("menuReady"));

                // This second B comes from a pad that no longer has a seat, and it leads back to
                // the title.
                yield return h.Tap(2, "B");
                yield return h.Screen("Title");

                // The new state's load lets go of the avatar screen's engine and banks.
                Assert.True(avatarAudio.IsDisposed && avatarSounds.IsDisposed && avatarWaves.IsDisposed);
            }
        }

        [Fact]
        public void StartWithOneSeatStartsAOnePlayerGame()
        {
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                // Only pad 3 is seated, so the game is single-player and the turn is pad 3's, not
                // pad 1's.
                yield return h.StartWith(3);
                Assert.False(h.Get<bool>("isMulti"));
                Assert.Equal(3, h.Get<int>("whosTurn"));
            }
        }

        [Fact]
        public void StartWithTwoSeatsStartsAMultiplayerGame()
        {
            Harness.Play(h => Script(h), trial: false);

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                yield return h.StartWith(1, 4);
                Assert.True(h.Get<bool>("isMulti"));
                // With two seats the first turn may go to either one, so the test checks only that
                // it is one of them.
                Assert.Contains(h.Get<int>("whosTurn"), new[] { 1, 4 });
            }
        }

        [Fact]
        public void AJoinedPadIsSentToSignIn()
        {
            // Trial mode stays on; the stub's profile table is read for pad 2 before and after its
            // A.
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.ToAvatar(0, 0);
                Assert.Null(Gamer.SignedInGamers[PlayerIndex.Two]);
                yield return h.Tap(2, "A");
                Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.Two]);
            }
        }
    }
}
