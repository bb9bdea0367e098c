/*
 * Stand-in for Ellipsometer.dll, the Solriro S1M1 instrument's own library with its analysis
 * software, which these machines lack. It is not the maker's code: a plain device written from the
 * driver's calls. Every answer is computed from what it was given and from its state; nothing is
 * random. 0 is success, anything else a failure.
 *
 * - Every call but SetMeasureTime and EllipsometerInitialize fails before EllipsometerInitialize and
 *   after EllipsometerTerminate. EllipsometerInitialize starts from a clean state, but for the
 *   measure time.
 * - The sample profile is a text file, looked up by the name as given, then in the recipe folder
 *   that the driver's ListRecipes reads. Its first line names the ambient and its last line the
 *   substrate, each with an optional n and k (1 0 and 3.88 0.02 where left out); each line between
 *   is a layer "material thickness_nm n k", top layer first. Layer index 0 is the one on the substrate.
 * - The spectrometer has PIXELS pixels from WAVE_FIRST to WAVE_LAST nm. Its intensity is a lamp
 *   spectrum times the measure time (ms), halved by each level of each filter.
 * - A measurement gives psi, delta and reflectivity of the profile's sample by the thin-film
 *   (characteristic matrix) formula at INCIDENT_ANGLE degrees, n and k being the same at every
 *   wavelength. The fit moves the layer thicknesses from the profile's by least squares to lower
 *   the MSE, the mean squared difference of psi and delta in degrees; GOF is 1 / (1 + MSE).
 * - OCD: a library is a text file of "name value" lines; its simulated spectrum is a sum of
 *   interference terms, one for each value, scaled by the cosine of the azimuth.
 */
#include <complex.h>
#include <stdio.h>
#include "LevenbergMarquardt.h"

#define EXPORT __attribute__((visibility("default")))

#define PIXELS 1024
#define WAVE_FIRST 190.0
#define WAVE_LAST 1000.0
#define INCIDENT_ANGLE 70.0
#define FILTERS 4
#define MAX_LAYERS 20       /* the driver's GetSampleThickness holds 20 layers */
#define NAME_SIZE 64        /* the driver reads a material name into 64 bytes */
#define PATH_SIZE 260
#define OCD_PARAMETERS 100  /* the driver reads 100 parameter names of 100 bytes */
#define OCD_NAME_SIZE 100
#define RECIPE_FOLDER ".\\SE\\Rcp"

enum
{
    OK = 0,
    NOT_INITIALIZED = 1,
    BAD_ARGUMENT = 2,
    NO_PROFILE = 3,
    BAD_PROFILE = 4,
    NO_MEASUREMENT = 5,
    NOT_CALIBRATED = 6,
    NO_LIBRARY = 7,
    BAD_LIBRARY = 8,
    FILE_ERROR = 9,
    NO_FIT = 10
};

typedef struct
{
    char name[PATH_SIZE], ambient[NAME_SIZE], substrate[NAME_SIZE], material[MAX_LAYERS][NAME_SIZE];
    double ambientN, ambientK, substrateN, substrateK;
    double thickness[MAX_LAYERS], n[MAX_LAYERS], k[MAX_LAYERS];
    int layers;
} Profile;

static struct
{
    int initialized, measureType, multiTimesTrigger, probeInstalled, darkCalibrated, standardCalibrated;
    int filterLevel[FILTERS];
    double measureTime;
    int hasProfile, measured, ocdParameters;
    Profile profile;
    double measuredIntensity, psi[PIXELS], delta[PIXELS], reflectivity[PIXELS];
    double thickness[MAX_LAYERS], mse, gof;
    char ocdName[OCD_PARAMETERS][OCD_NAME_SIZE];
    double ocdValue[OCD_PARAMETERS], ocdMse, ocdGof;
} device = { .measureTime = 100 };

#define REQUIRE(condition, code) if (!(condition)) return (code)
#define REQUIRE_INITIALIZED() REQUIRE(device.initialized, NOT_INITIALIZED)

static double Wavelength(int pixel)
{
    return WAVE_FIRST + (WAVE_LAST - WAVE_FIRST) * pixel / (PIXELS - 1);
}

static int Blank(const char *line)
{
    return strspn(line, " \t\r\n") == strlen(line);
}

