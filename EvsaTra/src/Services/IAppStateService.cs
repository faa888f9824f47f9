/*
 * Holds the shared IAppState and offers setters for user info, selected equipment and field test,
 * an AppStateChanged event, and an asynchronous refresh that yields a bool.
 */
using EvsaTra.Api;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Models;
using System;
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public interface IAppStateService
    {
        IAppState AppState { get; }

        void SetUserInfo(UserInfoDto userInfo);

        event EventHandler<AppStateChangedEventArgs> AppStateChanged;

        void SetSelectedEquipment(global::EvsaTra.Common.Persistence.Model.Equipment equipment);

        void SetFieldTest(FieldTestDto fieldTest);

        Task<bool> RefreshAsync(bool force = true);
    }
}
