/*
 * Implements EllipsometerDriverInterface without talking to any device. Most calls write an entry
 * and an exit line to the log under mSource, open and dispose an empty LogEntryExit scope, and
 * return one of three things: the shared result field, a fixed value, or freshly generated random
 * data. Most methods leave their ref arguments untouched. A few fill them, such as layer counts,
 * optical constants, OCD parameters and the spectrum buffers of EllipsometerGetAllSpectrum. No
 * call order is required, and the only state that changes between calls is simIntensity, which
 * GetAlign raises by one each time. Failures are handled in two ways: most methods log and
 * rethrow, while a handful log the failure, swallow it and still return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALTALOR.Common.Logging;
using TALTALOR.Common.ErrorHandling;
using static TALTALOR.Common.Logging.Log;
using TALTALOR.Common.Equipment;
using System.Threading;

namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1
{
    /// <summary>
    /// Holds no device handle or connection, because ConnectServer and DisconnectServer only log.
    /// Instances therefore need no setup before any other method is called.
    /// </summary>
    public class EllipsometerDriverSim : EllipsometerDriverInterface
    {
        /// <summary>
        /// Returned by most int methods. It is public and never assigned in this class, so it stays
        /// 0 unless outside code sets it, and setting it would change all of those return values at
        /// once.
        /// </summary>
        public int result = 0;
		/// <summary>
		/// Starts at 100 and only GetAlign changes it, adding one before each return. Successive
		/// GetAlign calls on a fresh instance therefore yield "101", "102" and so on. It is public,
		/// so callers may reset it.
		/// </summary>
		public int simIntensity = 100;
        /// <summary>
        /// Source tag passed with every log entry. It is public and mutable, so changing it
        /// relabels all later log lines written by this instance.
        /// </summary>
        public string mSource = "EllipsometerHandler";

        /// <summary>
        /// Plain auto-property that holds whatever a caller assigns and starts at 0.
        /// </summary>
        public double DefaultMeasureTime
        {
            get;
            set;
        }

        /// <summary>
        /// MeasureType is ignored. The try block only constructs and disposes a LogEntryExit scope,
        /// so an exception can come only from that. Such an exception is logged as an error and
        /// swallowed, and the method still writes the exit line and returns result.
        /// </summary>
        public int EllipsometerSetMeasureType(int MeasureType)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerSetMeasureType --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerSetMeasureType Failed---<<<");
                WriteExceptionCatch(mSource, ex);
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerSetMeasureType ---<<<");
            return result;
        }

        /// <summary>
        /// A failure here is logged through WriteExceptionCatch and then rethrown, so the exit log
        /// line is skipped and the caller sees the exception. Most methods below follow this
        /// rethrowing pattern rather than the swallowing one above.
        /// </summary>
        public int EllipsometerInitializeSuper()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerInitializeSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerInitializeSuper ---<<<");
            return result;
        }

        /// <summary>
        /// Swallows failures like EllipsometerSetMeasureType: the error line and the exception are
        /// logged, then the exit line is still written and result is returned.
        /// </summary>
        public int FilmThicknessDarkSampleCalibrationSuper()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "FilmThicknessDarkSampleCalibrationSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteIfEnabled(LogCategory.Error, mSource, "FilmThicknessDarkSampleCalibrationSuper Failed---<<<");
                WriteExceptionCatch(mSource, ex);
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "FilmThicknessDarkSampleCalibrationSuper ---<<<");
            return result;
        }

        /// <summary>
        /// Same swallowing pattern as the dark-sample call. No calibration state is kept, so the
        /// two calibrations can run in either order or not at all.
        /// </summary>
        public int FilmThicknessStandardSampleCalibrationSuper()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "FilmThicknessStandardSampleCalibrationSuper --->>>");

            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteIfEnabled(LogCategory.Error, mSource, "FilmThicknessStandardSampleCalibrationSuper Failed---<<<");
                WriteExceptionCatch(mSource, ex);
            }


            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "FilmThicknessStandardSampleCalibrationSuper ---<<<");
            return result;
        }

        /// <summary>
        /// piPixelSize is never written, so the caller gets back exactly the value it passed in.
        /// The same holds for the ref arguments of each Get and calibration method from here
        /// through DataAnalysisGetLayerMaterialConstantSuper.
        /// </summary>
        public int EllipsometerGetWavePixelSizeSuper(ref int piPixelSize)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetWavePixelSizeSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetWavePixelSizeSuper ---<<<");
            return result;
        }

        public int EllipsometerGetWavelengthSuper(ref float pdarrWavelength)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetWavelengthSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetWavelengthSuper ---<<<");
            return result;
        }

        public int EllipsometerGetRealTimeSpectrumSuper(ref float pdarrIntensity)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetRealTimeSpectrumSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetRealTimeSpectrumSuper ---<<<");
            return result;
        }

        public int EllipsometerGetAverageIntensitySuper(ref double pdAvgIntensity)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetAverageIntensitySuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetAverageIntensitySuper ---<<<");
            return result;
        }

        /// <summary>
        /// pdMSE comes back unchanged, so a caller that does not initialise it sees whatever it
        /// held before the call.
        /// </summary>
        public int EllipsometerCalibrationIncidentAngleSuper(ref double pdMSE)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerCalibrationIncidentAngleSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerCalibrationIncidentAngleSuper ---<<<");
            return result;
        }

        public int EllipsometerSystemCalibrationSuper(ref double pdMSE)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerSystemCalibrationSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerSystemCalibrationSuper ---<<<");
            return result;
        }

        /// <summary>
        /// Psi, delta and reflectivity are each a single ref double, and none is written.
        /// </summary>
        public int EllipsometerGetMeasurementSpectrumSuper(ref double pdarrPsi, ref double pdarrDelta, ref double pdarrReflectivity)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetMeasurementSpectrumSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetMeasurementSpectrumSuper ---<<<");
            return result;
        }

        /// <summary>
        /// bInstall is ignored, so installing and removing the probe behave the same.
        /// </summary>
        public int EllipsometerInstallProbeSuper(bool bInstall)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerInstallProbeSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerInstallProbeSuper ---<<<");
            return result;
        }

        public int DataAnalysisGetSampleProfileSuper(ref byte pcarrProfilename)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleProfileSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleProfileSuper ---<<<");
            return result;
        }

        /// <summary>
        /// The profile name is not stored, so a later DataAnalysisGetSampleProfileSuper call does
        /// not reflect it.
        /// </summary>
        public int DataAnalysisSetSampleProfileSuper(string pcarrProfilename)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisSetSampleProfileSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }

            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisSetSampleProfileSuper ---<<<");
            return result;
        }

        public int DataAnalysisGetSampleLayersSuper(ref int piProfilelayers)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleLayersSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleLayersSuper ---<<<");
            return result;
        }

        /// <summary>
        /// iLayer is not checked or used, so any index, including a negative one, is accepted.
        /// </summary>
        public int DataAnalysisGetSampleLayerThicknessSuper(int iLayer, ref double pdThickness)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleLayerThicknessSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleLayerThicknessSuper ---<<<");
            return result;
        }

        /// <summary>
        /// None of the five ref arguments is written, so MSE and GOF come back as the caller set
        /// them.
        /// </summary>
        public int DataAnalysisGetSimulateSpectrumSuper(ref double pdarrPsi, ref double pdarrDelta, ref double pdarrReflectivity, ref double pdMSE, ref double pdGOF)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSimulateSpectrumSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSimulateSpectrumSuper ---<<<");
            return result;

        }

        public int DataAnalysisGetSampleLayerMaterialSuper(int iLayer, ref byte pstrLayerMaterialName)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleLayerMaterialSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleLayerMaterialSuper ---<<<");
            return result;
        }

        public int DataAnalysisGetSampleSubstrateMaterialSuper(ref byte pstrSubstrateMaterialName)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleSubstrateMaterialSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleSubstrateMaterialSuper ---<<<");
            return result;
        }

        public int DataAnalysisGetSampleAmbientMaterialSuper(ref byte pstrAmbientMaterialName)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleAmbientMaterialSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetSampleAmbientMaterialSuper ---<<<");
            return result;
        }

        /// <summary>
        /// iLayer is ignored, and the N, K and wavelength arguments are returned unchanged.
        /// </summary>
        public int DataAnalysisGetLayerMaterialConstantSuper(int iLayer, ref double pdarrN, ref double pdarrK, ref double pdarrWave)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetLayerMaterialConstantSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetLayerMaterialConstantSuper ---<<<");
            return result;
        }

        /// <summary>
        /// Holds no resources to release. After it returns, every other method keeps working as
        /// before.
        /// </summary>
        public int EllipsometerTerminateSuper()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerTerminateSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerTerminateSuper ---<<<");
            return result;
        }

        /// <summary>
        /// Builds a fixed list of 140 names: 10 indices times 14 extensions, grouped by index in
        /// the order of the Add calls. The first entry is recipeTest0.SE and the last is
        /// recipeTest9.CDSWE. A new list is created on each call, so a caller may modify it without
        /// affecting later calls.
        /// </summary>
        public IList<string> ListRecipes()
        {
            IList<string> recipeNames = new List<string>();

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "ListRecipes --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                    // Indices 0 to 9 are single digits, so each name has the form recipeTest plus
                    // one digit plus an extension.
                    for (var i = 0; i < 10; i++)
                    {
                        recipeNames.Add(String.Format("recipeTest{0}.SE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.BBSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.HBBSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.UVSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.SR", i));
                        recipeNames.Add(String.Format("recipeTest{0}.UVSR", i));
                        recipeNames.Add(String.Format("recipeTest{0}.SWE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDBBSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDHBBSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDUVSE", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDSR", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDUVSR", i));
                        recipeNames.Add(String.Format("recipeTest{0}.CDSWE", i));
                    }
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "ListRecipes ---<<<");
            return recipeNames;
        }

        /// <summary>
        /// Does nothing and logs nothing. Any recipeName, including null, is accepted, and
        /// RunRecipe does not depend on this having been called.
        /// </summary>
        public void LoadRecipe(String recipeName)
        {

        }

        /// <summary>
        /// Always reports SEState.Stopped, whatever LoadRecipe, RunRecipe or any other call has
        /// done, so code polling for a different state never sees it change.
        /// </summary>
        public SEState Status()
        {
            return SEState.Stopped;
        }

        public int RunRecipe(string recipeName)
        {
            // This local hides the result field, so RunRecipe returns 0 even if the public field
            // has been changed.
            int result = 0;
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "RunRecipe --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "RunRecipe ---<<<");
            return result;
        }

        /// <summary>
        /// bInMeasurement is ignored. The returned text comes only from the simIntensity counter.
        /// </summary>
        public string GetAlign(bool bInMeasurement)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetAlign --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetAlign ---<<<");

            // Runs only after the try block succeeds, because a rethrown exception leaves the
            // method first. A failed call therefore does not advance the counter.
            simIntensity++;
            return simIntensity.ToString();
        }

        /// <summary>
        /// Opens no connection and only logs, so the other methods behave the same whether or not
        /// it was called.
        /// </summary>
        public void ConnectServer()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "ConnectServer --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }

            }

            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;

            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "ConnectServer ---<<<");

        }

        /// <summary>
        /// Always returns 1.245f, with no measurement behind it.
        /// </summary>
        public float GetOptimizeIntensity()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetOptimizeIntensity --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetOptimizeIntensity ---<<<");
            return 1.245f;
        }

        public int GetMeasurementSpectrum()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetMeasurementSpectrum --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                    // Blocks the calling thread for 100 ms inside the scope, so callers see a
                    // delay, although nothing is measured and 0 is returned.
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetMeasurementSpectrum ---<<<");
            return 0;
        }

        /// <summary>
        /// Fills caller-owned buffers with four curves over 100 x points. Each byte parameter is
        /// taken as the first element of a caller buffer, and the label strings are copied from
        /// that address onward. Each buffer must therefore be at least as long as its string: xName
        /// 10 bytes, yNames 32, yLineTypes 8 and yValueAxis 8. Failures are logged and swallowed,
        /// and 0 is returned even if the buffers were only partly filled.
        /// </summary>
        public unsafe int EllipsometerGetAllSpectrum(ref int nxSize, ref byte xName, ref float[] fxValues, ref byte yNames, ref byte yLineTypes, ref byte yValueAxis, ref byte yValueSize, ref float[] fyValues)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetAllSpectrum --->>>");

            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                    // Any value passed in is overwritten. As a result, fxValues must hold at least
                    // 100 floats and fyValues at least 400.
                    nxSize = 100; // 波长点数

                    // 波长数据
                    for (var i = 0; i < nxSize; i++) fxValues[i] = i;

                    // 波长
                    byte[] xNameBytes = Encoding.UTF8.GetBytes("wavelengrh");

                    // 曲线名称
                    byte[] yNameBytes = Encoding.UTF8.GetBytes("psi;delta;" +
                        "model-psi;" +
                        "model-delta;"
                        );

                    // 配置line有三种：1：x line（x都相同，如果配置个数大于1个，多个共用x）；2：先x再y的line，也是y的第一个line；3：line是紧跟着前一个y的line（此时x是自己）
                    byte[] yLineTypeBytes = Encoding.UTF8.GetBytes(
                        "1;" +
                        "1;" +
                        "0;" +
                        "0;"
                        );

                    // 线和x轴，y轴的配置方式: 1:x在上; 2:y() 在下面
                    byte[] yValueAxisBytes = Encoding.UTF8.GetBytes(
                        "1;" +
                        "2;" +
                        "1;" +
                        "2;"
                        );


                    // fixed pins the caller's storage so the pointer stays valid while writing.
                    // Only the string's bytes are copied and no zero byte is appended, so whatever
                    // the buffer already held after them is kept.
                    fixed (byte* ptr = &xName)
                    {
                        for (var i = 0; i < xNameBytes.Length; i++) *(ptr + i) = xNameBytes[i];
                    }

                    // Writes the four semicolon-terminated curve names, 32 bytes in total.
                    // yLineTypes and yValueAxis below also carry four semicolon-terminated entries
                    // each.
                    fixed (byte* ptr = &yNames)
                    {
                        for (var i = 0; i < yNameBytes.Length; i++) *(ptr + i) = yNameBytes[i];
                    }

                    fixed (byte* ptr = &yLineTypes)
                    {
                        // Writes the 8 bytes of "1;1;0;0;".
                        for (var i = 0; i < yLineTypeBytes.Length; i++) *(ptr + i) = yLineTypeBytes[i];
                    }

                    fixed (byte* ptr = &yValueAxis)
                    {
                        // Writes the 8 bytes of "1;2;1;2;".
                        for (var i = 0; i < yValueAxisBytes.Length; i++) *(ptr + i) = yValueAxisBytes[i];
                    }

                    var random = new Random();
                    // Random.Next excludes its upper bound, so diff lies in -100..99. A new
                    // time-seeded Random per call shifts the phase of every curve by the same
                    // whole number.
                    int diff = random.Next(-100, 100);

                    // 曲线上点对应的y轴的值
                    for (var i = 0; i < 4 * nxSize; i++)
                    {
                        // Every point lies on one sine of amplitude 10 in the running index, so
                        // values stay within -10..10. For example, with diff = 0, fyValues[1] = 10
                        // * sin(1) ≈ 8.41. The loop writes 4 * nxSize = 400 entries as one
                        // continuous sequence spanning all four curves.
                        fyValues[i] = 10f * (float)Math.Sin(i + diff);
                    }

                }
            }
            catch (Exception ex)
            {
                // Reached, for example, when fxValues or fyValues is null or too short for the
                // loops. The exception is logged but not rethrown, and the exit line is still
                // written.
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetAllSpectrum Failed---<<<");
                WriteExceptionCatch(mSource, ex);
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "EllipsometerGetAllSpectrum ---<<<");
            return 0;
        }

        /// <summary>
        /// nSEType and dAzmuthAngle are ignored, and 0 is always returned.
        /// </summary>
        public int BeginGetSimulate(int nSEType, double dAzmuthAngle)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "BeginGetSimulate--->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "BeginGetSimulate ---<<<");
            return 0;
        }

        /// <summary>
        /// Returns '='-separated text: GOF, MSE, the count 7, then seven values, ten fields in all,
        /// such as "0.42=37.5=7=...". Numbers are formatted in the current culture. The random text
        /// is built after the try block, so an exception there propagates without being logged.
        /// </summary>
        public string GetSampleThickness()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetSampleThickness --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetSampleThickness ---<<<");

            string result = "";
            // GOF lies in [0,1) and MSE in [0,100). Each comes from its own new Random instance.
            double gof = new Random().NextDouble();
            double mse = new Random().NextDouble() * 100;
            int num = 7;
            result = String.Format("{0}={1}={2}", gof, mse, num);

            for (int i = 0; i < num; i++)
            {
                // Each value is a*(i+b)^c + d*e, with a in 0..499, b in 2..9, c and e in [0,1) and
                // d in 0..999, so it is never negative. For example, i=0, a=100, b=4, c=0.5, d=200
                // and e=0.5 give 100*2 + 100 = 300.
                double para = new Random().Next(0, 500) * Math.Pow(i + new Random().Next(2, 10), new Random().NextDouble()) + new Random().Next(0, 1000) * new Random().NextDouble();
                result += String.Format("={0}", para);
            }
            return result;
        }

        /// <summary>
        /// Neither argument is stored, so GetFliterControlLevel does not reflect what was set here.
        /// </summary>
        public int SetFliterControlLevel(int nFilterIndex, int iNum)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SetFliterControlLevel --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SetFliterControlLevel ---<<<");
            return 0;
        }

        /// <summary>
        /// Returns 3 for every filter index, whatever was passed to SetFliterControlLevel.
        /// </summary>
        public int GetFliterControlLevel(int nFilterIndex)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetFliterControlLevel --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetFliterControlLevel ---<<<");
            return 3;
        }

        /// <summary>
        /// dMeasureTime is not stored, and DefaultMeasureTime keeps its current value.
        /// </summary>
        public int SetMeasureTime(double dMeasureTime)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SetMeasureTime --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {

                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SetMeasureTime ---<<<");
            return 0;
        }

        /// <summary>
        /// Writes no file. The rotation, GOF and file name are ignored, and 0 is returned.
        /// </summary>
        public int SaveSpectrumFile(double dRotation, double dGOF, string pSpectrumFileName)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SaveSpectrumFile --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SaveSpectrumFile ---<<<");
            return 0;
        }

        /// <summary>
        /// The sample selector is ignored, so every value behaves the same.
        /// </summary>
        public int MeasureStandardSample(int i30nmor100nm)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "MeasureStandardSample --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "MeasureStandardSample ---<<<");
            return 0;
        }

        /// <summary>
        /// Returns the fixed text "0.001". Nothing is calibrated.
        /// </summary>
        public string SingleRotate_SystemCalibration()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SingleRotate_SystemCalibration --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }


            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SingleRotate_SystemCalibration ---<<<");
            return "0.001";
        }

        /// <summary>
        /// Either trigger mode is accepted and neither changes any other method's output.
        /// </summary>
        public int SetTriggerMode(bool bMultiTimesMode)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SetTriggerMode --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SetTriggerMode ---<<<");
            return 0;
        }

        /// <summary>
        /// Only logs, so calling it repeatedly or without a prior ConnectServer is harmless.
        /// </summary>
        public void DisconnectServer()
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DisconnectServer --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {

                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DisconnectServer ---<<<");
        }

        /// <summary>
        /// N and K are independent draws in [0,1) from one Random, whatever the layer or
        /// wavelength. This method skips the LogEntryExit scope and writes the ref arguments
        /// directly.
        /// </summary>
        public int GetLayerMaterialConstantForSingleWave(int iLayer, double dWaveLength, ref double pdarrN, ref double pdarrK)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetLayerMaterialConstantForSingleWave --->>>");
            try
            {
                var random = new Random();
                pdarrN = random.NextDouble();
                pdarrK = random.NextDouble();
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetLayerMaterialConstantForSingleWave ---<<<");
            return 0;
        }

        /// <summary>
        /// Reports three layers on every call, independent of any profile name passed elsewhere.
        /// </summary>
        public int GetSampleLayersOriginal(ref int piProfilelayers)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetSampleLayersOriginal --->>>");
            try
            {
                piProfilelayers = 3;
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetSampleLayersOriginal ---<<<");
            return 0;
        }

        /// <summary>
        /// Every layer index, in range or not, gets a thickness of 1000 through the ref argument
        /// and the material name SiO2 as the return value.
        /// </summary>
        public string GetSampleLayerThickAndMaterialOriginal(int iLayer, ref double pdThickness)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetSampleLayerThickAndMaterialOriginal --->>>");
            try
            {
                pdThickness = 1000;
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "GetSampleLayerThickAndMaterialOriginal ---<<<");
            return "SiO2";
        }

        /// <summary>
        /// The inputs are ignored, including null arrays and any iPoints. The method returns the
        /// fixed text "1.245", the same digits GetOptimizeIntensity returns as a float.
        /// </summary>
        public string LMGaussianCalc(double[] xdata, double[] ydata_m, int iPoints)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "LMGaussianCalc --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "LMGaussianCalc ---<<<");
            return "1.245";
        }

        /// <summary>
        /// Log lines read LoadOCDLibrary rather than the method name, so log searches must use that
        /// text. libraryName is ignored.
        /// </summary>
        public int LoadOCLibrary(string libraryName)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "LoadOCDLibrary --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "LoadOCDLibrary ---<<<");
            return 0;
        }

        /// <summary>
        /// Logs under SimulateOCDSpectrum. azimuthAngle is ignored, and pMSE and pGOF come back
        /// unchanged.
        /// </summary>
        public int OCDSimulateSpectrum(double azimuthAngle, ref double pMSE, ref double pGOF)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SimulateOCDSpectrum --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                WriteExceptionCatch(this.mSource, ex);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "SimulateOCDSpectrum ---<<<");
            return 0;
        }

        /// <summary>
        /// Produces five named OCD parameters whose random values use the same formula as
        /// GetSampleThickness, with GOF in [0,1) and MSE in [0,100). Log lines use
        /// PerformGetOCDValue. The angle and file name are ignored. On failure, only the exception
        /// message is logged before the rethrow.
        /// </summary>
        public int GetOCDValue(double dAzimuthAngle, string sSpectrumFileName, ref double pMSE, ref double pGOF, out List<string> parameterNames, out List<double> parameterValues)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "PerformGetOCDValue --->>>");
            try
            {
                pGOF = new Random().NextDouble();
                pMSE = new Random().NextDouble() * 100;
                parameterNames = new List<string> { "AzimuthA", "L0_HT", "L1_TCD", "L1_BCD", "L1_HT" };
                // A zeroed array sized to the name count is turned into a list, so the values
                // always have one slot per name in the same order. Adding a name therefore adds a
                // value.
                parameterValues = new double[parameterNames.Count].ToList();
                for (int i = 0; i < parameterValues.Count; i++)
                {
                    parameterValues[i] = new Random().Next(0, 500) * Math.Pow(i + new Random().Next(2, 10), new Random().NextDouble()) + new Random().Next(0, 1000) * new Random().NextDouble();
                }
                
            }
            catch (Exception ex)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "PerformGetOCDValue Failed.{0}---<<<", ex.Message);
                throw;
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "PerformGetOCDValue ---<<<");
            return 0;
        }

        /// <summary>
        /// nType is ignored, and bEnable and dValue come back as passed. Failures are swallowed and
        /// result is returned.
        /// </summary>
        public int DataAnalysisGetProfileParamStatusSuper(int nType, ref bool bEnable, ref double dValue)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetProfileParamStatusSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {
                }
            }
            catch (Exception ex)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetProfileParamStatusSuper Failed---<<<");
                WriteExceptionCatch(mSource, ex);
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysisGetProfileParamStatusSuper ---<<<");

            return result;
        }

        /// <summary>
        /// Returns a literal 0 rather than result, so changes to the public field do not affect it.
        /// reportParamInfo is not written.
        /// </summary>
        public int DataAnalysis_GetProfileReportparamSuper(ref byte reportParamInfo)
        {
            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysis_GetProfileReportprarmSuper --->>>");
            try
            {
                using (var logEntryExit = new LogEntryExit())
                {

                }
            }
            catch (Exception ex)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysis_GetProfileReportprarmSuper Failed---<<<");
                WriteExceptionCatch(mSource, ex);
            }

            Log.WriteIfEnabled(LogCategory.Detailed, mSource, "DataAnalysis_GetProfileReportprarmSuper ---<<<");


            return 0;
        }
    }
}