static double Intensity(int pixel)
{
    double intensity = 50 * device.measureTime * exp(-pow((Wavelength(pixel) - 550) / 350, 2));
    for (int i = 0; i < FILTERS; i++)
    {
        intensity *= pow(0.5, device.filterLevel[i]);
    }
    return intensity;
}

static double AverageIntensity(void)
{
    double sum = 0;
    for (int i = 0; i < PIXELS; i++)
    {
        sum += Intensity(i);
    }
    return sum / PIXELS;
}

/* The admittance of a medium for s (p = 0) or p (p = 1) light; s0 is n0 sin(angle) of the ambient. */
static double complex Admittance(double complex n, double complex s0, int p)
{
    double complex cosine = csqrt(n * n - s0 * s0) / n;
    return p ? n / cosine : n * cosine;
}

static void Model(const double *thickness, double wave, double *psi, double *delta, double *reflectivity)
{
    const Profile *sample = &device.profile;
    double complex n0 = sample->ambientN - I * sample->ambientK, ns = sample->substrateN - I * sample->substrateK;
    double complex s0 = n0 * sin(INCIDENT_ANGLE * M_PI / 180), r[2];

    for (int p = 0; p < 2; p++)
    {
        double complex m00 = 1, m01 = 0, m10 = 0, m11 = 1;
        for (int j = sample->layers - 1; j >= 0; j--)
        {
            double complex nj = sample->n[j] - I * sample->k[j], eta = Admittance(nj, s0, p);
            double complex phase = 2 * M_PI * thickness[j] * csqrt(nj * nj - s0 * s0) / wave;
            double complex a00 = ccos(phase), a01 = I * csin(phase) / eta, a10 = I * eta * csin(phase);
            double complex t00 = m00 * a00 + m01 * a10, t01 = m00 * a01 + m01 * a00;
            double complex t10 = m10 * a00 + m11 * a10, t11 = m10 * a01 + m11 * a00;
            m00 = t00;
            m01 = t01;
            m10 = t10;
            m11 = t11;
        }
        double complex e0 = Admittance(n0, s0, p), es = Admittance(ns, s0, p);
        double complex b = m00 + m01 * es, c = m10 + m11 * es;
        r[p] = (e0 * b - c) / (e0 * b + c);
    }
    double complex rho = -r[1] / r[0]; /* r_p in Fresnel's sign convention */
    *psi = atan(cabs(rho)) * 180 / M_PI;
    *delta = carg(rho) * 180 / M_PI;
    *reflectivity = (pow(cabs(r[0]), 2) + pow(cabs(r[1]), 2)) / 2;
}

static void ModelSpectrum(const double *thickness, double *psi, double *delta, double *reflectivity)
{
    for (int i = 0; i < PIXELS; i++)
    {
        Model(thickness, Wavelength(i), &psi[i], &delta[i], &reflectivity[i]);
    }
}

/* The differences of a spectrum's psi, then delta, from the measurement's. */
static void Differences(const double *psi, const double *delta, double *residual)
{
    for (int i = 0; i < PIXELS; i++)
    {
        residual[i] = psi[i] - device.psi[i];
        residual[PIXELS + i] = remainder(delta[i] - device.delta[i], 360);
    }
}

static void FilmResiduals(const double *thickness, double *residual)
{
    double psi[PIXELS], delta[PIXELS], reflectivity[PIXELS];
    ModelSpectrum(thickness, psi, delta, reflectivity);
    Differences(psi, delta, residual);
}

static void MseAndGof(double sumOfSquares, double *mse, double *gof)
{
    *mse = sumOfSquares / (2 * PIXELS);
    *gof = 1 / (1 + *mse);
}

/* The MSE and GOF of a spectrum against the measurement. */
static void Compare(const double *psi, const double *delta, double *mse, double *gof)
{
    double residual[2 * PIXELS];
    Differences(psi, delta, residual);
    MseAndGof(Dot(residual, residual, 2 * PIXELS), mse, gof);
}

static double Mse(const double *thickness)
{
    double residual[2 * PIXELS], mse, gof;
    FilmResiduals(thickness, residual);
    MseAndGof(Dot(residual, residual, 2 * PIXELS), &mse, &gof);
    return mse;
}

/* Fits the layer thicknesses to the measurement, from the profile's. */
static int Fit(void)
{
    memcpy(device.thickness, device.profile.thickness, sizeof device.thickness);
    double sumOfSquares = LevenbergMarquardt(device.profile.layers, device.thickness, 2 * PIXELS, FilmResiduals);
    REQUIRE(sumOfSquares >= 0, NO_FIT);
    MseAndGof(sumOfSquares, &device.mse, &device.gof);
    return OK;
}

