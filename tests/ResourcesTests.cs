/*
 * Reads the generated resource classes by reflection, so an entry added, removed or left blank
 * changes the counts or fails the emptiness check. It checks both fiscal message sets and the
 * application images.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using SYVELIN.Properties;
using SYVELIN.Traducciones;
using Xunit;

namespace SYVELIN.Tests
{
    public class ResourcesTests
    {
        static PropertyInfo[] Entries(Type type, Type valueType)
        {
            // Generated resource properties are internal static, so NonPublic is needed to find
            // them.
            return type.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == valueType).ToArray();
        }

        [Fact]
        public void EveryFiscalMessageHasTextInBothLanguages()
        {
            var spanish = Entries(typeof(MensajesFiscal), typeof(string));
            var german = Entries(typeof(MensajesFiscalAlemania), typeof(string));
            // Equal fixed counts catch a message that exists in only one language.
            Assert.Equal(77, spanish.Length);
            Assert.Equal(77, german.Length);
            foreach (var property in spanish.Concat(german))
                Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), property.DeclaringType.Name + "." + property.Name);

            // A spot check that each class returns its own language.
            Assert.Equal("Cancelar", MensajesFiscal._Cancel);
            Assert.Equal("Abbrechen", MensajesFiscalAlemania._Cancel);
        }

        [Fact]
        public void EveryApplicationImageIsABitmap()
        {
            var images = Entries(typeof(Resources), typeof(Bitmap));
            // Fixes the number of image resources at 12.
            Assert.Equal(12, images.Length);
            foreach (var property in images)
                Assert.IsType<Bitmap>(property.GetValue(null));
        }
    }
}
