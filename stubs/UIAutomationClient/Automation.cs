// TEMPORARY skeleton
using System;
namespace System.Windows.Automation
{
	public enum TreeScope { Element = 1, Children = 2, Descendants = 4, Subtree = 7 }
	public class AutomationIdentifier { }
	public class AutomationProperty : AutomationIdentifier { }
	public class AutomationPattern : AutomationIdentifier { }
	public class ControlType : AutomationIdentifier { public static readonly ControlType TitleBar = new ControlType(), Window = new ControlType(); }
	public class Condition { public static readonly Condition TrueCondition = new Condition(); }
	public class PropertyCondition : Condition { public PropertyCondition(AutomationProperty property, object value) { } }
	public class AutomationElementCollection { }
	public class InvokePattern { public static readonly AutomationPattern Pattern = new AutomationPattern(); }
	public class ValuePattern { public static readonly AutomationPattern Pattern = new AutomationPattern(); }
	public class TextPattern { public static readonly AutomationPattern Pattern = new AutomationPattern(); }
	public class TreeWalker { public static readonly TreeWalker ControlViewWalker = new TreeWalker(); public AutomationElement GetParent(AutomationElement e) { throw new NotImplementedException(); } }
	public sealed class AutomationElement
	{
		public struct AutomationElementInformation { public Rect BoundingRectangle { get { throw new NotImplementedException(); } } public ControlType ControlType { get { throw new NotImplementedException(); } } }
		public AutomationElementInformation Current { get { throw new NotImplementedException(); } }
		public static AutomationElement FromPoint(Point pt) { throw new NotImplementedException(); }
		public AutomationElement FindFirst(TreeScope scope, Condition condition) { throw new NotImplementedException(); }
		public AutomationElementCollection FindAll(TreeScope scope, Condition condition) { throw new NotImplementedException(); }
		public object GetCurrentPattern(AutomationPattern pattern) { throw new NotImplementedException(); }
	}
}
