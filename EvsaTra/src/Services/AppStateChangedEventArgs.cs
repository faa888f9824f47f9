/*
 * Carries no data; handlers only learn that the app state changed.
 */
using System;

namespace EvsaTra.Services
{
    public class AppStateChangedEventArgs : EventArgs
    {
    }
}
