// Part of the UI Automation stand-in (System.Windows.Automation): the X11 window tree, read through libX11 on a
// connection of its own, for the elements in Automation.cs.
using System.Runtime.InteropServices;

namespace System.Windows.Automation
{
	static class X11Windows
	{
		const int InputOnly = 2, IsViewable = 2;

		static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);
		static readonly IntPtr root = XDefaultRootWindow(display);

		// Xlib calls on one connection must not overlap; FromPoint is called from several threads.
		static readonly object sync = new object();

		/// <summary>The topmost viewable child of the root containing the point that is not this program's.</summary>
		internal static IntPtr TopLevelAt(Point pt)
		{
			lock (sync)
			{
				IntPtr[] children = Children(root);
				for (int i = children.Length - 1; i >= 0; i--)
				{
					XGetWindowAttributes(display, children[i], out XWindowAttributes a);
					int border = 2 * a.border_width;
					if (a.map_state == IsViewable && a.c_class != InputOnly && new Rect(a.x, a.y, a.width + border, a.height + border).Contains(pt) && !Own(children[i], 2))
						return children[i];
				}
				return root;
			}
		}

		// A window of this program is one Mono's Windows Forms driver knows (it knows the client windows, which
		// sit inside the driver's top-level windows, themselves inside a window manager's frame if one runs).
		static bool Own(IntPtr window, int depth)
		{
			if (System.Windows.Forms.Control.FromChildHandle(window) != null)
				return true;
			if (depth > 0)
				foreach (IntPtr child in Children(window))
					if (Own(child, depth - 1))
						return true;
			return false;
		}

		/// <summary>Child windows, bottom of the stacking order first.</summary>
		internal static IntPtr[] Children(IntPtr window)
		{
			lock (sync)
			{
				XQueryTree(display, window, out _, out _, out IntPtr list, out int count);
				var children = new IntPtr[count];
				if (count > 0)
				{
					Marshal.Copy(list, children, 0, count);
					XFree(list);
				}
				return children;
			}
		}

		/// <summary>The parent window, zero for the root.</summary>
		internal static IntPtr Parent(IntPtr window)
		{
			lock (sync)
			{
				XQueryTree(display, window, out _, out IntPtr parent, out IntPtr list, out int count);
				if (list != IntPtr.Zero)
					XFree(list);
				return parent;
			}
		}

		internal static Rect Bounds(IntPtr window)
		{
			lock (sync)
			{
				XGetWindowAttributes(display, window, out XWindowAttributes a);
				XTranslateCoordinates(display, window, root, 0, 0, out int x, out int y, out _);
				return new Rect(x - a.border_width, y - a.border_width, a.width + 2 * a.border_width, a.height + 2 * a.border_width);
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		struct XWindowAttributes
		{
			public int x, y, width, height, border_width, depth;
			public IntPtr visual, root;
			public int c_class, bit_gravity, win_gravity, backing_store;
			public IntPtr backing_planes, backing_pixel;
			public int save_under;
			public IntPtr colormap;
			public int map_installed, map_state;
			public IntPtr all_event_masks, your_event_mask, do_not_propagate_mask;
			public int override_redirect;
			public IntPtr screen;
		}

		[DllImport("libX11")]
		static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		static extern IntPtr XDefaultRootWindow(IntPtr display);

		[DllImport("libX11")]
		static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

		[DllImport("libX11")]
		static extern int XGetWindowAttributes(IntPtr display, IntPtr window, out XWindowAttributes attributes);

		[DllImport("libX11")]
		static extern bool XTranslateCoordinates(IntPtr display, IntPtr src, IntPtr dest, int x, int y, out int destX, out int destY, out IntPtr child);

		[DllImport("libX11")]
		static extern int XFree(IntPtr data);
	}
}
