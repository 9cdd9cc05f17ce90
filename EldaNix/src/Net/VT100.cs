using System;
using System.Net.Sockets;

namespace EldaNix.Net
{
    public class VT100
    {
        // Constants
        private const byte ESC = 27;
        private const byte LBR = 91;

        public VT100()
        {
        }
        /// <summary>
        /// Erase Display
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ClearScreen()
        {
            // Two sequences: erase the whole display, then move the cursor home.
            return new byte[] { ESC, LBR, 50, 74, ESC, LBR, 72 };
        }
        /// <summary>
        /// Turn off character attributes
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeOff()
        {
            // SetMode methods send ESC [ n m with one ASCII digit as the attribute code.
            return new byte[] { ESC, LBR, 48, 109 };
        }

        /// <summary>
        /// Set Bright Mode
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeBold()
        {
            return new byte[] { ESC, LBR, 49, 109 };
        }

        /// <summary>
        /// Set Low Intensity Mode
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeLowIntensity()
        {
            return new byte[] { ESC, LBR, 50, 109 };
        }
        /// <summary>
        /// Set Underline Mode. Only works if the terminal has underline capability
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeUnderline()
        {
            return new byte[] { ESC, LBR, 52, 109 };
        }

        /// <summary>
        /// Turn blink mode on. Only works if the terminal has blink capability
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeBlink()
        {
            return new byte[] { ESC, LBR, 53, 109 };
        }

        /// <summary>
        /// Set Reverse Mode
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeReverse()
        {
            return new byte[] { ESC, LBR, 55, 109 };
        }

        /// <summary>
        /// Set invisible text
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] SetModeInvisibleText()
        {
            return new byte[] { ESC, LBR, 56, 109 };
        }
        /// <summary>
        /// Clear entire line
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ClearLine()
        {
            // ClearLine methods send ESC [ n K with one ASCII digit choosing the part of the line.
            return new byte[] { ESC, LBR, 50, 75 };
        }

        /// <summary>
        /// Clear from cursor to the end of line (right).
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ClearLineCursorRight()
        {
            return new byte[] { ESC, LBR, 48, 75 };
        }
        /// <summary>
        /// Clear from cursor to beggining of line (left).
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ClearLineCursorLeft()
        {
            return new byte[] { ESC, LBR, 49, 75 };
        }
        /// <summary>
        /// Move cursor to left margin on current line.
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] MoveCursorLeft()
        {
            // Moves left by a count of three ASCII digits, enough to reach the left margin on
            // usual line widths.
            return new byte[] { ESC, LBR, 54, 56, 49, 68 };
        }
        /// <summary>
        /// Arrow up
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ArrowUp
        {
            // These arrow properties give a new array on every read, so a caller may change it
            // freely.
            get { return new byte[] { ESC, LBR, 65 }; }
        }
        /// <summary>
        /// Arrow down
        /// Problem in RealTerm: If RealTerm moves the cursor pressing the down arrow will not move the buffer (to the botom) and RealTerm will clear old buffer.
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ArrowDown
        {
            get { return new byte[] { ESC, LBR, 66 }; }
        }
        /// <summary>
        /// Arrow right
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ArrowRight
        {
            get { return new byte[] { ESC, LBR, 67 }; }
        }

        /// <summary>
        /// Arrow left
        /// </summary>
        /// <returns>Byte array containing the command</returns>
        public byte[] ArrowLeft
        {
            get { return new byte[] { ESC, LBR, 68 }; }
        }
    }
}
