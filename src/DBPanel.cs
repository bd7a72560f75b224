using System.Windows.Forms;

namespace ScreenGrabber
{
	/// <summary>
	/// Extend panel to support double buffering which reduce panel flickering.
	/// </summary>
	public class DBPanel : Panel
	{
		/// <summary>
		/// Double buffering stops flicker while the panel is repainted during a drag.
		/// </summary>
		public DBPanel()
			: base()
		{
			// Enable double buffering for the panel.
			this.DoubleBuffered = true;
		}
	}
}
