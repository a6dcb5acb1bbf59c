/*
 * Loads images embedded as manifest resources of a given assembly, and makes grayscale copies of
 * bitmaps. GetImageFromResource decodes the stream that GetImageStreamFromResource finds, while
 * ConvertToGrayscale works on any Bitmap pixel by pixel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// Helpers for loading images from embedded resources.
	/// </summary>
	public class Resources
	{
		public Resources()
		{
		}

		public static System.IO.Stream GetImageStreamFromResource(string sImageName, Assembly assembly)
		{
			System.IO.Stream sImage = null;

			sImageName = sImageName.ToLower();

			string [] resources = assembly.GetManifestResourceNames();
			foreach (string sResource in resources)
			{
				// Both sides are lowercased, so this is a case-insensitive suffix match, and the
				// first match wins; "logo.png" would match "App.Images.Logo.png". The result is
				// null when nothing matches.
				if( sResource.ToLower().EndsWith(sImageName))
				{
					sImage = assembly.GetManifestResourceStream(sResource);
				    break;
				}
			}

			return sImage;
		}
    
		public static Image GetImageFromResource(string sImageName, Assembly assembly)
		{
			return Image.FromStream(GetImageStreamFromResource(sImageName, assembly));
		}

        public static Bitmap ConvertToGrayscale(Bitmap source) 
        { 
            Bitmap grey = new Bitmap(source.Width, source.Height); 

            for (int y = 0; y < grey.Height; y++) 
            { 
                for (int x = 0; x < grey.Width; x++) 
                { 
                    Color sourceColor = source.GetPixel(x, y); 
                    // The weights sum to 1, so the value stays within 0–255, and the cast
                    // truncates. For example, R=200, G=100, B=50 gives 60+59+5.5=124.5, which
                    // becomes 124. Alpha is copied unchanged.
                    int grayValue = (int)(sourceColor.R * .3 + sourceColor.G * .59 + sourceColor.B * .11); 
                    Color newColor = Color.FromArgb(sourceColor.A, grayValue, grayValue, grayValue); 
                    grey.SetPixel(x, y, newColor); 
                } 
            } 

            return grey; 
        } 
 	}
}
