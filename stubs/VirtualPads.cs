// Stand-in for the four Xbox 360 pads: SDL2 virtual game controllers made inside the game's own
// process, which MonoGame then reads through GamePad.GetState like real pads. Attach them after
// MonoGame has started SDL (the Game constructor).
using System;
using System.Runtime.InteropServices;

namespace TriviaGame.Stubs
{
    public class VirtualPads
    {
        const string sdl = "libSDL2-2.0.so.0";
        const uint initFlags = 0x00000020 | 0x00000200 | 0x00001000 | 0x00002000; // video, joystick, haptic, game controller
        static readonly string[] controls = { "A", "B", "X", "Y", "Back", "Start" };

        [StructLayout(LayoutKind.Sequential)]
        struct VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendorId, productId, padding;
            public uint buttonMask, axisMask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLed, sendEffect;
        }

        [DllImport(sdl)] static extern uint SDL_WasInit(uint flags);
        [DllImport(sdl)] static extern int SDL_JoystickAttachVirtualEx(ref VirtualJoystickDesc desc);
        [DllImport(sdl)] static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport(sdl)] static extern Guid SDL_JoystickGetDeviceGUID(int deviceIndex);
        [DllImport(sdl)] static extern int SDL_GameControllerAddMapping(string mapping);
        [DllImport(sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(sdl)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(sdl)] static extern int SDL_NumJoysticks();
        [DllImport(sdl)] static extern int SDL_JoystickGetDeviceInstanceID(int deviceIndex);
        [DllImport(sdl)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        readonly IntPtr[] joysticks = new IntPtr[4];

        public static bool SdlStarted { get { return SDL_WasInit(initFlags) == initFlags; } }

        /// <summary>
        /// Attaches pads 1 to 4, in that order, so MonoGame gives them PlayerIndex One to Four.
        /// </summary>
        public static VirtualPads Attach()
        {
            VirtualJoystickDesc desc = new VirtualJoystickDesc();
            desc.version = 1;
            desc.type = 1; // game controller
            desc.naxes = 2;
            desc.nbuttons = (ushort)controls.Length;
            desc.name = Marshal.StringToHGlobalAnsi("Virtual Xbox 360 pad");

            // SDL takes a virtual joystick as a game controller only if a mapping for its GUID is
            // there when it is attached.
            int first = SDL_JoystickAttachVirtualEx(ref desc);
            if (first < 0)
            {
                throw new InvalidOperationException("SDL could not attach a virtual pad");
            }
            string guid = Convert.ToHexString(SDL_JoystickGetDeviceGUID(first).ToByteArray()).ToLowerInvariant();
            SDL_JoystickDetachVirtual(first);
            SDL_GameControllerAddMapping(guid + ",Virtual Xbox 360 pad,a:b0,b:b1,x:b2,y:b3,back:b4,start:b5,leftx:a0,lefty:a1,");

            VirtualPads pads = new VirtualPads();
            for (int i = 0; i < 4; i++)
            {
                pads.joysticks[i] = SDL_JoystickOpen(SDL_JoystickAttachVirtualEx(ref desc));
            }
            return pads;
        }

        /// <summary>
        /// Sets one control of pad 1 to 4: A, B, X, Y, Back or Start (1 pressed, 0 released), or
        /// LeftX and LeftY (-1 to 1, LeftY 1 being up as in XNA).
        /// </summary>
        public void Set(int pad, string control, float value)
        {
            IntPtr joystick = joysticks[pad - 1];
            int button = Array.IndexOf(controls, control);

            if (button >= 0)
            {
                SDL_JoystickSetVirtualButton(joystick, button, (byte)(value != 0 ? 1 : 0));
            }
            else if (control == "LeftX" || control == "LeftY")
            {
                // SDL's stick Y grows downward.
                float sdlValue = control == "LeftX" ? value : -value;
                SDL_JoystickSetVirtualAxis(joystick, control == "LeftX" ? 0 : 1, (short)(Math.Clamp(sdlValue, -1f, 1f) * short.MaxValue));
            }
            else
            {
                throw new ArgumentException("No such control: " + control);
            }
        }

        /// <summary>
        /// Unplugs the four pads.
        /// </summary>
        public void Detach()
        {
            for (int i = 0; i < 4; i++)
            {
                int instance = SDL_JoystickInstanceID(joysticks[i]);
                SDL_JoystickClose(joysticks[i]);
                for (int index = 0; index < SDL_NumJoysticks(); index++)
                {
                    if (SDL_JoystickGetDeviceInstanceID(index) == instance)
                    {
                        SDL_JoystickDetachVirtual(index);
                    }
                }
            }
        }
    }
}
