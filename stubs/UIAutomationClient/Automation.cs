// Stand-in for UI Automation (System.Windows.Automation from UIAutomationClient and UIAutomationTypes), which
// Mono does not ship: elements are X11 windows (see X11Windows.cs). Only the members ScreenGrabber calls.
using System.Collections.Generic;

namespace System.Windows.Automation
{
	public enum TreeScope { Element = 1, Children = 2, Descendants = 4, Subtree = 7 }

	public class AutomationIdentifier
	{
	}

	public class AutomationProperty : AutomationIdentifier
	{
		internal readonly Func<AutomationElement, object> Read;

		internal AutomationProperty(Func<AutomationElement, object> read)
		{
			Read = read;
		}
	}

	public class AutomationPattern : AutomationIdentifier
	{
	}

	public class ControlType : AutomationIdentifier
	{
		public static readonly ControlType TitleBar = new ControlType(), Window = new ControlType();
	}

	public class Condition
	{
		public static readonly Condition TrueCondition = new Condition();

		internal virtual bool Matches(AutomationElement element)
		{
			return true;
		}
	}

	public class PropertyCondition : Condition
	{
		readonly AutomationProperty property;
		readonly object value;

		public PropertyCondition(AutomationProperty property, object value)
		{
			this.property = property;
			this.value = value;
		}

		internal override bool Matches(AutomationElement element)
		{
			return Equals(property.Read(element), value);
		}
	}

	public class AutomationElementCollection
	{
		readonly List<AutomationElement> elements;

		internal AutomationElementCollection(List<AutomationElement> elements)
		{
			this.elements = elements;
		}

		public int Count { get { return elements.Count; } }

		public AutomationElement this[int index] { get { return elements[index]; } }
	}

	// No X11 window offers a control pattern, so GetCurrentPattern never hands these out.
	public class InvokePattern
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern();
	}

	public class ValuePattern
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern();
	}

	public class TextPattern
	{
		public static readonly AutomationPattern Pattern = new AutomationPattern();
	}

	public class TreeWalker
	{
		public static readonly TreeWalker ControlViewWalker = new TreeWalker();

		/// <summary>The parent window; the desktop (root) element for a top-level window, null for the desktop.</summary>
		public AutomationElement GetParent(AutomationElement element)
		{
			IntPtr parent = X11Windows.Parent(element.Window);
			return parent == IntPtr.Zero ? null : new AutomationElement(parent);
		}
	}

	public sealed class AutomationElement
	{
		internal readonly IntPtr Window;

		internal AutomationElement(IntPtr window)
		{
			Window = window;
		}

		public struct AutomationElementInformation
		{
			readonly AutomationElement element;

			internal AutomationElementInformation(AutomationElement element)
			{
				this.element = element;
			}

			/// <summary>The window's bounds, border included, in screen coordinates.</summary>
			public Rect BoundingRectangle { get { return X11Windows.Bounds(element.Window); } }

			public ControlType ControlType { get { return ControlType.Window; } }
		}

		public AutomationElementInformation Current { get { return new AutomationElementInformation(this); } }

		/// <summary>
		/// The top-level window of another program under the point, or the desktop (root) element where there is
		/// none. This program's own windows are passed over, as UI Automation passes over the click-through window
		/// WindowWorker keeps over the element it is testing.
		/// </summary>
		public static AutomationElement FromPoint(Point pt)
		{
			return new AutomationElement(X11Windows.TopLevelAt(pt));
		}

		public AutomationElement FindFirst(TreeScope scope, Condition condition)
		{
			AutomationElementCollection found = FindAll(scope, condition);
			return found.Count > 0 ? found[0] : null;
		}

		public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
		{
			var found = new List<AutomationElement>();
			Collect(this, scope, condition, found);
			return new AutomationElementCollection(found);
		}

		static void Collect(AutomationElement element, TreeScope scope, Condition condition, List<AutomationElement> found)
		{
			if ((scope & TreeScope.Element) != 0 && condition.Matches(element))
				found.Add(element);
			if ((scope & (TreeScope.Children | TreeScope.Descendants)) != 0)
				foreach (IntPtr child in X11Windows.Children(element.Window))
					Collect(new AutomationElement(child), (scope & TreeScope.Descendants) != 0 ? TreeScope.Subtree : TreeScope.Element, condition, found);
		}

		public object GetCurrentPattern(AutomationPattern pattern)
		{
			throw new InvalidOperationException("The element does not support this pattern.");
		}
	}
}
