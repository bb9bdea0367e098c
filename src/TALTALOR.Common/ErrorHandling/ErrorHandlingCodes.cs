namespace TALTALOR.Common.ErrorHandling
{
    /// <summary>
    /// The equipment's error and alarm codes. EllipsometerSetTriggerMode and DataAnalysisSetSampleProfile
    /// keep the numbers the driver sends to the host with them (11004, 13022).
    /// </summary>
    public enum ErrorHandlingCodes
    {
        NoError = 0,
        SEDeviceControlError = 11000,
        /// <summary>
        /// These two have explicit values, so they stay fixed wherever other members move.
        /// </summary>
        EllipsometerSetTriggerMode = 11004,
        DataAnalysisSetSampleProfile = 13022,
        /// <summary>
        /// Members after this one count up by one from 13100, so EllipsometerTerminate is 13101 and
        /// OCDLoadLibrary is 13133. Inserting or reordering a member anywhere below shifts every
        /// later code the host receives, so new members belong at the end.
        /// </summary>
        EllipsometerInitialize = 13100,
        EllipsometerTerminate,
        EllipsometerInstallProbe,
        EllipsometerSetMeasureTime,
        EllipsometerSetFliterControlLevel,
        EllipsometerGetFliterControlLevel,
        EllipsometerGetWavelength,
        EllipsometerGetRealTimeSpectrum,
        EllipsometerGetAverageIntensity,
        EllipsometerOptimizeIntensity,
        EllipsometerGetMeasurementSpectrum,
        EllipsometerGetAllSpectrum,
        EllipsometerDataAnalysisCreateSme,
        EllipsometerCalibrationIncidentAngle,
        EllipsometerSystemCalibration,
        EllipsometerSingleRotateSystemCalibration,
        EllipsometerMeasureStandardSample,
        EllipsometerLMGaussianCalc,
        EllipsometerBeginGetSimulate,
        EllipsometerGetSampleThickness,
        EllipsometerGetLayerMaterialConstantForSingleWave,
        EllipsometerGetSampleLayersOriginal,
        EllipsometerGetSampleLayerThicknessOriginal,
        DataAnalysisGetSampleProfile,
        DataAnalysisGetSampleLayers,
        DataAnalysisGetSampleLayerThickness,
        DataAnalysisGetSimulateSpectrum,
        DataAnalysisGetSampleLayerMaterial,
        DataAnalysisGetSampleSubstrateMaterial,
        DataAnalysisGetSampleAmbientMaterial,
        DataAnalysisGetLayerMaterialConstant,
        DataAnalysisGetProfileParamStatus,
        DataAnalysis_GetProfileReportparam,
        OCDLoadLibrary
    }
}
