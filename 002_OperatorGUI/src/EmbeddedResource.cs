using System.Drawing;
using System.Reflection;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>
    /// Images and icons embedded in an assembly, found by their file name (FenvaLio.SightMax.Resources finds them).
    /// </summary>
    internal class EmbeddedResource
    {
        internal static Image GetImage(string name, Assembly assembly)
        {
            return FenvaLio.SightMax.Resources.GetImageFromResource(name, assembly);
        }

        internal static Icon GetIcon(string name, Assembly assembly)
        {
            // The stream from the lookup is handed to Icon and is not disposed here.
            return new Icon(FenvaLio.SightMax.Resources.GetImageStreamFromResource(name, assembly));
        }
    }
}
