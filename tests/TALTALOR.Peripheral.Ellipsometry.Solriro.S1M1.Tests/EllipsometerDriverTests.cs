/*
 * Drives EllipsometerDriver through its interface, with a new driver and temporary folder for each
 * test: the constructor sets a measure time of 100, selects measure type 1 and initializes, and
 * Dispose terminates and deletes the folder. Several tests write FilmProfile as a recipe, run it
 * and call GetMeasurementSpectrum before reading spectra, fits or calibrations, so those reads
 * depend on that order. Array results come back through a ref to element 0 of a buffer the caller
 * sizes, and text comes back as zero-padded UTF-8 bytes that Text trims. Failures are checked
 * either as a returned ErrorHandlingCodes value or as a DeviceException carrying it, and
 * CaptureLog reads the logged message and alarm line.
 */
using Xunit;

// The instrument's state is one per process, and the log is the console's error stream.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using TALTALOR.Common.Base;
    using TALTALOR.Common.Equipment;
    using TALTALOR.Common.ErrorHandling;

    /// <summary>
    /// The jobs of EllipsometerDriver, on the stand-ins of the instrument's libraries.
    /// </summary>
    public class EllipsometerDriverTests : IDisposable
    {
        /// <summary>
        /// The first line is the ambient and the last the substrate; each line between is a layer
        /// given as name, thickness, n and k. The indexed accessors count layers from the substrate
        /// up, so index 0 is Si3N4 (60, 2.02, 0.001) and index 1 is SiO2 (120, 1.46, 0).
        /// </summary>
        private const string FilmProfile = "Air\nSiO2 120 1.46 0\nSi3N4 60 2.02 0.001\nSi\n";
        /// <summary>
        /// Each test gets its own folder because xUnit builds a new class instance per test, and
        /// Dispose deletes it recursively.
        /// </summary>
        private readonly string mFolder = Directory.CreateTempSubdirectory("S1M1").FullName;
        private readonly EllipsometerDriverInterface mDriver = new EllipsometerDriver();

        public EllipsometerDriverTests()
        {
            // This is the baseline time that intensity ratios are measured against; it is read
            // when the driver initializes, so it is set before the call below.
            mDriver.DefaultMeasureTime = 100;
            Assert.Equal(0, mDriver.EllipsometerSetMeasureType(1));
            Assert.Equal(0, mDriver.EllipsometerInitializeSuper());
        }

        public void Dispose()
        {
            // The result is not asserted, because some tests have already terminated the driver by
            // the time teardown runs.
            mDriver.EllipsometerTerminateSuper();
            Directory.Delete(mFolder, true);
        }

        [Fact]
        public void StartsAndStopsTheInstrument()
        {
            double first = 0, second = 0;
            // The probe and the first intensity reading happen inside a server connection, and the
            // connection is closed before reinitializing.
            mDriver.ConnectServer();
            Assert.Equal(0, mDriver.EllipsometerInstallProbeSuper(true));
            Assert.Equal(0, mDriver.EllipsometerGetAverageIntensitySuper(ref first));
            Assert.Equal(0, mDriver.EllipsometerTerminateSuper());
            mDriver.DisconnectServer();

            // The new time only takes effect through the initialize that follows, which doubles
            // the light. For example, a first reading of 1000 must give a second of 2000 to six
            // places.
            mDriver.DefaultMeasureTime = 200;
            Assert.Equal(0, mDriver.EllipsometerInitializeSuper());
            Assert.Equal(0, mDriver.EllipsometerGetAverageIntensitySuper(ref second));
            Assert.Equal(2 * first, second, 6);
        }

        [Fact]
        public void AcquisitionSettingsSetTheLight()
        {
            double before = 0, after = 0;
            Assert.Equal(0, mDriver.EllipsometerGetAverageIntensitySuper(ref before));
            // Halving the time from 100 to 50 alone gives a factor of 1/2. The filter level and
            // trigger settings together must bring the total to the 1/8 asserted below.
            Assert.Equal(0, mDriver.SetMeasureTime(50));
            Assert.Equal(0, mDriver.SetFliterControlLevel(1, 2));
            Assert.Equal(0, mDriver.SetTriggerMode(true));
            Assert.Equal(2, mDriver.GetFliterControlLevel(1));
            // Filter 0 was never set, so it reads 0; setting filter 1 leaves the other filter
            // untouched.
            Assert.Equal(0, mDriver.GetFliterControlLevel(0));
            Assert.Equal(0, mDriver.EllipsometerGetAverageIntensitySuper(ref after));
            Assert.Equal(before / 8, after, 6);
        }

        [Fact]
        public void FilmThicknessCalibrationReadsItsConfiguration()
        {
            var profile = WriteFile("standard-{100nm}.txt", "Air\nSiO2 100 1.46 0\nSi\n");
            // Both keys are read from Configuration.txt in the working directory. The finally
            // block deletes the file so that it cannot affect later tests.
            File.WriteAllText("Configuration.txt", "ECS.SE.SRCalibrationSample.SRStandardSample.nm = 100\n" +
                "ECS.SE.SRCalibrationSample.SRStandardSample.ProfilePath = " + profile + "\n");
            try
            {
                // The dark calibration runs before the standard-sample calibration.
                Assert.Equal(0, mDriver.FilmThicknessDarkSampleCalibrationSuper());
                var log = CaptureLog(() => Assert.Equal(0, mDriver.FilmThicknessStandardSampleCalibrationSuper()));
                // The path goes in as a format argument, not as the format string, so the braces
                // in its file name are not parsed.
                Assert.Contains(string.Format("SR Standard Sample Thickness:100 Profile:{0}", profile), log);
                Assert.Equal(0, mDriver.MeasureStandardSample(100));
            }
            finally
            {
                File.Delete("Configuration.txt");
            }
        }

        [Fact]
        public void SystemCalibrationsGiveTheirMse()
        {
            double incidentAngleMse = 0, systemMse = 0;
            RunFilmRecipe();
            Assert.Equal(0, mDriver.GetMeasurementSpectrum());
            Assert.Equal(0, mDriver.FilmThicknessDarkSampleCalibrationSuper());
            Assert.Equal(0, mDriver.EllipsometerCalibrationIncidentAngleSuper(ref incidentAngleMse));
            Assert.Equal(0, mDriver.EllipsometerSystemCalibrationSuper(ref systemMse));
            // This MSE is returned as text. Its value must be twice the system MSE and equal to
            // the incident-angle MSE; for example, a system MSE of 0.3 gives 0.6 for both.
            var singleRotateMse = double.Parse(mDriver.SingleRotate_SystemCalibration());
            Assert.True(systemMse > 0);
            Assert.Equal(2 * systemMse, singleRotateMse, 6);
            Assert.Equal(singleRotateMse, incidentAngleMse, 6);
        }

        [Fact]
        public void SpectraAreMeasuredShownAndSaved()
        {
            int pixels = 0, size = 0;
            // The pixel count sizes every array; each call below fills that many values from the
            // element passed by ref.
            Assert.Equal(0, mDriver.EllipsometerGetWavePixelSizeSuper(ref pixels));
            float[] wavelength = new float[pixels], intensity = new float[pixels];
            double[] psi = new double[pixels], delta = new double[pixels], reflectivity = new double[pixels];
            // The wavelength and live spectrum are read before any recipe runs, so they do not
            // depend on a measurement.
            Assert.Equal(0, mDriver.EllipsometerGetWavelengthSuper(ref wavelength[0]));
            Assert.Equal(0, mDriver.EllipsometerGetRealTimeSpectrumSuper(ref intensity[0]));
            Assert.True(wavelength[0] < wavelength[pixels - 1]);
            Assert.True(intensity.Min() > 0);

            RunFilmRecipe();
            Assert.Equal(0, mDriver.GetMeasurementSpectrum());
            // The measured spectrum can only be read after the recipe has run and
            // GetMeasurementSpectrum has been called.
            Assert.Equal(0, mDriver.EllipsometerGetMeasurementSpectrumSuper(ref psi[0], ref delta[0], ref reflectivity[0]));
            Assert.True(psi.Max() - psi.Min() > 1);
            Assert.All(reflectivity, value => Assert.InRange(value, 0, 1));

            byte[] xName = new byte[64], yNames = new byte[256], yLineTypes = new byte[64], yValueAxis = new byte[64], yValueSize = new byte[64];
            // yValues is four times the size of xValues (4 × 2050 = 8200), which leaves room for
            // the four curves named in yNames.
            float[] xValues = new float[2050], yValues = new float[8200];
            // The curves lie end to end in yValues: psi fills [0, size), delta fills [size,
            // 2·size), and so on.
            Assert.Equal(0, mDriver.EllipsometerGetAllSpectrum(ref size, ref xName[0], ref xValues, ref yNames[0], ref yLineTypes[0], ref yValueAxis[0], ref yValueSize[0], ref yValues));
            Assert.Equal(pixels, size);
            Assert.Equal("psi;delta;model-psi;model-delta;", Text(yNames));
            Assert.Equal(wavelength, xValues.Take(size));
            Assert.Equal(psi.Select(value => (float)value), yValues.Take(size));
            Assert.Equal(delta.Select(value => (float)value), yValues.Skip(size).Take(size));

            var file = Path.Combine(mFolder, "film.sme");
            // The file starts with the Rotation and GOF headers. The pixels + 1 lines that follow
            // make up the total of pixels + 3.
            Assert.Equal(0, mDriver.SaveSpectrumFile(12.5, 0.99, file));
            var lines = File.ReadAllLines(file);
            Assert.Equal(new[] { "Rotation=12.5", "GOF=0.99" }, lines.Take(2));
            Assert.Equal(pixels + 3, lines.Length);
        }

        [Fact]
        public void AlignmentFollowsTheLightAndKeepsTheMeasurement()
        {
            double average = 0;
            RunFilmRecipe();
            Assert.Equal(0, mDriver.GetMeasurementSpectrum());
            Assert.Equal(0, mDriver.EllipsometerGetAverageIntensitySuper(ref average));
            // GetAlign(false) reports the current average intensity as text.
            Assert.Equal(average, double.Parse(mDriver.GetAlign(false)), 6);
            Assert.True(mDriver.GetOptimizeIntensity() > average);

            Assert.Equal(0, mDriver.SetMeasureTime(300));
            // GetAlign(true) still returns the earlier reading after the time is tripled, while
            // GetAlign(false) takes a new one: a time of 300 instead of 100 gives 3 × average.
            Assert.Equal(average, double.Parse(mDriver.GetAlign(true)), 6);
            Assert.Equal(3 * average, double.Parse(mDriver.GetAlign(false)), 6);
        }

        [Fact]
        public void FocusFitFindsTheCentreOfTheScan()
        {
            // The scan runs in 21 steps of 0.05 from 14.5 to 15.5. The Gaussian centre of 15.02
            // lies between the samples at 15.00 and 15.05, so the fit must find it by
            // interpolation rather than by taking the highest sample.
            var z = Enumerable.Range(0, 21).Select(i => 14.5 + 0.05 * i).ToArray();
            var counts = z.Select(x => 21000 * Math.Exp(-Math.Pow(x - 15.02, 2) / (2 * 0.15 * 0.15))).ToArray();
            Assert.Equal(15.02, double.Parse(mDriver.LMGaussianCalc(z, counts, z.Length)), 6);
        }

        [Fact]
        public void RecipesAreListedAndRun()
        {
            // The recipe folder is relative to the working directory, and ListRecipes lists .SE
            // files but not .CDSE files.
            var recipeFolder = Directory.CreateDirectory(@".\SE\Rcp").FullName;
            File.WriteAllText(Path.Combine(recipeFolder, "film.SE"), FilmProfile);
            File.WriteAllText(Path.Combine(recipeFolder, "grating.CDSE"), FilmProfile);
            var name = new byte[260];

            var recipes = mDriver.ListRecipes();
            Assert.Contains("film.SE", recipes);
            Assert.DoesNotContain("grating.CDSE", recipes);

            // A bare recipe name is found in that folder. The sample profile then reports the
            // name, and the status is Stopped once the run has finished.
            mDriver.LoadRecipe("film.SE");
            Assert.Equal(0, mDriver.RunRecipe("film.SE"));
            Assert.Equal(0, mDriver.DataAnalysisGetSampleProfileSuper(ref name[0]));
            Assert.Equal("film.SE", Text(name));
            Assert.Equal(SEState.Stopped, mDriver.Status());
        }

        [Fact]
        public void FilmAnalysisFitsTheMeasuredLayers()
        {
            int layers = 0;
            double thickness = 0, value = 0, mse = -1, gof = -1;
            bool enabled = false;
            byte[] material = new byte[64], substrate = new byte[64], ambient = new byte[64], report = new byte[512];
            RunFilmRecipe();
            Assert.Equal(0, mDriver.GetMeasurementSpectrum());
            Assert.Equal(0, mDriver.BeginGetSimulate(1, 0));

            // The text is a list of numbers separated by '=', here 1=0=2=120=60: two leading
            // fields, then the layer count, then the thicknesses in the order the profile lists
            // them, top down.
            var result = mDriver.GetSampleThickness().Split('=').Select(double.Parse).ToArray();
            Assert.Equal(1, result[0], 6);
            Assert.Equal(0, result[1], 6);
            Assert.Equal(new double[] { 2, 120, 60 }, result.Skip(2).Select(x => Math.Round(x, 6)));

            // These accessors count from the substrate, so layer 0 has a thickness of 60 (Si3N4)
            // and layer 1 is made of SiO2.
            Assert.Equal(0, mDriver.DataAnalysisGetSampleLayersSuper(ref layers));
            Assert.Equal(0, mDriver.DataAnalysisGetSampleLayerThicknessSuper(0, ref thickness));
            Assert.Equal(0, mDriver.DataAnalysisGetSampleLayerMaterialSuper(1, ref material[0]));
            Assert.Equal(0, mDriver.DataAnalysisGetSampleSubstrateMaterialSuper(ref substrate[0]));
            Assert.Equal(0, mDriver.DataAnalysisGetSampleAmbientMaterialSuper(ref ambient[0]));
            Assert.Equal((2, 60.0, "SiO2", "Si", "Air"), (layers, Math.Round(thickness, 6), Text(material), Text(substrate), Text(ambient)));

            double[] psi = new double[1024], delta = new double[1024], reflectivity = new double[1024];
            Assert.Equal(0, mDriver.DataAnalysisGetSimulateSpectrumSuper(ref psi[0], ref delta[0], ref reflectivity[0], ref mse, ref gof));
            Assert.True(psi.Max() > psi.Min());
            Assert.Equal(1, gof, 6);

            // Parameter 1 is enabled and holds SiO2's 120; parameter 2 is disabled.
            Assert.Equal(0, mDriver.DataAnalysisGetProfileParamStatusSuper(1, ref enabled, ref value));
            Assert.True(enabled);
            Assert.Equal(120, value, 6);
            Assert.Equal(0, mDriver.DataAnalysisGetProfileParamStatusSuper(2, ref enabled, ref value));
            Assert.False(enabled);
            Assert.Equal(0, mDriver.DataAnalysis_GetProfileReportparamSuper(ref report[0]));
            // The report gives one name=value; entry per layer, top down, with four decimals.
            Assert.Equal("SiO2=120.0000;Si3N4=60.0000;", Text(report));
        }

        [Fact]
        public void MaterialConstantsComeFromTheProfile()
        {
            double[] n = new double[1024], k = new double[1024], wave = new double[1024];
            double singleN = 0, singleK = 0;
            RunFilmRecipe();
            // Layer 0 is Si3N4, so n and k are constant at 2.02 and 0.001 across all 1024
            // wavelengths, which rise along the array.
            Assert.Equal(0, mDriver.DataAnalysisGetLayerMaterialConstantSuper(0, ref n[0], ref k[0], ref wave[0]));
            Assert.All(n, value => Assert.Equal(2.02, value));
            Assert.All(k, value => Assert.Equal(0.001, value));
            Assert.True(wave[0] < wave[1023]);
            // Layer 1 is SiO2, so at 633 it gives 1.46 and 0.
            Assert.Equal(0, mDriver.GetLayerMaterialConstantForSingleWave(1, 633, ref singleN, ref singleK));
            Assert.Equal((1.46, 0.0), (singleN, singleK));
        }

        [Fact]
        public void NominalProfileIsGivenAsWritten()
        {
            int layers = 0;
            double thickness = 0;
            RunFilmRecipe();
            // The nominal profile uses the same bottom-up indexing: of its two layers, index 0 is
            // Si3N4 with a thickness of 60.
            Assert.Equal(0, mDriver.GetSampleLayersOriginal(ref layers));
            Assert.Equal(2, layers);
            Assert.Equal("Si3N4", mDriver.GetSampleLayerThickAndMaterialOriginal(0, ref thickness));
            Assert.Equal(60, thickness);
        }

        [Fact]
        public void OcdLibraryGivesItsParameters()
        {
            double mse = -1, gof = -1;
            // The blank line is skipped, so three name and value pairs load in file order.
            var library = WriteFile("grating.ocd", "L1_TCD 45.5\nL1_BCD 60\n\nL1_HT 120\n");
            // Before any library is loaded, GetOCDValue throws with the EllipsometerSetTriggerMode
            // code.
            var error = Assert.Throws<DeviceException>(() => mDriver.GetOCDValue(30, "grating.sme", ref mse, ref gof, out _, out _));
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerSetTriggerMode, error.ErrorCode);
            // The throw is caught inside the captured action, so both the exception and the alarm
            // line in the log can be checked.
            var log = CaptureLog(() => error = Assert.Throws<DeviceException>(() => mDriver.LoadOCLibrary(Path.Combine(mFolder, "missing.ocd"))));
            Assert.Equal((int)ErrorHandlingCodes.OCDLoadLibrary, error.ErrorCode);
            Assert.Contains("Alarm sent to host, code:" + (int)ErrorHandlingCodes.OCDLoadLibrary, log);
            Assert.Equal(0, mDriver.LoadOCLibrary(library));
            Assert.Equal(0, mDriver.OCDSimulateSpectrum(30, ref mse, ref gof));
            Assert.Equal(0, mDriver.GetOCDValue(30, "grating.sme", ref mse, ref gof, out List<string> names, out List<double> values));
            Assert.Equal(new[] { "L1_TCD", "L1_BCD", "L1_HT" }, names);
            Assert.Equal(new[] { 45.5, 60, 120 }, values);
        }

        [Fact]
        public void DeviceErrorBecomesTheMethodsCodeIsLoggedAndRaisesAnAlarm()
        {
            var wavelength = new float[1024];
            // After terminate, the wavelength call returns its own code rather than throwing. It
            // also logs the device's error code 1 with a message and sends an alarm.
            Assert.Equal(0, mDriver.EllipsometerTerminateSuper());
            var log = CaptureLog(() => Assert.Equal((int)ErrorHandlingCodes.EllipsometerGetWavelength, mDriver.EllipsometerGetWavelengthSuper(ref wavelength[0])));
            Assert.Contains("ErrorCode:1, ErrorMessage:EllipsometerGetWavelength failed", log);
            Assert.Contains("Alarm sent to host, code:" + (int)ErrorHandlingCodes.EllipsometerGetWavelength, log);

            // GetAlign returns text, so it reports the same failure by throwing a DeviceException
            // that carries the average-intensity code.
            var error = Assert.Throws<DeviceException>(() => mDriver.GetAlign(false));
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerGetAverageIntensity, error.ErrorCode);
        }

        [Fact]
        public void MissingProfileFailsTheRecipeAndTheAnalysis()
        {
            // Once the recipe and profile fail, the measurement spectrum returns its code and
            // GetSampleThickness throws.
            Assert.Equal(13022, mDriver.RunRecipe("missing.SE"));
            Assert.Equal((int)ErrorHandlingCodes.DataAnalysisSetSampleProfile, mDriver.DataAnalysisSetSampleProfileSuper(Path.Combine(mFolder, "missing.txt")));
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum, mDriver.GetMeasurementSpectrum());
            var error = Assert.Throws<DeviceException>(() => mDriver.GetSampleThickness());
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerGetSampleThickness, error.ErrorCode);
        }

        [Fact]
        public void UnknownFilterIndexFails()
        {
            // Only filter indices 0 and 1 are used elsewhere; index 7 makes both the setter and
            // the getter throw with their own codes.
            var setError = Assert.Throws<DeviceException>(() => mDriver.SetFliterControlLevel(7, 1));
            var getError = Assert.Throws<DeviceException>(() => mDriver.GetFliterControlLevel(7));
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerSetFliterControlLevel, setError.ErrorCode);
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerGetFliterControlLevel, getError.ErrorCode);
        }

        [Fact]
        public void FocusScanWithNoPeakFails()
        {
            // The counts rise steadily with no peak inside the scan, so the Gaussian fit fails.
            var z = new[] { 14.7, 14.8, 14.9, 15.0 };
            var error = Assert.Throws<DeviceException>(() => mDriver.LMGaussianCalc(z, new double[] { 100, 200, 300, 400 }, z.Length));
            Assert.Equal((int)ErrorHandlingCodes.EllipsometerLMGaussianCalc, error.ErrorCode);
        }

        private void RunFilmRecipe()
        {
            // RunRecipe also accepts a full path, which WriteFile returns.
            Assert.Equal(0, mDriver.RunRecipe(WriteFile("film.SE", FilmProfile)));
        }

        private string WriteFile(string name, string text)
        {
            var path = Path.Combine(mFolder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static string Text(byte[] bytes)
        {
            // Buffers start zero-filled, so the trailing NULs after the text are trimmed.
            return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
        }

        /// <summary>
        /// Console.Error is restored in finally even if the action throws, but the log is only
        /// returned when the action completes.
        /// </summary>
        private static string CaptureLog(Action action)
        {
            var original = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(original);
            }
            return log.ToString();
        }
    }
}
