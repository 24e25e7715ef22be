/*
 * Tests that saving and loading scales round-trips every field, that adding the same instance
 * twice keeps one entry, and that loading with no saved file leaves an empty list. Each test
 * starts from a deleted config file and a fresh static list.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SYVELIN.Tests
{
    // The list is static and config.xml is shared, so every case of the class lives here and runs in turn.
    public class DalbebexScaleClassTests
    {
        /// <summary>
        /// The file that Guardar is expected to create in the startup folder.
        /// </summary>
        static readonly string ConfigFile = Path.Combine(Application.StartupPath, "config.xml");

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every case.
        /// </summary>
        public DalbebexScaleClassTests()
        {
            // File.Delete does not throw when the file is already missing.
            File.Delete(ConfigFile);
            DalbebexScaleClass.LstScales = new List<DalbebexScaleClass>();
        }

        /// <summary>
        /// Sets all nine fields, so a field dropped by Guardar or Cargar fails the round trip.
        /// </summary>
        static DalbebexScaleClass Scale(string name, int master, string ip, int tx, int rx, int model)
        {
            return new DalbebexScaleClass(master, ip, tx, rx, model)
            {
                NameScale = name, LogsPath = "logs/" + name, IPPC = "127.0.0.1", StrIcon = name + ".png"
            };
        }

        [Fact]
        public void SavedScalesLoadBackWithAllTheirFields()
        {
            DalbebexScaleClass.AddScale(Scale("Carne", 1, "127.0.0.2", 4000, 4001, 3));
            DalbebexScaleClass.AddScale(Scale("Pescado", 2, "127.0.0.3", 5000, 5001, 7));
            DalbebexScaleClass.Guardar();
            Assert.True(File.Exists(ConfigFile));

            // Emptying the list first proves that the asserted scales come from the file and not
            // from memory.
            DalbebexScaleClass.LstScales = new List<DalbebexScaleClass>();
            DalbebexScaleClass.Cargar();

            // Assert.Collection also checks the count and the order of the loaded scales.
            Assert.Collection(DalbebexScaleClass.LstScales,
                s =>
                {
                    // The object arrays are compared element by element, so ints and strings are
                    // checked together.
                    Assert.Equal(new object[] { "Carne", 1, "127.0.0.2", 4000, 4001, 3, "logs/Carne", "127.0.0.1", "Carne.png" },
                        new object[] { s.NameScale, s.MasterAddress, s.IpAddress, s.TxPort, s.RxPort, s.Model, s.LogsPath, s.IPPC, s.StrIcon });
                },
                s =>
                {
                    Assert.Equal(new object[] { "Pescado", 2, "127.0.0.3", 5000, 5001, 7, "logs/Pescado", "127.0.0.1", "Pescado.png" },
                        new object[] { s.NameScale, s.MasterAddress, s.IpAddress, s.TxPort, s.RxPort, s.Model, s.LogsPath, s.IPPC, s.StrIcon });
                });
        }

        [Fact]
        public void TheSameInstanceAddedTwiceIsKeptOnce()
        {
            var scale = Scale("Fruta", 3, "127.0.0.4", 6000, 6001, 1);
            DalbebexScaleClass.AddScale(scale);
            // The second add of the same reference must not create a second entry.
            DalbebexScaleClass.AddScale(scale);
            Assert.Single(DalbebexScaleClass.LstScales);
        }

        [Fact]
        public void LoadingWithNoSavedFileGivesAnEmptyList()
        {
            // This scale is in memory only, so Cargar must replace the list rather than append to
            // it.
            DalbebexScaleClass.AddScale(Scale("Fruta", 3, "127.0.0.4", 6000, 6001, 1));
            DalbebexScaleClass.Cargar();
            Assert.Empty(DalbebexScaleClass.LstScales);
        }
    }
}
