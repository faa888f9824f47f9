/*
 * A class with only an empty parameterless constructor.
 */
using Newtonsoft.Json;
using EvsaTra.Config;
using Xamarin.Essentials;

namespace EvsaTra.Core
{
    public class ISensorService
    {
        public ISensorService()
        {
        }
    }
}
