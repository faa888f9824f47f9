/*
 * Holds user info, profile picture, selected equipment, selected field test and cookies in one
 * mutable object that notifies listeners when properties change.
 */
using System;
using System.ComponentModel;
using EvsaTra.Api;
using EvsaTra.Common.Persistence.Model;
using PropertyChanged;

namespace EvsaTra.Models
{
    /// <summary>
    /// At build time the PropertyChanged weaver makes every property setter raise PropertyChanged.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class AppState : IAppState, INotifyPropertyChanged
    {
        public UserInfoDto UserInfo { get; set; }
        public Uri ProfilePictureUri { get; set; }
        public Equipment SelectedEquipment { get; set; }
        public FieldTestDto SelectedFieldTest { get; set; }
        public string[] Cookies { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