static int LoadProfile(const char *name, Profile *profile)
{
    char path[PATH_SIZE + 16], text[256], line[MAX_LAYERS + 2][256];
    int count = 0;
    FILE *file = fopen(name, "r");

    if (file == NULL)
    {
        snprintf(path, sizeof path, "%s/%s", RECIPE_FOLDER, name);
        file = fopen(path, "r");
    }
    REQUIRE(file != NULL, NO_PROFILE);
    while (fgets(text, sizeof text, file) != NULL)
    {
        if (Blank(text))
        {
            continue;
        }
        if (count == MAX_LAYERS + 2)
        {
            fclose(file);
            return BAD_PROFILE;
        }
        strcpy(line[count++], text);
    }
    fclose(file);
    REQUIRE(count >= 2, BAD_PROFILE);

    memset(profile, 0, sizeof *profile);
    snprintf(profile->name, sizeof profile->name, "%s", name);
    profile->ambientN = 1;
    profile->substrateN = 3.88;
    profile->substrateK = 0.02;
    sscanf(line[0], "%63s %lf %lf", profile->ambient, &profile->ambientN, &profile->ambientK);
    sscanf(line[count - 1], "%63s %lf %lf", profile->substrate, &profile->substrateN, &profile->substrateK);
    profile->layers = count - 2;
    for (int i = 1; i < count - 1; i++)
    {
        int j = count - 2 - i;
        REQUIRE(sscanf(line[i], "%63s %lf %lf %lf", profile->material[j], &profile->thickness[j], &profile->n[j], &profile->k[j]) == 4, BAD_PROFILE);
    }
    return OK;
}

static double Noise(void)
{
    return 1 / AverageIntensity();
}

static void WriteFloats(const double *values, float *target)
{
    for (int i = 0; i < PIXELS; i++)
    {
        target[i] = (float)values[i];
    }
}

/* Acquisition */

EXPORT int SetMeasureTime(double measureTime)
{
    REQUIRE(measureTime > 0, BAD_ARGUMENT);
    device.measureTime = measureTime;
    return OK;
}

EXPORT int EllipsometerInitialize(int measureType)
{
    double measureTime = device.measureTime;
    memset(&device, 0, sizeof device);
    device.measureTime = measureTime;
    device.measureType = measureType;
    device.initialized = 1;
    return OK;
}

EXPORT int EllipsometerTerminate(void)
{
    REQUIRE_INITIALIZED();
    device.initialized = 0;
    return OK;
}

EXPORT int EllipsometerSetMeasureTime(int measureType, double measureTime)
{
    REQUIRE_INITIALIZED();
    return SetMeasureTime(measureTime);
}

EXPORT int EllipsometerSetTriggerMode(int multiTimesMode)
{
    REQUIRE_INITIALIZED();
    device.multiTimesTrigger = multiTimesMode;
    return OK;
}

EXPORT int EllipsometerInstallProbe(int install)
{
    REQUIRE_INITIALIZED();
    device.probeInstalled = install;
    return OK;
}

EXPORT int EllipsometerSetFliterControlLevel(int filterIndex, int level)
{
    REQUIRE_INITIALIZED();
    REQUIRE(filterIndex >= 0 && filterIndex < FILTERS, BAD_ARGUMENT);
    device.filterLevel[filterIndex] = level;
    return OK;
}

/* The level, or a negative code. */
EXPORT int EllipsometerGetFliterControlLevel(int filterIndex)
{
    REQUIRE(device.initialized, -NOT_INITIALIZED);
    REQUIRE(filterIndex >= 0 && filterIndex < FILTERS, -BAD_ARGUMENT);
    return device.filterLevel[filterIndex];
}

EXPORT int EllipsometerGetWavePixelSize(int *pixelSize)
{
    REQUIRE_INITIALIZED();
    *pixelSize = PIXELS;
    return OK;
}

EXPORT int EllipsometerGetWavelength(int measureType, float *wavelength)
{
    REQUIRE_INITIALIZED();
    for (int i = 0; i < PIXELS; i++)
    {
        wavelength[i] = (float)Wavelength(i);
    }
    return OK;
}

