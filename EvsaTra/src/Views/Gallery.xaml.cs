/*
 * Shows a set of images as a full-screen, swipeable carousel. Each item wraps a downsampled cached
 * image in a pinch-zoom container. A back button sits over the top-left corner and pops the page
 * off the modal stack. The page also has its own handlers that scale and translate its whole
 * Content, and it resets that transform whenever the carousel position changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace EvsaTra.Views
{
    public class Gallery : ContentPage
    {
        /// <summary>
        /// currentScale carries over from one pinch to the next, while startScale is the Content
        /// scale captured when a pinch starts; xOffset and yOffset hold the translation left by the
        /// last completed pinch.
        /// </summary>
        private double currentScale = 1;
        private double startScale = 1;
        private double xOffset;
        private double yOffset;


        public Gallery(ICollection<GalleryImage> images)
        {
            // Hides the Shell tab bar while this page is shown.
            Shell.SetTabBarIsVisible(this, false);

            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += TapGesture_Tapped;
            tapGesture.NumberOfTapsRequired = 2;

            var carousel = new CarouselView()
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var image = new CachedImage();

                    // Binds by property name, so each item is expected to expose Path, as
                    // GalleryImage does.
                    image.SetBinding( CachedImage.SourceProperty, "Path");
                    // Decoding at view size instead of full resolution keeps memory low when
                    // images are large.
                    image.BitmapOptimizations = true;
                    image.DownsampleToViewSize = true;

                    // Zoom inside a single item is handled by this per-item container.
                    return new Xamarin.Forms.PinchZoomImage.PinchZoom()
                    {
                        Content = image
                    };
                })
            };

            var layout = new Grid();
            layout.Children.Add(carousel);

            // The icon comes from the font family stored under the "FontMaterial" application
            // resource, drawn white on a transparent 60x60 button.
            var backButton = new Button
            {
                WidthRequest = 60, HeightRequest = 60, CornerRadius = 25, Background = Brush.Transparent,
                ImageSource = new FontImageSource()
                {
                    Color = Color.White,
                    FontFamily = GetResourceValue<string>("FontMaterial"),
                    Glyph = "\ue5c4",
                    Size = 25
                }
            };

            backButton.Released += BackButton_Released;
            carousel.Position = 0;
            // Added after the carousel so it sits above it in the same Grid cell; the Start
            // options below pin it to the top-left.
            layout.Children.Add(backButton);

            backButton.VerticalOptions = LayoutOptions.Start;
            backButton.HorizontalOptions = LayoutOptions.Start;

            Content = layout;

            // Subscribed before ItemsSource is set, and the images are copied into a new list at
            // that point.
            carousel.PositionChanged += OnPositionChanged;

            carousel.ItemsSource = images.ToList();
        }

        private void BackButton_Released(object sender, System.EventArgs e)
        {
            // Assumes the page was pushed modally on the current Shell's navigation stack.
            Shell.Current.Navigation.PopModalAsync();

        }

        /// <summary>
        /// If the key is missing, value stays null, so a reference-type T comes back null and a
        /// value-type T throws on the cast.
        /// </summary>
        private static T GetResourceValue<T>(string keyName)
        {
            Application.Current.Resources.TryGetValue(keyName, out var value);

            return (T) value;
        }

        private void TapGesture_Tapped(object sender, System.EventArgs e)
        {
            // Each double tap adds 0.25 to the scale, e.g. 1 → 1.25 → 1.5, until ResetTransforms
            // sets it back to 1.
            Content.Scale += .25;
        }

        private void OnPositionChanged(object sender, PositionChangedEventArgs e)
        {
            ResetTransforms();
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            // Anchoring at the top-left corner lets the translation math below measure from that
            // corner.
            if (e.Status == GestureStatus.Started)
            {
                startScale = Content.Scale;
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }

            if (e.Status == GestureStatus.Running)
            {
                // e.Scale is the change since the last update, so it is accumulated; e.g.
                // startScale 1 and e.Scale 1.1 add 0.1, and the result never drops below 1.
                currentScale += (e.Scale - 1) * startScale;
                currentScale = Math.Max(1, currentScale);

                // Turns the pinch origin, given as a fraction of the page, into a fraction of the
                // scaled content by removing the current position and offset.
                var renderedX = Content.X + xOffset;
                var deltaX = renderedX / Width;
                var deltaWidth = Width / (Content.Width * startScale);
                var originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                var renderedY = Content.Y + yOffset;
                var deltaY = renderedY / Height;
                var deltaHeight = Height / (Content.Height * startScale);
                var originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Moves the content so the point under the fingers stays in place as the scale
                // grows.
                var targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                var targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Keeps the edges on screen: at width 400 and scale 2, TranslationX is held within
                // [-400, 0].
                Content.TranslationX =
                    targetX.Clamp(-Content.Width * (currentScale - 1), 0);
                Content.TranslationY =
                    targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                Content.Scale = currentScale;
            }

            if (e.Status == GestureStatus.Completed)
            {
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }

        /// <summary>
        /// Returns Content to scale 1 with no translation.
        /// </summary>
        private void ResetTransforms()
        {
            Content.TranslationX = 0;
            Content.TranslationY = 0;

            Content.Scale = 1;
        }
    }


    /// <summary>
    /// One carousel item; Path feeds the image source binding.
    /// </summary>
    public class GalleryImage
    {
        public string Path { get; set; }
        public string Title { get; set; }
    }
}
