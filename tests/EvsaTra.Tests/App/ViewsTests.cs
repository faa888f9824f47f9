/*
 * Exercises shared Xamarin.Forms views on the app host: the column layout's argument check,
 * preview map redraws, the view-model hook of MvvmContentPage, the keyfigure grid's sensor
 * tracking and picker list, and ValidateControl's error label. Each AppHost.Run returns the values
 * to assert on. Objects built in one run are used again in later runs of the same test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvsaTra.Common;
using EvsaTra.Core;
using EvsaTra.Core.Models;
using EvsaTra.Map;
using EvsaTra.ViewModels.Settings;
using EvsaTra.Views;
using EvsaTra.Views.Shared;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class ViewsTests
    {
        [Fact]
        public async Task ColumnLayoutRefusesZeroColumnsAndKeepsArranging()
        {
            var second = await AppHost.Run(() =>
            {
                // IsPlatformEnabled is set on the layout and its children so that they take part
                // in measure and layout without a platform renderer.
                var layout = new ColumnLayout { Children = { new BoxView { IsPlatformEnabled = true }, new BoxView { IsPlatformEnabled = true } }, IsPlatformEnabled = true };
                // The rejected value must leave the earlier column count in effect, and the
                // measure and layout that follow show the layout still places its children.
                Assert.Throws<ArgumentException>(() => layout.Columns = 0);
                layout.Measure(320, 400);
                layout.Layout(new Rectangle(0, 0, 320, 400));
                return layout.Children[1].Bounds.X;
            });
            Assert.Equal(162.5, second);
        }

        [Fact]
        public async Task PreviewMapRedrawsRouteInNewColourWithItsMarkers()
        {
            var (color, markers) = await AppHost.Run(() =>
            {
                var map = new GenericPreviewMap { Positions = new[] { new Position(47, 11), new Position(47.02, 11) } };
                // The colour is set after Positions, so the route already drawn must be replaced
                // by a single red polyline and not joined by a second one.
                map.StrokeColor = Color.Red;
                return (map.MapElements.OfType<Polyline>().Single().StrokeColor, map.DistanceMarkers.Count);
            });
            Assert.Equal((Color.Red, 1), (color, markers));
        }

        /// <summary>
        /// Counts OnViewModelChanged calls so the test can see how often the page reports a new
        /// view model.
        /// </summary>
        private class CountingPage : MvvmContentPage<SettingsViewModel>
        {
            public int Changes;

            protected override void OnViewModelChanged(SettingsViewModel old, SettingsViewModel newV) => Changes++;
        }

        [Fact]
        public async Task PageHookRunsOncePerViewModelChange()
        {
            var counts = await AppHost.Run(() =>
            {
                var page = new CountingPage();
                var first = page.Changes;
                page.BindingContext = null;
                return (first, page.Changes);
            });
            // One call comes from constructing the page and a second from clearing its binding
            // context.
            Assert.Equal((1, 2), counts);
        }

        [Fact]
        public async Task KeyfigureTileFollowsSensorAlreadyInListAndNullSelectionClosesList()
        {
            var (grid, tile, sensor) = await AppHost.Run(() =>
            {
                var grid = new KeyfigureGridView();
                var tile = RecordingsTests.Tree(grid).OfType<KeyfigureView>().First();
                // The tile's type is set before the sensor list is assigned, and the tile must
                // still link to the heart-rate sensor in that list.
                tile.KeyfigureType = KeyfigureType.CurrentHeartrate;
                var sensor = new BleSensor { Id = "views-hr", Type = SensorDataType.BleHeartrate, IsActivated = true };
                grid.Sensors = new ObservableCollection<SensorBase> { sensor };
                return (grid, tile, sensor);
            });
            // An activated sensor that is not yet connected counts as inactive, and connecting the
            // same sensor object must flip the tile without a new list.
            Assert.False(tile.IsUnderlyingSourceActive);
            Assert.True(await AppHost.Run(() => { sensor.IsConnected = true; return tile.IsUnderlyingSourceActive; }));

            // The picker list is the Grid that holds the keyfigure CollectionView, and its
            // visibility is what tapping and selecting change.
            var list = await AppHost.Run(() => RecordingsTests.Tree(grid).OfType<CollectionView>().Single().Parent as Grid);
            await AppHost.Run(() => { grid.TapCommand.Execute(tile); return true; });
            Assert.True(await AppHost.Run(() => list.IsVisible));
            await AppHost.Run(() => { grid.KeyfigureSelected.Execute(null); return true; });
            // Hiding is awaited with Until instead of being read once, because the list may close
            // after the command returns.
            await AppHost.Until(() => !list.IsVisible);
        }

        /// <summary>
        /// Minimal INotifyDataErrorInfo holding one message per property, so the test can set and
        /// clear errors one property at a time.
        /// </summary>
        private class Errors : INotifyDataErrorInfo
        {
            private readonly Dictionary<string, string> errors = new Dictionary<string, string>();

            public bool HasErrors => errors.Count > 0;

            public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

            public IEnumerable GetErrors(string propertyName) => errors.Where(e => e.Key == propertyName).Select(e => e.Value).ToList();

            public void Set(string property, string error)
            {
                // A null error removes the entry, and ErrorsChanged is raised in both cases and
                // names only that property.
                if (error == null) errors.Remove(property);
                else errors[property] = error;
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property));
            }
        }

        [Fact]
        public async Task ValidationMessageHidesWhenItsErrorsClearWhileOthersRemain()
        {
            var shown = await AppHost.Run(() =>
            {
                var errors = new Errors();
                var control = new ValidateControl { Path = "Email", BindingContext = errors };
                var label = RecordingsTests.Tree(control).OfType<Label>().Single();
                errors.Set("Email", "bad e-mail");
                // The Password error keeps HasErrors true after the Email error is cleared, so the
                // label must follow the errors for its own Path and not HasErrors.
                errors.Set("Password", "too short");
                var before = label.IsVisible;
                errors.Set("Email", null);
                return (before, label.IsVisible);
            });
            Assert.Equal((true, false), shown);
        }
    }
}
