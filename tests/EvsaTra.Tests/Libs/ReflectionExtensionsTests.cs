/*
 * Checks that GetPropertyInfosCached caches its results per BindingFlags, so public and non-public
 * lookups on one type do not share a result.
 */
using System.Linq;
using System.Reflection;
using ZiP.Reflection.Extensions;
using Xunit;

namespace EvsaTra.Tests.Libs
{
    public class ReflectionExtensionsTests
    {
        private class Sample
        {
            public int Shown { get; set; }
            private int Hidden { get; set; }
        }

        [Fact]
        public void PropertyInfosCached_KeepsEachBindingFlagsApart()
        {
            // Without flags only the public property comes back, and the non-public call made
            // afterwards must not be answered from that cached list.
            Assert.Equal(new[] { "Shown" }, typeof(Sample).GetPropertyInfosCached().Select(p => p.Name));
            Assert.Equal(new[] { "Hidden" },
                typeof(Sample).GetPropertyInfosCached(BindingFlags.Instance | BindingFlags.NonPublic).Select(p => p.Name));
        }
    }
}
