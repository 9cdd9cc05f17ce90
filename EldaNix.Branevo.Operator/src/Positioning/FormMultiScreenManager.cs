/*
 * Places a form at a saved location and window state, falling back to (50, 50) when the saved
 * point lands on no attached screen.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EldaNix.Branevo.Operator.Positioning
{
    public class FormMultiScreenManager
    {
        private readonly Form _form;
        private readonly Point _windowPosition;
        private readonly FormWindowState _windowState;

        public FormMultiScreenManager(Form form, Point windowPosition, FormWindowState windowState)
		{
        	_form = form;
			_windowPosition = windowPosition;
        	_windowState = windowState;
        }
		
        public void Process()
        {
            Point windowPosition = new Point(50, 50);
            
            // The saved point counts as visible once it lies 10 pixels inside any screen.
            if (Screen.AllScreens.Any(screen => IsSomeCornerOnScreen(screen.Bounds, 10)))
            {
                windowPosition = _windowPosition;
            }
            
            _form.Location = windowPosition;
            _form.WindowState = _windowState;
        }

        /// <summary>
        /// Checks only the saved top-left point shifted by offset against half-open bounds: on a
        /// 1920-wide screen at X 0, saved X 1905 gives 1915, inside, while 1915 gives 1925,
        /// outside.
        /// </summary>
        private bool IsSomeCornerOnScreen(Rectangle screenBounds, int offset)
        {
            int leftCornerX = _windowPosition.X + offset;
            if (leftCornerX < screenBounds.X)
            {
                return false;
            }

            if (_windowPosition.X + offset >= screenBounds.X + screenBounds.Width)
            {
                return false;
            }

            if (_windowPosition.Y + offset < screenBounds.Y)
            {
                return false;
            }

            return _windowPosition.Y + offset < screenBounds.Y + screenBounds.Height;
        }
    }
}
