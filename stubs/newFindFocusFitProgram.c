/*
 * Stand-in for newFindFocusFitProgram.dll, the instrument's focus-fit library, which these machines
 * lack. It is not the maker's code: it is written from the driver's one call. It fits a Gaussian
 *     y = amplitude * exp(-(x - centre)^2 / (2 * width^2))
 * to the points of a focus scan, starting from the guess it is given in parameters[0..2]
 * (amplitude, centre, width), and writes the fitted values back there.
 */
#include "LevenbergMarquardt.h"

#define EXPORT __attribute__((visibility("default")))

enum { OK = 0, TOO_FEW_POINTS = 1, TOO_MANY_POINTS = 2, NO_PEAK = 3, NO_FIT = 4 };

static const double *scanX, *scanY;
static int scanPoints;

static void GaussianResiduals(const double *p, double *r)
{
    for (int i = 0; i < scanPoints; i++)
    {
        double u = (scanX[i] - p[1]) / p[2];
        r[i] = p[0] * exp(-u * u / 2) - scanY[i];
    }
}

EXPORT int EllipsometerLMGaussianCalc(const double *x, const double *y, int points, double **parameters)
{
    int top = 0;

    if (points < 3)
    {
        return TOO_FEW_POINTS;
    }
    if (points > LM_MAX_RESIDUALS)
    {
        return TOO_MANY_POINTS;
    }
    for (int i = 1; i < points; i++)
    {
        if (y[i] > y[top])
        {
            top = i;
        }
    }
    if (top == 0 || top == points - 1)
    {
        return NO_PEAK;
    }

    scanX = x;
    scanY = y;
    scanPoints = points;
    double *p = *parameters;
    if (LevenbergMarquardt(3, p, points, GaussianResiduals) < 0 || !isfinite(p[0] + p[1] + p[2]))
    {
        return NO_FIT;
    }
    return OK;
}
