/*
 * Declares the managed entry points into the native ellipsometer library, and one entry point into
 * a separate fitting library. The rest of the peripheral uses these static methods for
 * measurement, calibration, spectrum readout, sample-profile analysis and OCD simulation. Each
 * method is a P/Invoke stub with no managed logic, and what it returns is the Int32 the native
 * function returns. Buffers are handed over as pointers, so callers must allocate enough room
 * before each call.
 */
namespace TALTALOR.Peripheral.Ellipsometry.Solriro.S1M1
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The class is static and holds no fields, so any state kept between calls lives inside the
    /// native library.
    /// </summary>
    public static class EllipsometerRefInterface
    {
        //数据获取

        [DllImport("Ellipsometer.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int SetMeasureTime(double measureTime);

        /// <summary>
        /// The explicit StdCall and Ansi settings match what the bare [DllImport] lines below get
        /// by default on Windows, where the platform convention is StdCall and CharSet defaults to
        /// Ansi.
        /// </summary>
        [DllImport("Ellipsometer.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 EllipsometerInitialize(Int32 nMeasureType);

        [DllImport("Ellipsometer.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 FilmThicknessDarkSampleCalibration();


        /// <summary>
        /// szprofilepath is converted to a null-terminated ANSI copy for the call, so characters
        /// outside the active code page are not preserved.
        /// </summary>
        [DllImport("Ellipsometer.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 FilmThicknessStandardSampleCalibration(Int32 nMeasureType, double dThickness, string szprofilepath);


        /// <summary>
        /// ref float passes the address of one float, and the native side can write a value back
        /// into it.
        /// </summary>
        [DllImport("Ellipsometer.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 EllipsometerOptimizeIntensity(Int32 nMeasureType, ref float pdMaxIntensity);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetSpectrometerDataSet(Int32 nMeasureType);

        [DllImport("Ellipsometer.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 EllipsometerBeginGetSimulate(Int32 nSEType, double dAzmuthAngle);
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetWavePixelSize(ref Int32 piPixelSize);
        /// <summary>
        /// Only a pointer is passed, so the marshaler sets no bound on how many floats the native
        /// side writes. A caller passing a reference to the first element of an array must make
        /// that array long enough.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetWavelength(Int32 nMeasureType, ref float pdarrWavelength);

        /// <summary>
        /// The same pointer rule applies here as in the wavelength call.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetRealTimeSpectrum(Int32 nMeasureType, ref float pdarrIntensity);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetAverageIntensityInMeasurement(Int32 nMeasureType, ref double pdAvgIntensity);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetAverageIntensity(Int32 nMeasureType, ref double pdAvgIntensity);
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerCalibrationIncidentAngle(ref double pdMSE);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerSystemCalibration(ref double pdMSE);

        /// <summary>
        /// Each of the three refs is a single pointer, so each must point at storage large enough
        /// for everything the native side writes.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetMeasurementSpectrum(Int32 nMeasureType, ref double pdarrPsi,
            ref double pdarrDelta, ref double pdarrReflectivity);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerSingleRotate_SystemCalibration(ref double pMSE);

        //Trigger Mode
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerSetTriggerMode(bool bMultiTimesMode);

        /// <summary>
        /// The getter below takes no out parameter, so whatever it reports comes back as its Int32
        /// result.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerSetFliterControlLevel(int nFilterIndex, int iNum);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerGetFliterControlLevel(int nFilterIndex);

        /// <summary>
        /// This is a different export from SetMeasureTime at the top, and it also takes a measure
        /// type.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerSetMeasureTime(Int32 nMeasureType, double dMeasureTime);

        /// <summary>
        /// The file name goes in as raw bytes with no string conversion. The caller chooses the
        /// encoding and adds any terminating zero byte the native side reads up to.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerDataAnalysisCreateSme(Int32 nMeasureType, double dRotation,
            double dGOF, Byte[] sSpectrumFileName);
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerMeasureStandardSample(Int32 i30nmor100nm);

        /// <summary>
        /// By default a bool marshals as a four-byte Win32 BOOL, where nonzero means true. The
        /// trigger-mode flag and the ref bool further down follow the same rule.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerInstallProbe(bool bInstall);

        /// <summary>
        /// ref Byte hands over the address of one byte, so callers pass the first element of a byte
        /// buffer that is long enough for the text written into it.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisGetSampleProfile(ref Byte pcarrProfilename);
        /// <summary>
        /// Unlike the byte-buffer getter above, this name goes in as a managed string converted to
        /// ANSI.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisSetSampleProfile(Int32 nMeasureType, string pcarrProfilename);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisGetSampleLayers(Int32 nMeasureType, ref Int32 piProfilelayers);
        /// <summary>
        /// The attribute still applies to the declaration after the blank line.
        /// </summary>
        [DllImport("Ellipsometer.dll")]

        public static extern Int32 DataAnalysisGetSampleLayerThickness(Int32 nMeasureType, Int32 iLayer, ref double pdThickness, ref double pdMSE, ref double pdGOF);

        /// <summary>
        /// Three spectrum outputs use the first-element pointer pattern, and MSE and GOF come back
        /// as single scalars.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisGetSimulateSpectrum(Int32 nMeasureType, ref double pdarrPsi,
            ref double pdarrDelta, ref double pdarrReflectivity, ref double pdMSE, ref double pdGOF);

        /// <summary>
        /// The material names read here and in the two getters below land in caller-sized byte
        /// buffers, as with the profile name.
        /// </summary>
        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisGetSampleLayerMaterial(Int32 iLayer, ref Byte pstrLayerMaterialName);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisGetSampleSubstrateMaterial(ref Byte pstrSubstrateMaterialName);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 DataAnalysisGetSampleAmbientMaterial(ref Byte pstrAmbientMaterialName);

        /// <summary>
        /// EntryPoint binds this managed name to the DataAnalysis-prefixed export. Searching the
        /// native exports needs that export name, and the next three declarations work the same
        /// way.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "DataAnalysisGetLayerMaterialConstant")]
        public static extern Int32 EllipsometerGetLayerMaterialConstant(Int32 iLayer, ref double pdarrN, ref double pdarrK, ref double pdarrWave);
        /// <summary>
        /// The wavelength is passed by value, and n and k come back through the two refs.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "DataAnalysisGetLayerMaterialConstantForSingleWave")]
        public static extern Int32 EllipsometerGetLayerMaterialConstantForSingleWave(Int32 iLayer, double pdarrWave, ref double pdarrN, ref double pdarrK);

        [DllImport("Ellipsometer.dll", EntryPoint = "DataAnalysisGetSampleLayerThicknessOriginal")]
        public static extern Int32 EllipsometerGetSampleLayerThicknessOriginal(Int32 iLayer, ref double pdThickness);

        [DllImport("Ellipsometer.dll", EntryPoint = "DataAnalysisGetSampleLayersOriginal")]
        public static extern Int32 EllipsometerGetSampleLayersOriginal(ref Int32 piProfilelayers);

        [DllImport("Ellipsometer.dll")]
        public static extern Int32 EllipsometerTerminate();

        /// <summary>
        /// This is the only call into the fitting library. The two input arrays are passed by
        /// pointer, and iPoints tells the native side how many points to read, so it must not
        /// exceed either array's length. struct_para is a ref array with SizeConst 3, so three
        /// doubles are copied back into a managed array after the call.
        /// </summary>
        [DllImport("newFindFocusFitProgram.dll", EntryPoint = "EllipsometerLMGaussianCalc")]
        public static extern Int32 EllipsometerLMGaussianCalc(Double[] xdata, Double[] ydata_m, Int32 iPoints, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] ref Double[] struct_para);

        [DllImport("Ellipsometer.dll", EntryPoint = "DataAnalysisGetProfileParamStatus")]
        public static extern Int32 DataAnalysisGetProfileParamStatus(Int32 nType, ref bool bEnable, ref double dValue);

        /// <summary>
        /// The report information is written into a byte buffer that starts at the referenced byte.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "DataAnalysis_GetProfileReportparam")]
        public static extern Int32 DataAnalysis_GetProfileReportparam(Int32 nMeasureType, ref byte reportParamInfo);

        //OCDDLL
        [DllImport("Ellipsometer.dll", EntryPoint = "OCDLoadLibrary", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 OCDLoadLibrary(string szpath);

        /// <summary>
        /// The managed name drops "Path" from the export name. StringBuilder marshals as a writable
        /// ANSI buffer sized by its Capacity, so set Capacity before calling; the written text
        /// appears in the builder afterwards.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "OCDGetStructurePicturePath", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 OCDGetStructurePicture(StringBuilder szpath);

        /// <summary>
        /// pPsi and pDelta are declared as 2050-element output arrays, so allocate at least that
        /// many doubles for each. Because they are blittable, they are pinned and filled in place.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "OCDSimulateSpectrum", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 OCDSimulateSpectrum(
            double dAzimuthAngle,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 2050)] double[] pPsi,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 2050)] double[] pDelta,
            ref double dMse,
            ref double dGof
        );

        /// <summary>
        /// A Byte[,] marshals as one contiguous row-major block, so with 64 columns row 2 starts at
        /// byte 128. The caller chooses both dimensions.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "OCDGetParameterNames", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 OCDGetParameterNames(
            Byte[,] strParamName
        );

        /// <summary>
        /// pvalue is declared with room for 1000 doubles, and MSE and GOF come back through the
        /// refs.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "OCDGetParameterValues", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 OCDGetParameterValues(
            ref double dMse,
            ref double dGof,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 1000)] double[] pvalue
        );

        /// <summary>
        /// Both strings are input-only ANSI copies, because a string parameter cannot carry text
        /// back.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "OCDReadParamName", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern Int32 OCDReadParamName(string szLibpath, string strParamName);

        /// <summary>
        /// fxValues holds 2050 floats and fyValues holds 8200, which is four times as many. nxSize
        /// comes back by ref, and the name, type, axis and size fields are byte buffers passed by
        /// first-element reference.
        /// </summary>
        [DllImport("Ellipsometer.dll", EntryPoint = "EllipsometerGetAllSpectrum")]
        public static extern Int32 EllipsometerGetAllSpectrum(Int32 nMeasureType, ref Int32 nxSize, ref Byte xName,
            [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 2050)]float[] fxValues,ref Byte yNames, ref Byte yLineTypes, ref Byte yValueAxis, ref Byte yValueSize, 
            [Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 8200)]float[] fyValues);
    }
}
