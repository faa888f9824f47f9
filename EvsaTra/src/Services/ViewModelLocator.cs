/*
 * Each property asks the shared dependency container for its view model on every read, so XAML
 * bindings can reach them by property name; whether the same instance comes back each time depends
 * on how the container registered the type.
 */
using EvsaTra.Config;
using EvsaTra.ViewModels;
using EvsaTra.ViewModels.WebViews;

namespace EvsaTra.Services
{
    /// <summary>
    /// App.xaml's "Locator": hands the container's view models to the pages that bind them.
    /// </summary>
    public class ViewModelLocator
    {
        public AppShellViewModel ShellViewModel => DependencyConfig.Instance.GetInstance<AppShellViewModel>();

        public SensorsViewModel Sensors => DependencyConfig.Instance.GetInstance<SensorsViewModel>();

        public SensorDataViewModel SensorData => DependencyConfig.Instance.GetInstance<SensorDataViewModel>();

        public DashboardWebViewModel DashboardWeb => DependencyConfig.Instance.GetInstance<DashboardWebViewModel>();

        public TrainingWebViewModel TrainingWeb => DependencyConfig.Instance.GetInstance<TrainingWebViewModel>();

        public ActivitiesWebViewModel ActivitiesWeb => DependencyConfig.Instance.GetInstance<ActivitiesWebViewModel>();
    }
}
