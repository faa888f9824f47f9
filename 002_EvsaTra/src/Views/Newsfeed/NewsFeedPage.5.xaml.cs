using EvsaTra.Api.Models.Feed;
using EvsaTra.ViewModels.Newsfeed;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace EvsaTra.Views.Newsfeed
{
    public partial class NewsFeedPage : MvvmContentPage<NewsfeedViewModel>
    {
        object LoadDataTemplate()
        {
            var mediaImage = new CachedImage
            {
                HeightRequest = 50,
                FadeAnimationForCachedImages = true,
                DownsampleToViewSize = true,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(0, 0, -15, 0)
            };
            mediaImage.SetBinding(CachedImage.SourceProperty, new Binding(nameof(FeedMediaItem.RelUrl), converter: FindUriConverter()));
            mediaImage.Transformations.Add(new CircleTransformation
            {
                BorderSize = 1,
                BorderHexColor = "#333333"
            });
            return mediaImage;
        }

        IValueConverter FindUriConverter()
        {
            if (Resources != null && Resources.TryGetValue("UriConverter", out var pageConverter))
                return pageConverter as IValueConverter;

            object appConverter = null;
            Application.Current?.Resources?.TryGetValue("UriConverter", out appConverter);
            return appConverter as IValueConverter;
        }
    }
}
