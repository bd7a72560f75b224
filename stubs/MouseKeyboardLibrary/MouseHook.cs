// TEMPORARY skeleton
using System;
using System.Windows.Forms;
namespace MouseKeyboardLibrary
{
	public class MouseHook
	{
		public event MouseEventHandler MouseUp;
		public void Start() { throw new NotImplementedException(); }
		public void Stop() { throw new NotImplementedException(); }
	}
}
