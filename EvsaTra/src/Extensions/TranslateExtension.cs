/*
 * XAML markup extension that resolves its Text key through TranslateExtensions.Translate, using
 * the app's resource manager and current culture. The non-generic ProvideValue forwards to the
 * typed one, so both XAML entry points return the same string.
 */
using System;
using Xamarin.CommunityToolkit.ObjectModel;

using EvsaTra.Core;
using EvsaTra.Resources;

using GalaSoft.MvvmLight.Command;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Extensions
{
    public class TranslateExtension : IMarkupExtension<string>
    {
        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return TranslateExtensions.Translate(Text, AppResources.ResourceManager, AppResources.Culture);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
