// Stand-in for WPF's PresentationCore (System.Windows.Clipboard, System.Windows.Media.ScaleTransform),
// which Mono does not ship: only the members ScreenGrabber calls.
namespace System.Windows
{
	public static class Clipboard
	{
		/// <summary>Hands on to the Windows Forms clipboard, which Mono runs.</summary>
		public static void SetText(string text)
		{
			System.Windows.Forms.Clipboard.SetText(text);
		}
	}
}

namespace System.Windows.Media
{
	/// <summary>Held by CaptureGif as a field and never used.</summary>
	public sealed class ScaleTransform
	{
		public ScaleTransform()
		{
		}
	}
}
