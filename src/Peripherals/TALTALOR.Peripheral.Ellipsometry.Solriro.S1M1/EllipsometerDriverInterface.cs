namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1
{
    using System.Collections.Generic;
    using TALTALOR.Common.Equipment;

    /// <summary>
    /// The Solriro S1M1 ellipsometer as the equipment software uses it: EllipsometerDriver drives the
    /// instrument, EllipsometerDriverSim answers with no instrument.
    /// </summary>
    public interface EllipsometerDriverInterface
    {
        double DefaultMeasureTime { get; set; }

        int EllipsometerSetMeasureType(int MeasureType);
        int EllipsometerInitializeSuper();
        int FilmThicknessDarkSampleCalibrationSuper();
        int FilmThicknessStandardSampleCalibrationSuper();
        int EllipsometerGetWavePixelSizeSuper(ref int piPixelSize);
        int EllipsometerGetWavelengthSuper(ref float pdarrWavelength);
        int EllipsometerGetRealTimeSpectrumSuper(ref float pdarrIntensity);
        int EllipsometerGetAverageIntensitySuper(ref double pdAvgIntensity);
        int EllipsometerCalibrationIncidentAngleSuper(ref double pdMSE);
        int EllipsometerSystemCalibrationSuper(ref double pdMSE);
        int EllipsometerGetMeasurementSpectrumSuper(ref double pdarrPsi, ref double pdarrDelta, ref double pdarrReflectivity);
        int EllipsometerInstallProbeSuper(bool bInstall);
        int DataAnalysisGetSampleProfileSuper(ref byte pcarrProfilename);
        int DataAnalysisSetSampleProfileSuper(string pcarrProfilename);
        int DataAnalysisGetSampleLayersSuper(ref int piProfilelayers);
        int DataAnalysisGetSampleLayerThicknessSuper(int iLayer, ref double pdThickness);
        int DataAnalysisGetSimulateSpectrumSuper(ref double pdarrPsi, ref double pdarrDelta, ref double pdarrReflectivity, ref double pdMSE, ref double pdGOF);
        int EllipsometerGetAllSpectrum(ref int nxSize, ref byte xName, ref float[] fxValues, ref byte yNames, ref byte yLineTypes, ref byte yValueAxis, ref byte yValueSize, ref float[] fyValues);
        int DataAnalysisGetSampleLayerMaterialSuper(int iLayer, ref byte pstrLayerMaterialName);
        int DataAnalysisGetSampleSubstrateMaterialSuper(ref byte pstrSubstrateMaterialName);
        int DataAnalysisGetSampleAmbientMaterialSuper(ref byte pstrAmbientMaterialName);
        int DataAnalysisGetLayerMaterialConstantSuper(int iLayer, ref double pdarrN, ref double pdarrK, ref double pdarrWave);
        int EllipsometerTerminateSuper();
        IList<string> ListRecipes();
        void LoadRecipe(string recipeName);
        SEState Status();
        int RunRecipe(string recipeName);
        string GetAlign(bool bInMeasurement);
        void ConnectServer();
        void DisconnectServer();
        float GetOptimizeIntensity();
        string LMGaussianCalc(double[] xdata, double[] ydata_m, int iPoints);
        int GetMeasurementSpectrum();
        int BeginGetSimulate(int nSEType, double dAzmuthAngle);
        string GetSampleThickness();
        int SetFliterControlLevel(int nFilterIndex, int iNum);
        int GetFliterControlLevel(int nFilterIndex);
        int SetMeasureTime(double dMeasureTime);
        int SaveSpectrumFile(double dRotation, double dGOF, string sSpectrumFileName);
        int MeasureStandardSample(int i30nmor100nm);
        string SingleRotate_SystemCalibration();
        int SetTriggerMode(bool bMultiTimesMode);
        int GetLayerMaterialConstantForSingleWave(int iLayer, double dWaveLength, ref double pdarrN, ref double pdarrK);
        int GetSampleLayersOriginal(ref int piProfilelayers);
        string GetSampleLayerThickAndMaterialOriginal(int iLayer, ref double pdThickness);
        int LoadOCLibrary(string libraryName);
        int OCDSimulateSpectrum(double azimuthAngle, ref double pMSE, ref double pGOF);
        int GetOCDValue(double dAzimuthAngle, string sSpectrumFileName, ref double pMSE, ref double pGOF, out List<string> parameterNames, out List<double> parameterValues);
        int DataAnalysisGetProfileParamStatusSuper(int nType, ref bool bEnable, ref double dValue);
        int DataAnalysis_GetProfileReportparamSuper(ref byte reportParamInfo);
    }
}
