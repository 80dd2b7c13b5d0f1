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
                yield return h.WaitFor("the loader to fade out", () => h.Get<bool>("fadeLoaderDone") && h.Get<bool>("endLoading"));
                yield return h.WaitFor("the title fade", () => h.Get<bool>("fadeInDone"));
                Assert.Equal("Title", h.State());
                yield return h.WaitFor("the menu music", () => h.Get<Cue>("bgmCue") != null);
                Assert.Equal("Trivia_MenuAvatarSelect", h.Get<Cue>("bgmCue").Name);
            }
        }
    }
}
