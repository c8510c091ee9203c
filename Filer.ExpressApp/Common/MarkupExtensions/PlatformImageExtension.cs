/*
 * Turns a bare image name set in XAML into the image path used on the running Xamarin.Forms
 * platform, with the untyped interface method forwarding to the typed ProvideValue.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Filer.ExpressApp.Common.MarkupExtensions
{
    [ContentProperty("PngImagePath")]
    public class PlatformImageExtension : IMarkupExtension<string>
    {
        public string PngImagePath { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            if (PngImagePath == null)
            {
                return null;
            }
            switch (Device.RuntimePlatform)
            {
                case "Android":
                    return PngImagePath;
                case "iOS":
                    return PngImagePath + ".png";
                case "UWP":
                    // UWP gets a folder path and an extension, so "logo" becomes
                    // Assests/Images/logo.png, while iOS gives logo.png and Android keeps logo.
                    return $"Assests/Images/{PngImagePath}.png";
            }
            // Platforms other than the three above get null, just as a null name does.
            return null;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
