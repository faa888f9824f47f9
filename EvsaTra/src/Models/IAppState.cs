/*
 * Read-only view of the session state: user info, cookies, selected field test, profile picture
 * address and selected equipment. It has no setters and reports changes through
 * INotifyPropertyChanged.
 */
using EvsaTra.Api;
using EvsaTra.Common.Persistence.Model;
using System;
using System.ComponentModel;

namespace EvsaTra.Models
{
    public interface IAppState : INotifyPropertyChanged
    {
        /// <summary>
        /// Information about current User.
        /// </summary>
        UserInfoDto UserInfo { get; }

        string[] Cookies { get; }

        FieldTestDto SelectedFieldTest { get; }

        Uri ProfilePictureUri { get; }

        /// <summary>
        /// Current Equipment.
        /// </summary>
        Equipment SelectedEquipment { get; }
    }
}
