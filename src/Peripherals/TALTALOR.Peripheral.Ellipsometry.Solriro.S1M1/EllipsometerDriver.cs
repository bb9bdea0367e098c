/*
 * Wraps an ellipsometer measurement library behind one driver class. Each public method logs its
 * entry, makes one or more calls on EllipsometerRefInterface, and passes a nonzero status to
 * ThrowHandler, which turns it into a DeviceException. Each catch block then either returns a
 * fixed per-operation error code (most "Super" methods and a few others) or rethrows a
 * DeviceException carrying that code (most methods in the old-interface region). Three fields are
 * shared across calls: nMeasureType, stored by EllipsometerSetMeasureType and forwarded to most
 * library calls; DefaultMeasureTime, sent at initialization; and mResult, which every method
 * overwrites. For this reason the measure type and measure time should be set before
 * EllipsometerInitializeSuper. Apart from device calls, ListRecipes scans a recipe folder, and
 * CutTail, GetSampleLayerThickAndMaterialOriginal and GetOCDValue turn zero-padded byte buffers
 * from the library into strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Cimetrix.CimControlFramework.Configuration;
using Cimetrix.Library;
using TALTALOR.Common.Equipment;
using TALTALOR.Common.Logging;
using TALTALOR.Common.ErrorHandling;
using TALTALOR.Common.Base;

namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1
{
    /// <summary>
    /// Holds no device handle of its own. Every device operation goes through
    /// EllipsometerRefInterface, and the instance adds only the measure type, the calibration
    /// inputs, the default measure time and the last status code kept in the fields below.
    /// </summary>
    public class EllipsometerDriver : EllipsometerDriverInterface
    {
        /// <summary>
        /// Status of the most recent operation, shared by all methods. Each method sets it to 0,
        /// then overwrites it with the library's status or with its own fixed failure code. The
        /// value read after a call therefore describes only that call, and any other method run in
        /// between replaces it.
        /// </summary>
        public int mResult = 0;
        /// <summary>
        /// Forwarded as the first argument to most library calls, including initialize, spectra,
        /// profile, thickness and measure-time calls. It stays 0 until EllipsometerSetMeasureType
        /// or a direct write changes it.
        /// </summary>
        public int nMeasureType = 0;
        /// <summary>
        /// Sent to the library by EllipsometerInitializeSuper just before initialization. As an
        /// unset auto-property it is 0.
        /// </summary>
        public double DefaultMeasureTime { get; set; }
        /// <summary>
        /// Overwritten from configuration each time FilmThicknessStandardSampleCalibrationSuper
        /// runs. The initial 30 and the profile path below match the configuration defaults used
        /// there, so these values only matter until that method first runs.
        /// </summary>
        public double dThickness = 30;
        public string szprofilepath = @"system\Profile-Film\profile-1Layer\profile1-film-100nm.txt";
        /// <summary>
        /// Source tag written on every log line this class produces, including the error lines from
        /// ThrowHandler.
        /// </summary>
        public string mSource = "EllipsometerHandler";
        
        public int EllipsometerSetMeasureType(int MeasureType)
        {
            // Stores the value and makes no device call, so it takes effect on the next library
            // call that forwards nMeasureType. Initialization reads it too, so to initialize in a
            // given mode this must run before EllipsometerInitializeSuper.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerSetMeasureType --->>>");

            try
            {
                using (new LogEntryExit())
                {
                    mResult = 0;
                    // Every later method that passes nMeasureType uses this value until it is set
                    // again.
                    nMeasureType = MeasureType;
                    Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, string.Format("EllipsometerSetMeasureType:{0}", nMeasureType));
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerSetMeasureType Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                // This method returns SEDeviceControlError on failure; the methods below each map
                // failures to their own code.
                mResult = (int)ErrorHandlingCodes.SEDeviceControlError;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerSetMeasureType ---<<<");
            return mResult;
        }

        //06-03 开始使用新接口
        public int EllipsometerInitializeSuper()
        {
            // Sends the measure time first and then initializes with the current measure type, so
            // both fields must hold their intended values before the call. Returns 0 on success
            // and SEDeviceControlError on any failure, whether the library returned a nonzero
            // status or threw.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerInitializeSuper --->>>");

            try
            {
                using (new LogEntryExit())
                {
                    mResult = 0;

                    // Pushes DefaultMeasureTime before initialization; if it was never assigned, 0
                    // is sent.
                    EllipsometerRefInterface.SetMeasureTime(DefaultMeasureTime);
                    mResult = EllipsometerRefInterface.EllipsometerInitialize(nMeasureType);
                    // Shows the error flow used throughout the class. If the library returns 3,
                    // ThrowHandler logs "ErrorCode:3, ErrorMessage:Initialize failed" and throws.
                    // The catch below then replaces 3 with SEDeviceControlError, so the library's
                    // own code survives only in the log.
                    ThrowHandler(mResult, "Initialize failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerInitializeSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.SEDeviceControlError;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerInitializeSuper ---<<<");
            return mResult;
        }

        public int FilmThicknessDarkSampleCalibrationSuper()
        {
            // Runs the library's dark-sample calibration with no arguments; unlike most calls it
            // does not forward nMeasureType. Any failure returns SEDeviceControlError.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "FilmThicknessDarkSampleCalibrationSuper --->>>");

            try
            {
                using (new LogEntryExit())
                {
                    mResult = 0;

                    mResult = EllipsometerRefInterface.FilmThicknessDarkSampleCalibration();
                    ThrowHandler(mResult, "DarkSampleCalibration failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "FilmThicknessDarkSampleCalibrationSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.SEDeviceControlError;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "FilmThicknessDarkSampleCalibrationSuper ---<<<");
            return mResult;
        }

        public int FilmThicknessStandardSampleCalibrationSuper()
        {
            // Reads the standard sample's thickness and profile path from configuration on every
            // call, so a configuration change takes effect at the next calibration without
            // restarting the driver.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "FilmThicknessStandardSampleCalibrationSuper --->>>");
            
            try
            {
                using (new LogEntryExit())
                {
                    mResult = 0;
                    // If the parameter is missing, 30 is used. Because the result is stored in the
                    // field, the last value read persists on the instance after the call.
                    dThickness = ServiceLocator<IConfigurationClientService, ConfigurationClientService>.Service.GetParameterValue<double>("ECS.SE.SRCalibrationSample.SRStandardSample.nm", 30);
                    // If the parameter is missing, the default path is used. The path is relative,
                    // so where it resolves depends on how the library treats relative paths.
                    szprofilepath = ServiceLocator<IConfigurationClientService, ConfigurationClientService>.Service.GetParameterValue<string>("ECS.SE.SRCalibrationSample.SRStandardSample.ProfilePath", @"system\Profile-Film\profile-1Layer\profile1-film-100nm.txt");
                    Log.WriteIfEnabled(LogCategory.Info, mSource, string.Format("SR Standard Sample Thickness:{0} Profile:{1}", dThickness, szprofilepath));
                    // Passes the measure type, the thickness just read and the profile path
                    // together. A nonzero status becomes SEDeviceControlError in the catch below.
                    mResult = EllipsometerRefInterface.FilmThicknessStandardSampleCalibration(nMeasureType, dThickness, szprofilepath);
                    ThrowHandler(mResult, "StandardSampleCalibration failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "FilmThicknessStandardSampleCalibrationSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.SEDeviceControlError;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "FilmThicknessStandardSampleCalibrationSuper ---<<<");
            return mResult;
        }

        public int EllipsometerGetWavePixelSizeSuper(ref int piPixelSize)
        {
            // Reads the pixel count into the caller's variable through the ref parameter. Failure
            // returns the literal 13005 rather than a named ErrorHandlingCodes value.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetWavePixelSizeSuper --->>>");

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    // The library writes straight into the caller's variable. After a failure the
                    // variable holds whatever was written, if anything, so callers should trust it
                    // only when the result is 0.
                    mResult = EllipsometerRefInterface.EllipsometerGetWavePixelSize(ref piPixelSize);
                    ThrowHandler(mResult, "EllipsometerGetWavePixelSize failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetWavePixelSizeSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                // The fixed failure code for this method is the bare number; callers comparing
                // results against ErrorHandlingCodes must account for it.
                mResult = 13005;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetWavePixelSizeSuper ---<<<");
            return mResult;
        }

        public int EllipsometerGetWavelengthSuper(ref float pdarrWavelength)
        {
            // Returns the wavelength data through a single ref float. As with matName[0] in
            // GetSampleLayerThickAndMaterialOriginal, a caller passing an array's first element
            // must size that array for what the library writes.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetWavelengthSuper --->>>");

            try
            {
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetWavelength(nMeasureType, ref pdarrWavelength);
                    // A nonzero status sends the EllipsometerGetWavelength alarm here.
                    // ThrowHandler then throws, and the catch sends the same alarm again. An
                    // exception thrown by the library call itself alarms only once, from the
                    // catch.
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetWavelength);
                    ThrowHandler(mResult, "EllipsometerGetWavelength failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetWavelengthSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetWavelength);
                // Whatever the library status was, the caller receives EllipsometerGetWavelength
                // on failure.
                mResult = (int)ErrorHandlingCodes.EllipsometerGetWavelength;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetWavelengthSuper ---<<<");
            return mResult;
        }

        public int EllipsometerGetRealTimeSpectrumSuper(ref float pdarrIntensity)
        {
            // Same flow as the wavelength read, but a failure raises no host alarm; the caller
            // only receives EllipsometerGetRealTimeSpectrum.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetRealTimeSpectrumSuper --->>>");

            try
            {
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetRealTimeSpectrum(nMeasureType, ref pdarrIntensity);
                    ThrowHandler(mResult, "EllipsometerGetRealTimeSpectrum failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetRealTimeSpectrumSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.EllipsometerGetRealTimeSpectrum;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetRealTimeSpectrumSuper ---<<<");
            return mResult;
        }

        public int EllipsometerGetAverageIntensitySuper(ref double pdAvgIntensity)
        {
            // Returns the same reading that GetAlign(false) produces, but as a status code with
            // the value written through the ref parameter, instead of a string with exceptions on
            // failure.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetAverageIntensitySuper --->>>");

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetAverageIntensity(nMeasureType, ref pdAvgIntensity);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetAverageIntensity);
                    ThrowHandler(mResult, "EllipsometerGetAverageIntensity failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetAverageIntensitySuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetAverageIntensity);
                mResult = (int)ErrorHandlingCodes.EllipsometerGetAverageIntensity;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetAverageIntensitySuper ---<<<");
            return mResult;
        }

        public int EllipsometerCalibrationIncidentAngleSuper(ref double pdMSE)
        {
            // Runs the incident-angle calibration and writes its fit error into pdMSE. Failure
            // maps to EllipsometerCalibrationIncidentAngle, with no alarm.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerCalibrationIncidentAngleSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerCalibrationIncidentAngle(ref pdMSE);
                    ThrowHandler(mResult, "EllipsometerCalibrationIncidentAngle failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerCalibrationIncidentAngleSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.EllipsometerCalibrationIncidentAngle;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerCalibrationIncidentAngleSuper ---<<<");
            return mResult;
        }

        public int EllipsometerSystemCalibrationSuper(ref double pdMSE)
        {
            // Runs the system calibration and writes its fit error into pdMSE. Failure maps to
            // EllipsometerSystemCalibration, with no alarm.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerSystemCalibrationSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerSystemCalibration(ref pdMSE);
                    ThrowHandler(mResult, "EllipsometerSystemCalibration failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerSystemCalibrationSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.EllipsometerSystemCalibration;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerSystemCalibrationSuper ---<<<");
            return mResult;
        }

        public int EllipsometerGetMeasurementSpectrumSuper(ref double pdarrPsi, ref double pdarrDelta, ref double pdarrReflectivity)
        {
            // Fills the three spectra through ref doubles, which receive the data at the caller's
            // locations. Failure alarms and maps to EllipsometerGetMeasurementSpectrum.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetMeasurementSpectrumSuper --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetMeasurementSpectrum(nMeasureType, ref pdarrPsi, ref pdarrDelta, ref pdarrReflectivity);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum);
                    ThrowHandler(mResult, "EllipsometerGetMeasurementSpectrumSuper failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetMeasurementSpectrumSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum);
                mResult = (int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetMeasurementSpectrumSuper ---<<<");
            return mResult;
        }

        public int EllipsometerInstallProbeSuper(bool bInstall)
        {
            // Forwards the install flag unchanged. Failure maps to EllipsometerInstallProbe, with
            // no alarm.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerInstallProbeSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerInstallProbe(bInstall);
                    ThrowHandler(mResult, "EllipsometerInstallProbe failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerInstallProbeSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.EllipsometerInstallProbe;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerInstallProbeSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSampleProfileSuper(ref byte pcarrProfilename)
        {
            // Reads the current profile name into a byte buffer starting at the caller's ref byte;
            // no measure type is passed. The buffer stays zero-padded, and CutTail can trim it.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleProfileSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleProfile(ref pcarrProfilename);
                    ThrowHandler(mResult, "DataAnalysisGetSampleProfile failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleProfileSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSampleProfile;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleProfileSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisSetSampleProfileSuper(string pcarrProfilename)
        {
            // Selects the sample profile by name for the current measure type. RunRecipe makes the
            // same library call with a recipe name.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisSetSampleProfileSuper --->>>");

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisSetSampleProfile(nMeasureType, pcarrProfilename);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisSetSampleProfile);
                    ThrowHandler(mResult, "DataAnalysisSetSampleProfileSuper failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisSetSampleProfileSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisSetSampleProfile);
                mResult = (int)ErrorHandlingCodes.DataAnalysisSetSampleProfile;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisSetSampleProfileSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSampleLayersSuper(ref int piProfilelayers)
        {
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleLayersSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    // ThrowHandler runs before the alarm check here, so a nonzero status throws
                    // first. The alarm is then sent once, from the catch block.
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleLayers(nMeasureType, ref piProfilelayers);
                    ThrowHandler(mResult, "DataAnalysisGetSampleLayers failed");
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleLayers);
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleLayersSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleLayers);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSampleLayers;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleLayersSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSampleLayerThicknessSuper(int iLayer, ref double pdThickness)
        {
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleLayerThicknessSuper --->>>");
            // These receive the fit quality values the library returns with each thickness, but
            // this method discards them. GetSampleThickness keeps them in its result string.
            double vMse = 0, vGOF = 0;

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    // iLayer is forwarded as given; GetSampleThickness shows the library accepting
                    // layer indexes from 0 to the layer count minus one.
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleLayerThickness(nMeasureType, iLayer, ref pdThickness, ref vMse, ref vGOF);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleLayerThickness);
                    ThrowHandler(mResult, "DataAnalysisGetSampleLayerThickness failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleLayerThicknessSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleLayerThickness);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSampleLayerThickness;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleLayerThicknessSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSimulateSpectrumSuper(ref double pdarrPsi, ref double pdarrDelta, ref double pdarrReflectivity, ref double pdMSE, ref double pdGOF)
        {
            // Fills simulated spectra together with their MSE and GOF through ref parameters.
            // Failure maps to DataAnalysisGetSimulateSpectrum, with no alarm.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSimulateSpectrumSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisGetSimulateSpectrum(nMeasureType, ref pdarrPsi, ref pdarrDelta, ref pdarrReflectivity, ref pdMSE, ref pdGOF);
                    ThrowHandler(mResult, "DataAnalysisGetSimulateSpectrum failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSimulateSpectrumSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSimulateSpectrum;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSimulateSpectrumSuper ---<<<");
            return mResult;
        }

        public int EllipsometerGetAllSpectrum(ref int nxSize, ref byte xName, ref float[] fxValues, ref byte yNames, ref byte yLineTypes, ref byte yValueAxis, ref byte yValueSize, ref float[] fyValues)
        {
            // The x and y label and type buffers are byte refs written by the library. The value
            // arrays are passed on without ref, so the library can change their contents but
            // cannot replace the caller's array references.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetAllSpectrum --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetAllSpectrum(nMeasureType, ref nxSize, ref xName, fxValues, ref yNames, ref yLineTypes, ref yValueAxis, ref yValueSize, fyValues);
                    ThrowHandler(mResult, "EllipsometerGetAllSpectrum failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerGetAllSpectrum Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.EllipsometerGetAllSpectrum;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerGetAllSpectrum ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSampleLayerMaterialSuper(int iLayer, ref byte pstrLayerMaterialName)
        {
            // Reads the layer's material name into a zero-padded byte buffer; no measure type is
            // passed. A nonzero status alarms both here and in the catch.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleLayerMaterialSuper --->>>");

            try
            {
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleLayerMaterial(iLayer, ref pstrLayerMaterialName);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleLayerMaterial);
                    ThrowHandler(mResult, "DataAnalysisGetSampleLayerMaterial failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleLayerMaterialSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleLayerMaterial);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSampleLayerMaterial;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleLayerMaterialSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSampleSubstrateMaterialSuper(ref byte pstrSubstrateMaterialName)
        {
            // Reads the substrate material name into a zero-padded byte buffer. A nonzero status
            // alarms both here and in the catch.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleSubstrateMaterialSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleSubstrateMaterial(ref pstrSubstrateMaterialName);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleSubstrateMaterial);
                    ThrowHandler(mResult, "DataAnalysisGetSampleSubstrateMaterial failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleSubstrateMaterialSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetSampleSubstrateMaterial);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSampleSubstrateMaterial;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleSubstrateMaterialSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetSampleAmbientMaterialSuper(ref byte pstrAmbientMaterialName)
        {
            // Reads the ambient material name. Failure maps to
            // DataAnalysisGetSampleAmbientMaterial with no alarm, unlike the substrate and layer
            // material reads.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleAmbientMaterialSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleAmbientMaterial(ref pstrAmbientMaterialName);
                    ThrowHandler(mResult, "DataAnalysisGetSampleAmbientMaterial failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleAmbientMaterialSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetSampleAmbientMaterial;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetSampleAmbientMaterialSuper ---<<<");
            return mResult;
        }

        public int DataAnalysisGetLayerMaterialConstantSuper(int iLayer, ref double pdarrN, ref double pdarrK, ref double pdarrWave)
        {
            // Despite its DataAnalysis name, it forwards to EllipsometerGetLayerMaterialConstant,
            // which fills N, K and the matching wavelengths for one layer. Failure maps to
            // DataAnalysisGetLayerMaterialConstant.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetLayerMaterialConstantSuper --->>>");
            
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetLayerMaterialConstant(iLayer, ref pdarrN, ref pdarrK, ref pdarrWave);
                    ThrowHandler(mResult, "DataAnalysisGetLayerMaterialConstant failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetLayerMaterialConstantSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetLayerMaterialConstant;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetLayerMaterialConstantSuper ---<<<");
            return mResult;
        }

        public int EllipsometerTerminateSuper()
        {
            // Ends the library session. Failure alarms and returns EllipsometerTerminate; the
            // instance's fields are left as they were.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerTerminateSuper --->>>");
           
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerTerminate();
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerTerminate);
                    ThrowHandler(mResult, "Terminate failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "EllipsometerTerminateSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerTerminate);
                mResult = (int)ErrorHandlingCodes.EllipsometerTerminate;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "EllipsometerTerminateSuper ---<<<");
            return mResult;
        }

        //07-03增加Recipe操作接口
        public IList<string> ListRecipes()
        {
            // Lists recipe file names from a folder relative to the process's current working
            // directory. It returns an empty list when the folder is missing, since the folder is
            // created first, or when the folder is empty. It returns null only when an exception
            // occurs, so callers must handle both cases.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "ListRecipes --->>>");
            var rcpFiles = new List<string>();
            List<string> newRcpFiles = new List<string>();
            try
            {
                // Relative path: it resolves against the current working directory, not the
                // executable's folder, so a different working directory means a different recipe
                // folder.
                var recipefilepath = @".\SE\Rcp";
                Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "ListRecipes,recipefilepath:{0}. --->>>", recipefilepath);
                var rcpDirectory = new DirectoryInfo(recipefilepath);
                if (rcpDirectory.Exists)
                {
                    // Only top-level entries are read, and only the names are kept, without
                    // directory paths.
                    rcpFiles = (from x in (rcpDirectory.GetFiles("*.*", SearchOption.TopDirectoryOnly))
                                select x.Name).ToList();
                }
                else
                {
                    // Creating the folder means a later call finds it existing, even though
                    // nothing is listed this time.
                    rcpDirectory.Create();
                }
                foreach (var rcpname in rcpFiles)
                {
                    // A case-sensitive substring test: "A.CD" and "A.CDX" are left out, while
                    // "A.cd" is kept.
                    if (rcpname.Contains(".CD") == false)
                    {
                        newRcpFiles.Add(rcpname);
                    }
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "ListRecipes Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                // Returning null here differs from the empty list returned for a missing folder.
                return null;
            }
            return newRcpFiles;
        }

        /// <summary>
        /// Does nothing. Profile selection by name happens in RunRecipe.
        /// </summary>
        public void LoadRecipe(string recipeName)
        {
        }

        /// <summary>
        /// Returns a new default SEState on every call and queries nothing from the device.
        /// </summary>
        public SEState Status()
        {
            return new SEState();
        }

        public int RunRecipe(string recipeName)
        {
            // Its only library call selects the sample profile named by recipeName for the current
            // measure type. Unlike DataAnalysisSetSampleProfileSuper, it has no LogEntryExit
            // scope. Failure alarms and returns DataAnalysisSetSampleProfile.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "RunRecipe(recipeName:{0}) --->>>", recipeName);
            mResult = 0;
            try
            {
                mResult = EllipsometerRefInterface.DataAnalysisSetSampleProfile(nMeasureType, recipeName);
                if (mResult != (int)ErrorHandlingCodes.NoError)
                    ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisSetSampleProfile);
                ThrowHandler(mResult, "RunRecipe failed");
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "RunRecipe Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisSetSampleProfile);
                mResult = (int)ErrorHandlingCodes.DataAnalysisSetSampleProfile;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "RunRecipe --->>>");
            return mResult;
        }

        public string GetAlign(bool bInMeasurement)
        {
            // Holds the reading to return; it stays 0 unless the library writes to it.
            double pdavgintensity = 0;
            // Returns the average intensity as a string and throws DeviceException on failure. The
            // flag chooses between the in-measurement reading and the plain reading.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetAlign:bInMeasurement = {0} --->>>", bInMeasurement);

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    // True reads intensity during a measurement through a separate library call;
                    // false uses the same call as EllipsometerGetAverageIntensitySuper.
                    if (bInMeasurement)
                        mResult = EllipsometerRefInterface.EllipsometerGetAverageIntensityInMeasurement(nMeasureType, ref pdavgintensity);
                    else
                        mResult = EllipsometerRefInterface.EllipsometerGetAverageIntensity(nMeasureType, ref pdavgintensity);

                    if (mResult != 0)
                    {
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetAverageIntensity);
                    }
                    ThrowHandler(mResult, "GetAlign failed");
                }
            }
            catch (Exception clrError)
            {
                pdavgintensity = 0;
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetAlign Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetAverageIntensity);
                // Rethrows with the fixed EllipsometerGetAverageIntensity code, keeping the
                // original message, so callers see an exception rather than a code.
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerGetAverageIntensity);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetAlign ---<<<");
            // double.ToString uses the current culture, so 1234.5 can come back as "1234,5" under
            // a culture that uses a decimal comma.
            return pdavgintensity.ToString();
        }

        public void ConnectServer()
        {
            // The try block is empty, so the method only writes its entry and exit log lines.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "ConnectServer --->>>");

            try
            {
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "ConnectServer Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerInitialize);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "ConnectServer ---<<<");
        }

        public void DisconnectServer()
        {
            // The LogEntryExit scope is empty, so the method only writes its entry and exit log
            // lines.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DisconnectServer --->>>");

            try
            {
                using (new LogEntryExit())
                {

                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DisconnectServer Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DisconnectServer ---<<<");
        }

        protected void ThrowHandler(int resultCode, string exInformation)
        {
            // Turns a library status into an exception. For example, (0, "X") does nothing, while
            // (12, "X") logs "ErrorCode:12, ErrorMessage:X" and throws DeviceException("X", 12).
            // Every caller in this class catches that exception and replaces 12 with its own fixed
            // code, either returned or rethrown with the message "X". The library's code therefore
            // survives only in this log line.
            if (resultCode != (int)ErrorHandlingCodes.NoError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "ErrorCode:{0}, ErrorMessage:{1}", resultCode, exInformation);
                throw new DeviceException(exInformation, resultCode);
            }
        }

        #region 以下为老接口
        public float GetOptimizeIntensity()
        {
            float pfOptimizeIntensity = 0;
            // Returns the optimized intensity as a float and throws DeviceException with
            // EllipsometerOptimizeIntensity on any failure, after alarming.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetOptimizeIntensity --->>>");

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerOptimizeIntensity(nMeasureType, ref pfOptimizeIntensity);
                    if (mResult != 0)
                    {
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerOptimizeIntensity);
                    }
                    ThrowHandler(mResult, "GetOptimizeIntensity failed");
                }
            }
            catch (Exception clrError)
            {
                pfOptimizeIntensity = 0;
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetOptimizeIntensity Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerOptimizeIntensity);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerOptimizeIntensity);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetOptimizeIntensity ---<<<");
            return pfOptimizeIntensity;
        }

        public string LMGaussianCalc(double[] xdata, double[] ydata_m, int iPoints)
        {
            double vCalcData = 0;
            // Starting parameters passed by ref to the fit. After the call, element 1 is read as
            // the result, so the library must leave at least two elements in the array.
            double[] pdblIniguess = { 19000, 14.88, 0.1 };

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "LMGaussianCalc --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    // xdata, ydata_m and iPoints are forwarded unchecked; the point count must
                    // agree with the array lengths the library reads.
                    mResult = EllipsometerRefInterface.EllipsometerLMGaussianCalc(xdata, ydata_m, iPoints, ref pdblIniguess);
                    // The value is read before the status check. On a nonzero status ThrowHandler
                    // throws, and the catch rethrows, so this value is never returned in that
                    // case.
                    vCalcData = pdblIniguess[1];
                    ThrowHandler(mResult, "LMGaussianCalc failed");
                }
            }
            catch (Exception clrError)
            {
                vCalcData = 0;
                Log.WriteIfEnabled(LogCategory.Error, mSource, "LMGaussianCalc Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerLMGaussianCalc);
            }
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "LMGaussianCalc：vCalcData = {0}---<<<", vCalcData);
            // Returned as a current-culture string of element 1 of the fitted parameters.
            return vCalcData.ToString();
        }

        public int GetMeasurementSpectrum()
        {
            // Asks the library for a spectrometer data set with the current measure type and
            // returns only the status. Failure alarms and returns
            // EllipsometerGetMeasurementSpectrum rather than throwing.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetMeasurementSpectrum --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetSpectrometerDataSet(nMeasureType);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum);
                    ThrowHandler(mResult, "GetMeasurementSpectrum failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetMeasurementSpectrum Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum);
                mResult = (int)ErrorHandlingCodes.EllipsometerGetMeasurementSpectrum;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetMeasurementSpectrum ---<<<");
            return mResult;
        }

        public int BeginGetSimulate(int nSEType, double dAzmuthAngle)
        {
            // Takes the type as an argument instead of using nMeasureType and forwards it with the
            // azimuth angle. Failure returns EllipsometerBeginGetSimulate, with no alarm.
            Log.WriteIfEnabled(LogCategory.Info, mSource, "BeginGetSimulate:dAzmuthAngle = {0},nSEType = {1}--->>>", dAzmuthAngle, nSEType);
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerBeginGetSimulate(nSEType, dAzmuthAngle);
                    ThrowHandler(mResult, "EllipsometerBeginGetSimulate failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "BeginGetSimulate Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                mResult = (int)ErrorHandlingCodes.EllipsometerBeginGetSimulate;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "BeginGetSimulate ---<<<");
            return mResult;
        }

        public string GetSampleThickness()
        {
            string strReturn = string.Empty;
            // Holds one entry per layer, so profiles with more than 20 layers overrun it. That
            // index error ends in the catch and is rethrown as EllipsometerGetSampleThickness.
            double[] dLayerThickness = new double[20];
            double vMse = 0;
            double vGOF = 0;

            int iSampleLayers = 0;

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetSampleThickness --->>>");

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    if (mResult == 0)
                    {
                        mResult = EllipsometerRefInterface.DataAnalysisGetSampleLayers(nMeasureType, ref iSampleLayers);
                    }
                    if (mResult != 0)
                    {
                        Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleLayers Failed,error code:{0}.---<<<", mResult);
                        // When the layer count cannot be read, one layer is assumed. mResult stays
                        // nonzero, so the loop skips the thickness call, records 0, builds
                        // "0=0=1=0" and then throws at ThrowHandler.
                        iSampleLayers = 1;
                    }
                    // Layers are read in reverse: with 3 layers, i=0 reads layer 2, i=1 reads
                    // layer 1 and i=2 reads layer 0. The string therefore lists the top index
                    // first.
                    for (int i = 0; i < iSampleLayers; i++)
                    {
                        // Once any call fails, mResult stays nonzero, so every remaining layer
                        // skips the library call and records 0.
                        if (mResult == 0)
                            mResult = EllipsometerRefInterface.DataAnalysisGetSampleLayerThickness(nMeasureType, iSampleLayers - i - 1, ref dLayerThickness[i], ref vMse, ref vGOF);
                        if (mResult != 0)
                        {
                            Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetSampleLayerThickness Failed,error code:{0}.---<<<", mResult);                            
                            dLayerThickness[i] = 0;
                        }
                        if (i == 0)
                        {
                            // GOF and MSE come from the first thickness call only (layer count
                            // minus one). With 2 layers, GOF 0.9, MSE 1.2 and thicknesses 10 and
                            // 5, the result is "0.9=1.2=2=10=5".
                            strReturn = vGOF.ToString() + "=" + vMse.ToString() + "=" + iSampleLayers.ToString();
                        }
                        strReturn = strReturn + "=" + dLayerThickness[i].ToString();
                    }
                    Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetSampleThickness,thickness[0]:{0}，GOF{1}，MSE{2}. ---<<<",
                        dLayerThickness[0].ToString(), vGOF.ToString(), vMse.ToString());
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetSampleThickness);
                    // Throws whenever any step failed, so the partly built string is never
                    // returned. The catch alarms again and rethrows with
                    // EllipsometerGetSampleThickness.
                    ThrowHandler(mResult, "GetSampleThickness failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetSampleThickness Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerGetSampleThickness);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerGetSampleThickness);                
            }

            Log.WriteIfEnabled(LogCategory.Info, mSource, "GetSampleThickness:{0} ---<<<", strReturn);
            return strReturn;
        }

        public int SetFliterControlLevel(int nFilterIndex, int iNum)
        {
            // Forwards the filter index and the level count. Failure throws DeviceException with
            // EllipsometerSetFliterControlLevel and sends no alarm.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetFilterIndex:{0} --->>>", nFilterIndex);
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetFliterNum:{0} --->>>", iNum);
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerSetFliterControlLevel(nFilterIndex, iNum);
                    ThrowHandler(mResult, "SetFliterControlLevel failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "SetFliterControlLevel Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerSetFliterControlLevel);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetFliterControlLevel ---<<<");
            return mResult;
        }

        public int GetFliterControlLevel(int nFilterIndex)
        {
            // The library's return value is the level itself, not a status. Zero or more is
            // returned to the caller, and a negative value is treated as the error.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetFliterControlLevel --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetFliterControlLevel(nFilterIndex);
                    if (mResult < 0)
                    {
                        Log.WriteIfEnabled(LogCategory.Error, mSource, "GetFliterControlLevel failed:ErrorCode:{0}", mResult);
                        // This exception carries the negative value but is caught just below, so
                        // callers receive EllipsometerGetFliterControlLevel instead.
                        throw new DeviceException("GetFliterControlLevel failed", mResult);
                    }
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetFliterControlLevel Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerGetFliterControlLevel);
            }

            Log.WriteIfEnabled(LogCategory.Info, mSource, "EllipsometerDriver-GetFliterControlLevel:{0} ---<<<", mResult);
            return mResult;
        }

        public int SetMeasureTime(double dMeasureTime)
        {
            // Sets the measure time for the current measure type through a different library call
            // from the one in EllipsometerInitializeSuper. It does not update DefaultMeasureTime,
            // so a later initialization sends the old default again.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetMeasureTime:{0} --->>>", dMeasureTime);
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerSetMeasureTime(nMeasureType, dMeasureTime);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetMeasureTime);
                    ThrowHandler(mResult, "SetMeasureTime failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "SetMeasureTime Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetMeasureTime);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerSetMeasureTime);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetMeasureTime OK ---<<<");
            return mResult;
        }

        public int SaveSpectrumFile(double dRotation, double dGOF, string sSpectrumFileName)
        {
            // Asks the library to write a spectrum file from the rotation and GOF values. Failure
            // alarms and throws DeviceException with EllipsometerDataAnalysisCreateSme.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SaveSpectrumFile --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    // The name is encoded with the process default encoding and ends with a zero
                    // byte, so the library receives a zero-terminated byte string. Characters the
                    // encoding cannot represent are replaced during encoding.
                    mResult = EllipsometerRefInterface.EllipsometerDataAnalysisCreateSme(nMeasureType, dRotation, dGOF, Encoding.Default.GetBytes(sSpectrumFileName + "\0"));
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerDataAnalysisCreateSme);
                    ThrowHandler(mResult, "SaveSpectrumFile failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "SaveSpectrumFile Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerDataAnalysisCreateSme);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerDataAnalysisCreateSme);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SaveSpectrumFile ---<<<");
            return mResult;
        }

        public int MeasureStandardSample(int i30nmor100nm)
        {
            // Forwards the integer selector unchanged. Failure throws DeviceException with
            // EllipsometerMeasureStandardSample and sends no alarm.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "MeasureStandardSample --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerMeasureStandardSample(i30nmor100nm);
                    ThrowHandler(mResult, "MeasureStandardSample failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "MeasureStandardSample Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerMeasureStandardSample);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "MeasureStandardSample OK. ---<<<");
            return mResult;
        }

        public string SingleRotate_SystemCalibration()
        {
            // Receives the calibration's MSE, which is returned as a current-culture string
            // instead of a status code.
            double vSystemCalMSE = 0;
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SingleRotate_SystemCalibration --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerSingleRotate_SystemCalibration(ref vSystemCalMSE);
                    ThrowHandler(mResult, "SingleRotate_SystemCalibration failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "SingleRotate_SystemCalibration Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerSingleRotateSystemCalibration);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SingleRotate_SystemCalibration OK：vSystemCalMSE = {0}. ---<<<", vSystemCalMSE);
            return vSystemCalMSE.ToString();
        }

        public int SetTriggerMode(bool bMultiTimesMode)
        {
            // Forwards the trigger mode flag. A nonzero status alarms, then throws, and the catch
            // alarms again and rethrows with EllipsometerSetTriggerMode.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetTriggerMode --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerSetTriggerMode(bMultiTimesMode);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
                    ThrowHandler(mResult, "MeasureStandardSample failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "SetTriggerMode Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "SetTriggerMode OK. ---<<<");
            return mResult;
        }

        public int GetLayerMaterialConstantForSingleWave(int iLayer, double dWaveLength, ref double pdarrN, ref double pdarrK)
        {
            // Writes N and K at one wavelength for the layer through ref parameters and returns
            // the status. Failure throws rather than returning a code.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetLayerMaterialConstantForSingleWave --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetLayerMaterialConstantForSingleWave(iLayer, dWaveLength, ref pdarrN, ref pdarrK);
                    ThrowHandler(mResult, "EllipsometerGetLayerMaterialConstantForSingleWave failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetLayerMaterialConstantForSingleWave Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerGetLayerMaterialConstantForSingleWave);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetLayerMaterialConstantForSingleWave OK. ---<<<");
            return mResult;
        }

        public int GetSampleLayersOriginal(ref int piProfilelayers)
        {
            // Writes the library's layer count through the ref parameter and returns the status.
            // Failure throws DeviceException with EllipsometerGetSampleLayersOriginal.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetSampleLayersOriginal --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetSampleLayersOriginal(ref piProfilelayers);
                    ThrowHandler(mResult, "EllipsometerGetSampleLayersOriginal failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetSampleLayersOriginal Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerGetSampleLayersOriginal);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetSampleLayersOriginal OK. ---<<<");
            return mResult;
        }
        public byte[] CutTail(byte[] byList)
        {
            // Removes trailing zero bytes and keeps everything up to and including the last
            // nonzero byte, interior zeros included. For [65,0,66,0,0] the scan from the end finds
            // 66 at index 2, allocates 3 bytes and fills backwards, giving [65,0,66]. An all-zero
            // or empty input returns null, and a null input throws.
            int iA = 0;
            byte[] mString = null;
            for (int i = byList.Length - 1; i >=  0; i--)
            {
                if (byList[i] != 0 && iA == 0)
                {
                    // iA becomes the last nonzero index and then tracks the next slot to fill
                    // while the loop walks down. It reaches 0 again only at i=0, where the first
                    // branch writes element 0.
                    iA = i;
                    if (mString == null)
                    {
                        mString = new byte[iA + 1];
                    }
                    mString[iA] = byList[i];
                    iA--;
                }
                else
                {
                    if (mString != null)
                    {
                        mString[iA] = byList[i];
                        iA--;
                    }
                }
            }
            return mString;
        }

        public string GetSampleLayerThickAndMaterialOriginal(int iLayer, ref double pdThickness)
        {
            // Fixed 64-byte buffer that the library fills with the material name starting at
            // element 0. Names are assumed to fit in 64 bytes.
            byte[] matName = new byte[64];
            string relMaterialName = null;
            int iA = 0;
            byte[] mString = null;

            // Writes the layer's thickness through pdThickness and returns its material name. The
            // two library calls run in order, and the thickness is left in the caller's variable
            // even if the material read then fails and throws.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetSampleLayerThickAndMaterialOriginal --->>>");

            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.EllipsometerGetSampleLayerThicknessOriginal(iLayer, ref pdThickness);
                    ThrowHandler(mResult, "EllipsometerGetSampleLayerThicknessOriginal failed");

                    // Passing matName[0] by ref lets the library write into the array from its
                    // first element.
                    mResult = EllipsometerRefInterface.DataAnalysisGetSampleLayerMaterial(iLayer, ref matName[0]);
                    ThrowHandler(mResult, "DataAnalysisGetSampleLayerMaterial failed");

                    // Same trailing-zero trim as CutTail, applied inline to the 64-byte buffer.
                    for (int i = matName.Length - 1; i >= 0; i--)
                    {
                        if (matName[i] != 0 && iA == 0)
                        {
                            iA = i;
                            if (mString == null)
                            {
                                mString = new byte[iA + 1];
                            }
                            mString[iA] = matName[i];
                            iA--;
                        }
                        else
                        {
                            if (mString != null)
                            {
                                mString[iA] = matName[i];
                                iA--;
                            }
                        }
                    }

                    // A buffer of all zeros gives an empty string rather than null.
                    relMaterialName = mString == null ? string.Empty : Encoding.Default.GetString(mString);
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "GetSampleLayerThickAndMaterialOriginal Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerGetSampleLayerThicknessOriginal);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "GetSampleLayerThickAndMaterialOriginal OK. ---<<<");
            return relMaterialName;
        }

        //增加根据OCD库名的装载。
        public int LoadOCLibrary(string libraryName)
        {
            // Loads a library by name. A nonzero status alarms and throws; the catch alarms again
            // and rethrows with OCDLoadLibrary, so callers get either 0 or an exception.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "LoadOCLibrary --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {

                    mResult = EllipsometerRefInterface.OCDLoadLibrary(libraryName);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                    {
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.OCDLoadLibrary);
                    }
                    ThrowHandler(mResult, "LoadOCLibrary failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "LoadOCLibrary Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.OCDLoadLibrary);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.OCDLoadLibrary);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "LoadOCLibrary OK. ---<<<");
            return mResult;
        }

        public int OCDSimulateSpectrum(double azimuthAngle, ref double pMSE, ref double pGOF)
        {
            // Simulates spectra at the given azimuth angle and returns only MSE and GOF through
            // the ref parameters. The simulated curves stay in local arrays and are discarded when
            // the method returns.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "OCDSimulateSpectrum --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    double[] psi, delta;
                    // The simulation buffers are allocated here at 2050 elements, a size the
                    // library's output must not exceed.
                    psi = delta = new double[2050];
                    Log.WriteIfEnabled(LogCategory.Info, mSource, "running ocd simulate");
                    mResult = EllipsometerRefInterface.OCDSimulateSpectrum(azimuthAngle, psi, delta, ref pMSE, ref pGOF);
                    Log.WriteIfEnabled(LogCategory.Info, mSource, string.Format("ocd simulate result: {0}", mResult));

                    if (mResult != (int)ErrorHandlingCodes.NoError)
                    {
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
                    }
                    ThrowHandler(mResult, "OCDSimulateSpectrum failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "OCDSimulateSpectrum Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "OCDSimulateSpectrum OK. ---<<<");
            return mResult;
        }



        public int GetOCDValue(
            double dAzimuthAngle,
            string sSpectrumFileName,
            ref double pMSE,
            ref double pGOF,
            out List<string> parameterNames,
            out List<double> parameterValues)
        {
            // Receives up to 100 parameter names, one per row of up to 100 bytes. Row i's name
            // pairs with element i of the values array.
            var parameterNameBytes = new byte[100, 100];
            var parameterNameString = new string[100];
            var parameterValuesArray = new double[100];
            var parameterNameList = new List<string>();
            var parameterValueList = new List<double>();

            // Names are read first and values second, and each step throws on a nonzero status. On
            // success the method always returns 0; on any failure the out lists are never assigned
            // because the method throws.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "PerformGetOCDValue --->>>");

            try
            {
                var result1 = EllipsometerRefInterface.OCDGetParameterNames(parameterNameBytes);
                Log.WriteIfEnabled(LogCategory.Info, mSource, string.Format("Status code: {0}. Parameter name bytes retrieved", result1));
                ThrowHandler(result1, "OCDGetParameterNames failed");

                // Also writes the fit's MSE and GOF into the caller's variables.
                var result2 = EllipsometerRefInterface.OCDGetParameterValues(ref pMSE, ref pGOF, parameterValuesArray);
                Log.WriteIfEnabled(LogCategory.Info, mSource, string.Format("Status code: {0}. Parameter values retrieved", result2));
                ThrowHandler(result2, "OCDGetParameterValues failed");

                // Walks all 100 rows, whether or not the library filled them.
                for (var i = 0; i < parameterNameString.Count(); i++)
                {
                    // Keeps every nonzero byte of the row and drops all zeros, not just trailing
                    // ones. A row holding 'C','D',0,0 becomes "CD".
                    var parameterName = (from j in Enumerable.Range(0, parameterNameBytes.GetLength(1))
                                         select parameterNameBytes[i, j] into x
                                         where x != 0
                                         select x).ToArray();

                    parameterNameString[i] = Encoding.UTF8.GetString(parameterName, 0, parameterName.Length);

                    // Empty rows are skipped, but the value index follows the row index. With
                    // names only in rows 0 and 2, the lists become [name0, name2] and [value0,
                    // value2].
                    if (String.IsNullOrEmpty(parameterNameString[i]))
                        continue;

                    parameterNameList.Add(parameterNameString[i]);
                    parameterValueList.Add(parameterValuesArray[i]);
                }

                parameterNames = parameterNameList;
                parameterValues = parameterValueList;
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "PerformGetOCDValue Failed---<<<");
                // Unlike the other catch blocks, this one does not write the exception details to
                // the log before alarming and rethrowing.
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
                throw new DeviceException(clrError.Message, (int)ErrorHandlingCodes.EllipsometerSetTriggerMode);
            }

            return 0;
        }

        public int DataAnalysisGetProfileParamStatusSuper(int nType, ref bool bEnable, ref double dValue)
        {
            // Reads one profile parameter's enabled flag and value, selected by nType, through ref
            // parameters. A nonzero status alarms, throws, and the catch alarms again and returns
            // DataAnalysisGetProfileParamStatus.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetProfileParamStatusSuper --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysisGetProfileParamStatus(nType, ref bEnable, ref dValue);
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetProfileParamStatus);
                    ThrowHandler(mResult, "DataAnalysisGetProfileParamStatusSuper failed");
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysisGetProfileParamStatusSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysisGetProfileParamStatus);
                mResult = (int)ErrorHandlingCodes.DataAnalysisGetProfileParamStatus;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysisGetProfileParamStatusSuper ---<<<");
            return mResult;
        }

        public int DataAnalysis_GetProfileReportparamSuper(ref byte reportParamInfo)
        {
            // Reads report parameter text into a byte buffer that starts at the caller's ref byte,
            // for the current measure type.
            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysis_GetProfileReportparamSuper --->>>");
            try
            {
                mResult = 0;
                using (new LogEntryExit())
                {
                    mResult = EllipsometerRefInterface.DataAnalysis_GetProfileReportparam(nMeasureType, ref reportParamInfo);
                    // No ThrowHandler follows, so a nonzero library status is returned to the
                    // caller unchanged after the alarm. For example, a status of 5 returns 5; only
                    // an exception maps to DataAnalysis_GetProfileReportparam.
                    if (mResult != (int)ErrorHandlingCodes.NoError)
                        ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysis_GetProfileReportparam);
                }
            }
            catch (Exception clrError)
            {
                Log.WriteIfEnabled(LogCategory.Error, mSource, "DataAnalysis_GetProfileReportparamSuper Failed---<<<");
                Log.WriteExceptionCatch(mSource, clrError);
                ExceptionInfo.SendAlarmToHost((int)ErrorHandlingCodes.DataAnalysis_GetProfileReportparam);
                mResult = (int)ErrorHandlingCodes.DataAnalysis_GetProfileReportparam;
            }

            Log.WriteIfEnabled(LogCategory.DetailFunc, mSource, "DataAnalysis_GetProfileReportparamSuper ---<<<");
            return mResult;
        }
        #endregion
    }
}
