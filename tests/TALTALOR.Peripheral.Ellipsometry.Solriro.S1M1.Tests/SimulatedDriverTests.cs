/*
 * Runs EllipsometerDriverSim through the same interface with no instrument attached and checks its
 * fixed answers. It follows the same sequence as the real driver: measure time, measure type and
 * initialize, then recipes, alignment, measurement, fit, OCD values and spectra, and finally
 * terminate.
 */
namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using TALTALOR.Common.Equipment;
    using Xunit;

    public class SimulatedDriverTests
    {
        [Fact]
        public void SimulatedDriverAnswersWithNoInstrument()
        {
            EllipsometerDriverInterface driver = new EllipsometerDriverSim();
            driver.DefaultMeasureTime = 100;
            Assert.Equal(0, driver.EllipsometerSetMeasureType(1));
            Assert.Equal(0, driver.EllipsometerInitializeSuper());
            Assert.Equal(SEState.Stopped, driver.Status());

            var recipes = driver.ListRecipes();
            // The simulated list holds 140 names and mixes .SE and .CDSWE recipes.
            Assert.Equal(140, recipes.Count);
            Assert.Contains("recipeTest0.SE", recipes);
            Assert.Contains("recipeTest9.CDSWE", recipes);
            Assert.Equal(0, driver.RunRecipe("recipeTest0.SE"));

            // Alignment returns fixed text: "101" for a new reading and "102" for the kept one.
            Assert.Equal("101", driver.GetAlign(false));
            Assert.Equal("102", driver.GetAlign(true));

            Assert.Equal(0, driver.GetMeasurementSpectrum());
            Assert.Equal(0, driver.BeginGetSimulate(1, 0));
            // The thickness text has ten fields separated by '=', each of them numeric, and the
            // third is "7".
            var thickness = driver.GetSampleThickness().Split('=');
            Assert.Equal(10, thickness.Length);
            Assert.Equal("7", thickness[2]);
            Assert.All(thickness, part => double.Parse(part));

            double mse = 0, gof = 0;
            Assert.Equal(0, driver.GetOCDValue(0, "sample.sme", ref mse, ref gof, out List<string> names, out List<double> values));
            Assert.Equal(new[] { "AzimuthA", "L0_HT", "L1_TCD", "L1_BCD", "L1_HT" }, names);
            Assert.Equal(5, values.Count);

            int size = 0;
            byte[] xName = new byte[64], yNames = new byte[256], yLineTypes = new byte[64], yValueAxis = new byte[64], yValueSize = new byte[64];
            float[] xValues = new float[2050], yValues = new float[8200];
            Assert.Equal(0, driver.EllipsometerGetAllSpectrum(ref size, ref xName[0], ref xValues, ref yNames[0], ref yLineTypes[0], ref yValueAxis[0], ref yValueSize[0], ref yValues));
            // The simulated spectrum has 100 points, with x equal to the index, so xValues[99] is
            // 99. Line types and axes are given per curve, separated by ';', in the order psi,
            // delta, model-psi, model-delta.
            Assert.Equal(100, size);
            Assert.Equal(99f, xValues[99]);
            Assert.Equal("psi;delta;model-psi;model-delta;", Encoding.UTF8.GetString(yNames).TrimEnd('\0'));
            Assert.Equal("1;1;0;0;", Encoding.UTF8.GetString(yLineTypes).TrimEnd('\0'));
            Assert.Equal("1;2;1;2;", Encoding.UTF8.GetString(yValueAxis).TrimEnd('\0'));
            Assert.Contains(yValues.Take(4 * size), value => value != 0);

            Assert.Equal(0, driver.EllipsometerTerminateSuper());
        }
    }
}
