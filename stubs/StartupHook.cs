// .NET startup hook (DOTNET_STARTUP_HOOKS=path/to/Stubs.dll) for playing the game where there are
// no pads: it attaches the four virtual pads once MonoGame has started SDL, then applies each line
// of standard input, "<pad 1-4> <A|B|X|Y|Back|Start|LeftX|LeftY> <value>", e.g. "1 A 1", "1 A 0".
using System;
using System.Globalization;
using System.Threading;
using TriviaGame.Stubs;

internal class StartupHook
{
    public static void Initialize()
    {
        Thread thread = new Thread(() =>
        {
            while (!VirtualPads.SdlStarted)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(500);
            VirtualPads pads = VirtualPads.Attach();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != 3)
                {
                    continue;
                }
                try
                {
                    pads.Set(int.Parse(words[0]), words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    Console.Error.WriteLine("pads: " + e.Message);
                }
            }
        });
        thread.IsBackground = true;
        thread.Start();
    }
}
