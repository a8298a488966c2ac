/*
 * Maps a short image name to an embedded PNG resource and loads it through the shared loader.
 */
using System;
using System.Drawing;

internal class ImageCatalog
{
    public static Image GetImage(string name)
    {
        string resourceName = String.Format("ZalriLio.SQLCompare.UI.Images.{0}.png", name);
        return EmbeddedImageLoader.Instance().GetImage(resourceName);
    }
}
