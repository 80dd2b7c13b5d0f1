/*
 * Follows the game from launch to the title screen: the loader fades in, then fades out over 60 to
 * 66 frames, then the title fades in and the menu music cue starts.
 */
using System.Collections;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace TriviaGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartFadesTheLoaderInAndOutThenShowsTheTitleWithMenuMusic()
        {
            Harness.Play(h => Script(h));

            static IEnumerable Script(Harness h)
            {
                yield return h.WaitFor("the loader to fade in", () => h.Get<bool>("fadeIntoLoaderDone") && !h.Get<bool>("fadeIntoLoader"));
                yield return h.WaitFor("the loader to fade out", () => h.Get<bool>("fadeLoader") && !h.Get<bool>("fadeLoaderDone"), 2);
                // h.Frame is sampled as the fade-out starts so its length can be counted in
                // frames.
                int fadeStart = h.Frame;
                yield return h.WaitFor("the loader to be gone", () => h.Get<bool>("fadeLoaderDone") && h.Get<bool>("endLoading"));
                Assert.InRange(h.Frame - fadeStart, 60, 66);
                yield return h.WaitFor("the title fade", () => h.Get<bool>("fadeInDone"));
                Assert.Equal("Title", h.State());
                yield return h.WaitFor("the menu music", () => h.Get<Cue>("bgmCue") != null);
                Cue first = h.Get<Cue>("bgmCue");
                Assert.Equal("Trivia_MenuAvatarSelect", first.Name);

                // The music goes on after the cue has played through.
                yield return h.WaitFor("the music to go on", () => h.Get<Cue>("bgmCue") != first, 3);
                Assert.Equal("Trivia_MenuAvatarSelect", h.Get<Cue>("bgmCue").Name);
                Assert.True(h.Get<Cue>("bgmCue").IsPlaying);
            }
        }
    }
}
