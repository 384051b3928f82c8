using System;
using System.Runtime.InteropServices;

namespace QUADETOR.Types
{
    /// <summary>
    /// A static wrapper class for checking key state information on the
    /// keyboard.
    /// </summary>
    /// <example>
    /// The following example demonstrates how to check if the Caps Lock key
    /// has been pressed and obtain Numeric Lock state information.
    /// <code>
    /// // Checking key states.
    /// if (Keyboard.IsKeyToggled(KeyCode.CapsLock)) {
    ///     // Caps Lock is currently pressed or enabled.
    /// }
    /// bool numState = Keyboard.IsKeyToggled(KeyCode.NumLock);
    /// </code>
    /// </example>
    public abstract class Keyboard
    {
        /// <summary>
        /// States of a key on the keyboard.
        /// </summary>
        [Flags]
        private enum KeyStates
        {
            /// <summary>
            /// Indicates that a key is in none of the key states. This
            /// is usually never the case as there is no specified <b>released</b>
            /// state and therefore always either Down, Toggled, or both.
            /// </summary>
            None = 0,
            /// <summary>
            /// Indicates that a key is currently down.
            /// </summary>
            Down = 1,
            /// <summary>
            /// Indicates that a key is switched / toggled on. This only
            /// makes sense for Caps Lock, Num Lock, Scroll Lock and Kana Lock
            /// keys.
            /// </summary>
            Toggled = 2
        }

        // Imports the GetKeyState() function from user32.dll. Hooray for PInvoke!
        [DllImport("user32.dll", CharSet=CharSet.Auto, ExactSpelling=true)]
        private static extern short GetKeyState(int keyCode);
        
        /// <summary>
        /// Returns the state of a key on the keyboard as a set of flags of
        /// type <see cref="KeyStates"/>.
        /// </summary>
        /// <param name="keyCode">The key code to return the state information
        /// for.</param>
        /// <returns>Key state information as a set of bit flags.</returns>
        /// <remarks>This method supports the full range of keyboard states
        /// possible from the Win32 GetKeyState API.</remarks>
        private static KeyStates GetKeyStateI(int keyCode)
        {
            // GetKeyState reports the state as of the calling thread's message queue, not the live
            // hardware state.
            KeyStates state = KeyStates.None;
            
            // The result is a 16-bit signed short, so the down flag is its sign bit.
            short retVal;
            // Mono has no user32 GetKeyState: there no key counts as held.
            try { retVal = GetKeyState(keyCode); }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException) { return state; }
            
            //If the high-order bit is 1, the key is down otherwise, it is up.
            if ((retVal & 0x8000) == 0x8000)
                state |= KeyStates.Down;

            //If the low-order bit is 1, the key is toggled. A key, such as the CAPS LOCK key, is toggled if it is turned on.
            if ((retVal & 1) == 1)
                state |= KeyStates.Toggled;
            
            return state;
        }

        /// <summary>
        /// Checks whether a key is pressed / down.
        /// </summary>
        /// <param name="keyCode">The virtual key code of the key to check.</param>
        /// <returns><b>true</b> if the key is pressed / down, <b>false</b>
        /// otherwise.</returns>
        /// <example>
        /// The following example demonstrates how to check if the left mouse
        /// button is currently pressed.
        /// <code>
        /// // Check if the left mouse button is pressed.
        /// if (Keyboard.IsKeyDown(KeyCode.LeftButton))
        /// {
        ///     // Do something.
        /// }
        /// </code>
        /// </example>
        public static bool IsKeyDown(int keyCode)
        {
            // Returns true only while the key is held at the time the thread's queue last saw it.
            return ((GetKeyStateI(keyCode) & KeyStates.Down) == KeyStates.Down);
        }

        /// <summary>
        /// Checks whether a key is toggled / switched on.
        /// </summary>
        /// <param name="keyCode">The virtual key code of the key to check.</param>
        /// <returns><b>true</b> if the key is toggled / switched on, <b>false</b>
        /// otherwise.</returns>
        /// <remarks>Use this method only for keys that support a toggled / switched
        /// on state like Caps Lock, Num Lock, Scroll Lock, and Kana Lock.</remarks>
        /// <example>
        /// The following example demonstrates how to check if the Caps Lock
        /// key is currently switched on.
        /// <code>
        /// // Check if Caps Lock is switched on.
        /// if (Keyboard.IsKeyToggled(KeyCode.CapsLock))
        /// {
        ///     // Do something.
        /// }
        /// </code>
        /// </example>
        public static bool IsKeyToggled(int keyCode)
        {
            // Bit 0 flips on every press of any key, so the toggled state only means on or off for
            // lock keys.
            return ((GetKeyStateI(keyCode) & KeyStates.Toggled) == KeyStates.Toggled);
        }
    }
}