EXPORT int EllipsometerGetRealTimeSpectrum(int measureType, float *intensity)
{
    REQUIRE_INITIALIZED();
    for (int i = 0; i < PIXELS; i++)
    {
        intensity[i] = (float)Intensity(i);
    }
    return OK;
}

EXPORT int EllipsometerGetAverageIntensity(int measureType, double *average)
{
    REQUIRE_INITIALIZED();
    *average = AverageIntensity();
    return OK;
}

EXPORT int EllipsometerGetAverageIntensityInMeasurement(int measureType, double *average)
{
    REQUIRE_INITIALIZED();
    REQUIRE(device.measured, NO_MEASUREMENT);
    *average = device.measuredIntensity;
    return OK;
}

EXPORT int EllipsometerOptimizeIntensity(int measureType, float *maxIntensity)
{
    REQUIRE_INITIALIZED();
    *maxIntensity = 0;
    for (int i = 0; i < PIXELS; i++)
    {
        *maxIntensity = fmaxf(*maxIntensity, (float)Intensity(i));
    }
    return OK;
}

/* Calibration */

EXPORT int FilmThicknessDarkSampleCalibration(void)
{
    REQUIRE_INITIALIZED();
    device.darkCalibrated = 1;
    return OK;
}

EXPORT int FilmThicknessStandardSampleCalibration(int measureType, double thickness, const char *profilePath)
{
    Profile standard;
    REQUIRE_INITIALIZED();
    REQUIRE(device.darkCalibrated, NOT_CALIBRATED);
    REQUIRE(thickness > 0, BAD_ARGUMENT);
    int result = LoadProfile(profilePath, &standard);
    REQUIRE(result == OK, result);
    device.standardCalibrated = 1;
    return OK;
}

EXPORT int EllipsometerMeasureStandardSample(int standard30nmOr100nm)
{
    REQUIRE_INITIALIZED();
    REQUIRE(device.standardCalibrated, NOT_CALIBRATED);
    REQUIRE(standard30nmOr100nm == 30 || standard30nmOr100nm == 100, BAD_ARGUMENT);
    return OK;
}

/* On the measured sample: how far it is from its profile, plus the noise of the light. */
EXPORT int EllipsometerCalibrationIncidentAngle(double *mse)
{
    REQUIRE_INITIALIZED();
    REQUIRE(device.measured, NO_MEASUREMENT);
    *mse = Mse(device.profile.thickness) + Noise();
    return OK;
}

/* Two rotations: half the noise of one. */
EXPORT int EllipsometerSystemCalibration(double *mse)
{
    REQUIRE_INITIALIZED();
    REQUIRE(device.darkCalibrated, NOT_CALIBRATED);
    *mse = Noise() / 2;
    return OK;
}

EXPORT int EllipsometerSingleRotate_SystemCalibration(double *mse)
{
    REQUIRE_INITIALIZED();
    REQUIRE(device.darkCalibrated, NOT_CALIBRATED);
    *mse = Noise();
    return OK;
}

/* Sample profile */

EXPORT int DataAnalysisSetSampleProfile(int measureType, const char *profileName)
{
    REQUIRE_INITIALIZED();
    int result = LoadProfile(profileName, &device.profile);
    device.hasProfile = result == OK;
    device.measured = 0;
    memcpy(device.thickness, device.profile.thickness, sizeof device.thickness);
    device.mse = device.gof = 0;
    return result;
}

#define REQUIRE_PROFILE() REQUIRE_INITIALIZED(); REQUIRE(device.hasProfile, NO_PROFILE)
#define REQUIRE_LAYER(layer) REQUIRE_PROFILE(); REQUIRE((layer) >= 0 && (layer) < device.profile.layers, BAD_ARGUMENT)

EXPORT int DataAnalysisGetSampleProfile(char *profileName)
{
    REQUIRE_PROFILE();
    strcpy(profileName, device.profile.name);
    return OK;
}

EXPORT int DataAnalysisGetSampleLayers(int measureType, int *layers)
{
    REQUIRE_PROFILE();
    *layers = device.profile.layers;
    return OK;
}

EXPORT int DataAnalysisGetSampleLayersOriginal(int *layers)
{
    return DataAnalysisGetSampleLayers(device.measureType, layers);
}

EXPORT int DataAnalysisGetSampleLayerThickness(int measureType, int layer, double *thickness, double *mse, double *gof)
{
    REQUIRE_LAYER(layer);
    *thickness = device.thickness[layer];
    *mse = device.mse;
    *gof = device.gof;
    return OK;
}

