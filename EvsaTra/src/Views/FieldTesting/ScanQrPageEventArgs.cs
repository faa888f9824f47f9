using System;
using EvsaTra.Api;

namespace EvsaTra.Views.FieldTesting
{
    /// <summary>
    /// The field test that the user scanned and joined on the <see cref="ScanQrPage" />.
    /// </summary>
    public class ScanQrPageEventArgs : EventArgs
    {
        public ScanQrPageEventArgs(FieldTestDto result)
        {
            Result = result;
        }

        public FieldTestDto Result { get; }
    }
}
