/*
 * Builds a PNG file name, "SG_SCREENSHOT " plus a counter, that no path on the user's Desktop
 * contains, counting up from 1.
 */
using System;
using System.IO;

namespace ScreenGrabber
{
	public static class GeneralExtensions
	{
		
		private const string DEFAULT_NAME = "SG_SCREENSHOT ";
		private const string DEFAULT_EXTENSION = ".png";
		
		public static string GetUniqueName()
		{
			int UniqueCount = 1;
			
			// With numbers 1 and 2 taken, the loop returns 3; the Desktop is listed again for each
			// candidate.
			while (!IsValidName(DEFAULT_NAME + UniqueCount.ToString() + DEFAULT_EXTENSION))
			{
				UniqueCount++;
			}
			
			return (DEFAULT_NAME + UniqueCount.ToString() + DEFAULT_EXTENSION);
		}
		
		private static bool IsValidName(string Filename)
		{
			string[] directories = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			foreach(string dir in directories)
			{
				if (dir.Contains(Filename))
					return false;
			}
			
			return true;
		}
	}
}
