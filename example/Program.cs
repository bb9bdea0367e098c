namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1.Example
{
    using System;
    using System.Linq;
    using TALTALOR.Common.Base;
    using TALTALOR.Common.Logging;

    /// <summary>
    /// Measures the sample of one recipe (a sample profile) and prints its thickness:
    /// S1M1Example PROFILE [--sim], --sim for EllipsometerDriverSim in place of the instrument.
    /// </summary>
    public static class Program
    {
        private const string mSource = "S1M1Example";

        public static int Main(string[] args)
        {
            int result = 0;
            string recipeName = args.FirstOrDefault(arg => arg != "--sim");
            if (recipeName == null)
            {
                Console.WriteLine("Usage: S1M1Example PROFILE [--sim]");
                return 2;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "Main --->>>");
            EllipsometerDriverInterface driver = args.Contains("--sim") ? new EllipsometerDriverSim() : new EllipsometerDriver();
            try
            {
                using (new LogEntryExit())
                {
                    var steps = new (string Name, Func<int> Run)[]
                    {
                        ("EllipsometerSetMeasureType", () => driver.EllipsometerSetMeasureType(1)),
                        ("EllipsometerInitializeSuper", driver.EllipsometerInitializeSuper),
                        ("RunRecipe", () => driver.RunRecipe(recipeName)),
                        ("GetMeasurementSpectrum", driver.GetMeasurementSpectrum),
                        ("BeginGetSimulate", () => driver.BeginGetSimulate(1, 0))
                    };
                    driver.DefaultMeasureTime = 100;
                    foreach (var step in steps.TakeWhile(step => result == 0))
                    {
                        result = step.Run();
                        if (result != 0)
                        {
                            Console.WriteLine("{0} failed with error {1}", step.Name, result);
                        }
                    }
                    if (result == 0)
                    {
                        Console.WriteLine("GetSampleThickness (GOF=MSE=layers=thickness of each layer, top first): {0}", driver.GetSampleThickness());
                    }
                }
            }
            catch (DeviceException clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "Main Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                Console.WriteLine("Failed with error {0}: {1}", clrError.ErrorCode, clrError.Message);
                result = clrError.ErrorCode;
            }
            finally
            {
                driver.EllipsometerTerminateSuper();
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "Main ---<<<");
            return result == 0 ? 0 : 1;
        }
    }
}