EXPORT int DataAnalysisGetSampleLayerThicknessOriginal(int layer, double *thickness)
{
    REQUIRE_LAYER(layer);
    *thickness = device.profile.thickness[layer];
    return OK;
}

EXPORT int DataAnalysisGetSampleLayerMaterial(int layer, char *material)
{
    REQUIRE_LAYER(layer);
    strcpy(material, device.profile.material[layer]);
    return OK;
}

EXPORT int DataAnalysisGetSampleSubstrateMaterial(char *material)
{
    REQUIRE_PROFILE();
    strcpy(material, device.profile.substrate);
    return OK;
}

EXPORT int DataAnalysisGetSampleAmbientMaterial(char *material)
{
    REQUIRE_PROFILE();
    strcpy(material, device.profile.ambient);
    return OK;
}

EXPORT int DataAnalysisGetLayerMaterialConstant(int layer, double *n, double *k, double *wave)
{
    REQUIRE_LAYER(layer);
    for (int i = 0; i < PIXELS; i++)
    {
        n[i] = device.profile.n[layer];
        k[i] = device.profile.k[layer];
        wave[i] = Wavelength(i);
    }
    return OK;
}

EXPORT int DataAnalysisGetLayerMaterialConstantForSingleWave(int layer, double wave, double *n, double *k)
{
    REQUIRE_LAYER(layer);
    REQUIRE(wave >= WAVE_FIRST && wave <= WAVE_LAST, BAD_ARGUMENT);
    *n = device.profile.n[layer];
    *k = device.profile.k[layer];
    return OK;
}

/* Whether layer number layer exists, and its thickness. */
EXPORT int DataAnalysisGetProfileParamStatus(int layer, int *enable, double *value)
{
    REQUIRE_PROFILE();
    *enable = layer >= 0 && layer < device.profile.layers;
    *value = *enable ? device.thickness[layer] : 0;
    return OK;
}

/* The layers' names and thicknesses, top layer first, as "name=thickness;" */
EXPORT int DataAnalysis_GetProfileReportparam(int measureType, char *report)
{
    REQUIRE_PROFILE();
    *report = '\0';
    for (int j = device.profile.layers - 1; j >= 0; j--)
    {
        sprintf(report + strlen(report), "%s=%.4f;", device.profile.material[j], device.thickness[j]);
    }
    return OK;
}

/* Measurement and analysis */

EXPORT int EllipsometerGetSpectrometerDataSet(int measureType)
{
    REQUIRE_PROFILE();
    ModelSpectrum(device.profile.thickness, device.psi, device.delta, device.reflectivity);
    device.measuredIntensity = AverageIntensity();
    device.measured = 1;
    return OK;
}

#define REQUIRE_MEASUREMENT() REQUIRE_INITIALIZED(); REQUIRE(device.measured, NO_MEASUREMENT)

EXPORT int EllipsometerGetMeasurementSpectrum(int measureType, double *psi, double *delta, double *reflectivity)
{
    REQUIRE_MEASUREMENT();
    memcpy(psi, device.psi, sizeof device.psi);
    memcpy(delta, device.delta, sizeof device.delta);
    memcpy(reflectivity, device.reflectivity, sizeof device.reflectivity);
    return OK;
}

EXPORT int EllipsometerBeginGetSimulate(int seType, double azimuthAngle)
{
    REQUIRE_MEASUREMENT();
    return Fit();
}

EXPORT int DataAnalysisGetSimulateSpectrum(int measureType, double *psi, double *delta, double *reflectivity, double *mse, double *gof)
{
    REQUIRE_PROFILE();
    ModelSpectrum(device.thickness, psi, delta, reflectivity);
    *mse = device.mse;
    *gof = device.gof;
    return OK;
}

/* Wavelengths, then measured psi and delta and the model's, with the names and line layout that
   EllipsometerDriverSim gives, its x name among them. */
