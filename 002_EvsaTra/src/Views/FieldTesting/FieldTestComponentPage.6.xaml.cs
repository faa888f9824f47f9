using System.Collections.Generic;
using EvsaTra.Resources;
using Xamarin.Forms;

namespace EvsaTra.Views.FieldTesting {
	public partial class FieldTestComponentPage : ContentPage {

		private sealed partial class CommentTemplate {

			internal object LoadDataTemplate() {
				var frame = new Frame();
				frame.BackgroundColor = (Color)FindResource("BackgroundLevel1");
				frame.SetValue(Layout.PaddingProperty, new Thickness(5.0));
				frame.SetValue(View.MarginProperty, new Thickness(0.0));

				var stack = new StackLayout();
				stack.SetValue(StackLayout.OrientationProperty, StackOrientation.Vertical);

				var formattedText = new FormattedString();

				var firstNameSpan = new Span();
				firstNameSpan.SetBinding(Span.TextProperty, new Binding("FirstName"));
				formattedText.Spans.Add(firstNameSpan);

				var firstSeparator = new Span();
				firstSeparator.SetValue(Span.TextProperty, " ");
				formattedText.Spans.Add(firstSeparator);

				var lastNameSpan = new Span();
				lastNameSpan.SetBinding(Span.TextProperty, new Binding("LastName"));
				formattedText.Spans.Add(lastNameSpan);

				var secondSeparator = new Span();
				secondSeparator.SetValue(Span.TextProperty, " ");
				formattedText.Spans.Add(secondSeparator);

				var dateSpan = new Span();
				dateSpan.SetValue(Span.FontSizeProperty, 12.0);
				dateSpan.TextColor = (Color)FindResource("TextLight");
				dateSpan.SetBinding(Span.TextProperty, new Binding("Indate", stringFormat: "{0:dd.MM.yy HH:mm}"));
				formattedText.Spans.Add(dateSpan);

				var headerLabel = new Label();
				headerLabel.SetValue(Label.FormattedTextProperty, formattedText);
				stack.Children.Add(headerLabel);

				var textLabel = new Label();
				textLabel.SetBinding(Label.TextProperty, new Binding("Text"));
				stack.Children.Add(textLabel);

				frame.SetValue(ContentView.ContentProperty, stack);
				return frame;
			}

			private object FindResource(string key) {
				if (parentValues != null) {
					foreach (var parent in parentValues) {
						if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
							return value;
					}
				}
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
					return appValue;
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}

		private sealed class EmptyMediaTemplate {

			internal object[] parentValues;

			internal FieldTestComponentPage root;

			internal object LoadDataTemplate() {
				var label = new Label();
				label.SetValue(Label.TextProperty, AppResources.RecordingDetailMediaEmptyView);
				return label;
			}
		}

		private sealed partial class MediaItemTemplate {

			internal object[] parentValues;

			internal FieldTestComponentPage root;
		}
	}
}
