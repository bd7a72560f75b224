/*
 * Captures the screen element the user clicks and saves it as a PNG on the Desktop. It also
 * converts points and rectangles between System.Drawing and System.Windows and adds UI Automation
 * search and pattern helpers. FindWindowFromMouse runs WindowWorker.HighlightWindows on a second
 * thread. That thread tracks the cursor until a button is released, and a right click cancels.
 * After the join, the element under the cursor is looked up, widened from a title bar to its
 * parent, and its bounds are copied from the screen.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Forms;
using MouseKeyboardLibrary;
using System.Threading;

namespace ScreenGrabber
{
    public static class WindowFinder
    {
    	/// <summary>
    	/// Holds the cancel result of the last pick, copied from the worker once its thread has
    	/// ended.
    	/// </summary>
    	public static volatile bool shouldCancel = false;
    	
    	public static void FindWindowFromMouse()
    	{
    		WindowWorker ww = new WindowWorker();
    		Thread wwt = new Thread(ww.HighlightWindows);
    		wwt.Start();
    		
    		// Spins until the thread has started; Join then waits until a mouse button is
    		// released.
    		do
			{
			} while (!wwt.IsAlive);
    		
			Thread.Sleep(500);
			
			wwt.Join();
			
			shouldCancel = ww.shouldCancel;
			
			ww = null;
			
			if (shouldCancel)
				return;

			// The cursor position after the release picks the element; ToPoint gives the
			// System.Windows point that UI Automation expects.
			var element = AutomationElement.FromPoint(Cursor.Position.ToPoint());
			
			// A click on a title bar finds the bar itself; its parent in the control view is the
			// window, so the whole window gets captured.
			if (element.Current.ControlType == ControlType.TitleBar)
			{
				var walker = TreeWalker.ControlViewWalker;
				element = walker.GetParent(element);
			}

			Graphics NewGraphics = Graphics.FromHwnd(IntPtr.Zero);
			NewGraphics.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(1, Color.White)), 1), element.Current.BoundingRectangle.ToRect());
			NewGraphics.Dispose();
			
			// Casting truncates the bounds, so a rectangle 200.6 wide gives a 200-pixel bitmap.
			Bitmap ScreenShot = new Bitmap((int)element.Current.BoundingRectangle.Width, (int)element.Current.BoundingRectangle.Height);
			NewGraphics = Graphics.FromImage(ScreenShot);
			
			NewGraphics.CopyFromScreen((int)element.Current.BoundingRectangle.X, (int)element.Current.BoundingRectangle.Y, 0, 0, ScreenShot.Size);			
			
			ScreenShot.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), GeneralExtensions.GetUniqueName()), ImageFormat.Png);
			NewGraphics.Dispose();
			ScreenShot.Dispose();
						
    	}
        
        public static System.Drawing.Point ToPoint(this System.Windows.Point point)
        {
            // The casts truncate toward zero, so 10.9 becomes 10 and -0.5 becomes 0.
            return new System.Drawing.Point((int)point.X, (int)point.Y);
        }
        
        public static System.Windows.Point ToPoint(this System.Drawing.Point point)
        {
            return new System.Windows.Point(point.X, point.Y);
        }
        
        public static System.Drawing.Rectangle ToRect(this Rect rect)
        {
            return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }
        
    }
}

namespace System.Windows.Automation
{
    public static class AutomationExtensions
    {
        public static AutomationElement FindBy(this AutomationElement element, AutomationProperty automationProperty, object condition)
        {
            AutomationElement result = null;
			// Searches only direct children. After a miss it retries up to 300 times with a 100 ms
			// sleep between tries, about 30 seconds, and then returns null.
			result = element.FindFirst(TreeScope.Children, new PropertyCondition(automationProperty, condition));
			if (result == null)
			{
				int Wait = 300;
				int passes = 0;
				while (result == null && passes < Wait)
				{
					result = element.FindFirst(TreeScope.Children, new PropertyCondition(automationProperty, condition));
					System.Threading.Thread.Sleep(100);
					passes++;
				}
				if (result == null)
					return null;
			}
			return result;
            
        }
        
        public static AutomationElementCollection FindImmediateChildren(this AutomationElement element, AutomationProperty automationProperty, object condition)
        {
            return element.FindAll(TreeScope.Children, new PropertyCondition(automationProperty, condition));
        }
        
        public static AutomationElementCollection FindAllImmediateChildren(this AutomationElement element)
        {
            return element.FindAll(TreeScope.Children, Condition.TrueCondition);
        }
    }
    
    public static class PatternExtensions
    {
        public static InvokePattern GetInvokePattern(this AutomationElement element)
        {
            return GetPattern<InvokePattern>(element, InvokePattern.Pattern);
        }
        
        public static ValuePattern GetValuePattern(this AutomationElement element)
        {
            return GetPattern<ValuePattern>(element, ValuePattern.Pattern);
        }
        
        public static TextPattern GetTextPattern(this AutomationElement element)
        {
            return GetPattern<TextPattern>(element, TextPattern.Pattern);
        }
        
        public static T GetPattern<T>(this AutomationElement element, AutomationPattern pattern) where T : class
        {
            // With as, the result is null rather than an exception when the pattern object is not
            // a T.
            object obj = element.GetCurrentPattern(pattern);
			return obj as T;
        }
    }
}