EXPORT int EllipsometerGetAllSpectrum(int measureType, int *xSize, char *xName, float *xValues, char *yNames,
    char *yLineTypes, char *yValueAxis, char *yValueSize, float *yValues)
{
    double psi[PIXELS], delta[PIXELS], reflectivity[PIXELS], wave[PIXELS];
    REQUIRE_MEASUREMENT();
    ModelSpectrum(device.thickness, psi, delta, reflectivity);
    for (int i = 0; i < PIXELS; i++)
    {
        wave[i] = Wavelength(i);
    }
    *xSize = PIXELS;
    strcpy(xName, "wavelengrh");
    strcpy(yNames, "psi;delta;model-psi;model-delta;");
    strcpy(yLineTypes, "1;1;0;0;");
    strcpy(yValueAxis, "1;2;1;2;");
    WriteFloats(wave, xValues);
    WriteFloats(device.psi, yValues);
    WriteFloats(device.delta, yValues + PIXELS);
    WriteFloats(psi, yValues + 2 * PIXELS);
    WriteFloats(delta, yValues + 3 * PIXELS);
    return OK;
}

EXPORT int EllipsometerDataAnalysisCreateSme(int measureType, double rotation, double gof, const char *fileName)
{
    REQUIRE_MEASUREMENT();
    FILE *file = fopen(fileName, "w");
    REQUIRE(file != NULL, FILE_ERROR);
    fprintf(file, "Rotation=%g\nGOF=%g\nWavelength Psi Delta Reflectivity\n", rotation, gof);
    for (int i = 0; i < PIXELS; i++)
    {
        fprintf(file, "%.3f %.6f %.6f %.6f\n", Wavelength(i), device.psi[i], device.delta[i], device.reflectivity[i]);
    }
    fclose(file);
    return OK;
}

/* OCD */

EXPORT int OCDLoadLibrary(const char *path)
{
    char text[256], name[OCD_NAME_SIZE];
    double value;
    int count = 0;
    REQUIRE_INITIALIZED();
    FILE *file = fopen(path, "r");
    REQUIRE(file != NULL, NO_LIBRARY);
    device.ocdParameters = 0;
    memset(device.ocdName, 0, sizeof device.ocdName);
    while (fgets(text, sizeof text, file) != NULL)
    {
        if (Blank(text))
        {
            continue;
        }
        if (count == OCD_PARAMETERS || sscanf(text, "%99s %lf", name, &value) != 2)
        {
            fclose(file);
            return BAD_LIBRARY;
        }
        strcpy(device.ocdName[count], name);
        device.ocdValue[count++] = value;
    }
    fclose(file);
    REQUIRE(count > 0, BAD_LIBRARY);
    device.ocdParameters = count;
    device.ocdMse = device.ocdGof = 0;
    return OK;
}

#define REQUIRE_LIBRARY() REQUIRE_INITIALIZED(); REQUIRE(device.ocdParameters > 0, NO_LIBRARY)

/* Compared with the measurement where there is one. The spectrum is made apart and copied out last:
   the driver passes one array as both psi and delta. */
EXPORT int OCDSimulateSpectrum(double azimuthAngle, double *psi, double *delta, double *mse, double *gof)
{
    double modelPsi[PIXELS], modelDelta[PIXELS];
    REQUIRE_LIBRARY();
    for (int i = 0; i < PIXELS; i++)
    {
        double sumCos = 0, sumSin = 0;
        for (int p = 0; p < device.ocdParameters; p++)
        {
            double phase = 4 * M_PI * device.ocdValue[p] / Wavelength(i);
            sumCos += cos(phase);
            sumSin += sin(phase);
        }
        modelPsi[i] = 45 + 20 * sumCos / device.ocdParameters * cos(azimuthAngle * M_PI / 180);
        modelDelta[i] = 90 + 80 * sumSin / device.ocdParameters;
    }
    device.ocdMse = device.ocdGof = 0;
    if (device.measured)
    {
        Compare(modelPsi, modelDelta, &device.ocdMse, &device.ocdGof);
    }
    memcpy(psi, modelPsi, sizeof modelPsi);
    memcpy(delta, modelDelta, sizeof modelDelta);
    *mse = device.ocdMse;
    *gof = device.ocdGof;
    return OK;
}

EXPORT int OCDGetParameterNames(char names[][OCD_NAME_SIZE])
{
    REQUIRE_LIBRARY();
    memcpy(names, device.ocdName, sizeof device.ocdName);
    return OK;
}

EXPORT int OCDGetParameterValues(double *mse, double *gof, double *values)
{
    REQUIRE_LIBRARY();
    *mse = device.ocdMse;
    *gof = device.ocdGof;
    memcpy(values, device.ocdValue, device.ocdParameters * sizeof(double));
    return OK;
}
