using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using EvsaTra.Api;
using EvsaTra.Common.Mvvm;
using EvsaTra.Common.Options;
using EvsaTra.Resources;
using EvsaTra.ViewModels.FieldTesting;
using ZiP.App.Mvvm;
using ComponentType = EvsaTra.Api.ComponentType;

namespace EvsaTra.Views.FieldTesting
{
    public partial class FieldTestComponentPage : ContentPage
    {
        public FieldTestComponentPage()
        {
            InitializeComponent();
        }

        private DataTemplate CreateAttributeSummaryTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, "Attribute.Name");
                layout.Children.Add(nameLabel);

                layout.Children.Add(new Label { Text = ":" });

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, nameof(AttributeEditorViewModel.Value));
                layout.Children.Add(valueLabel);

                var unitLabel = new Label();
                unitLabel.SetBinding(Label.TextProperty, "Attribute.Unit");
                layout.Children.Add(unitLabel);

                return layout;
            });
        }

        private DataTemplate CreateAttributeEditorTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var nameLabel = new Label();
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumnSpan(nameLabel, 2);
                nameLabel.SetBinding(Label.TextProperty, "Attribute.Name");
                grid.Children.Add(nameLabel);

                var editor = new ComponentAttributeEditor();
                Grid.SetRow(editor, 1);
                Grid.SetColumn(editor, 0);
                editor.SetBinding(ComponentAttributeEditor.AttributeValueProperty, ".");
                grid.Children.Add(editor);

                var unitLabel = new Label();
                Grid.SetRow(unitLabel, 1);
                Grid.SetColumn(unitLabel, 1);
                unitLabel.Style = FindStyle("LabelKeyfigureMicro");
                unitLabel.SetBinding(Label.TextProperty, "Attribute.Unit");
                grid.Children.Add(unitLabel);

                return grid;
            });
        }

        private Style FindStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Style)value;
            }

            return (Style)Application.Current.Resources[key];
        }
    }
}
