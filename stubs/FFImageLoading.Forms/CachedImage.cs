// Stand-in for the FFImageLoading.Forms package: an image view that keeps its source and settings;
// nothing is loaded or drawn.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Aspect Aspect { get; set; }
        public bool DownsampleToViewSize { get; set; }
        public bool BitmapOptimizations { get; set; }
        public bool FadeAnimationForCachedImages { get; set; }
        public LoadingPriority LoadingPriority { get; set; }
        public int RetryCount { get; set; }
        public List<ITransformation> Transformations { get; } = new List<ITransformation>();
    }
}
