/*
 * Least squares by Levenberg-Marquardt, shared by the stand-ins for the instrument's libraries: it
 * moves the n parameters p to lower the sum of squares of the m residuals that residuals() gives
 * for them, with a Jacobian taken by forward differences. It returns the sum of squares reached,
 * or -1 where the normal equations are singular.
 */
#include <math.h>
#include <string.h>

#define LM_MAX_PARAMETERS 20
#define LM_MAX_RESIDUALS 2048

typedef void (*Residuals)(const double *p, double *r);

static double Dot(const double *a, const double *b, int m)
{
    double sum = 0;
    for (int i = 0; i < m; i++)
    {
        sum += a[i] * b[i];
    }
    return sum;
}

/* Gauss-Jordan elimination of the n x n system held with its right-hand side, column n, in a. */
static int Solve(int n, double a[][LM_MAX_PARAMETERS + 1], double *v)
{
    for (int c = 0; c < n; c++)
    {
        int pivot = c;
        for (int r = c + 1; r < n; r++)
        {
            if (fabs(a[r][c]) > fabs(a[pivot][c]))
            {
                pivot = r;
            }
        }
        if (a[pivot][c] == 0)
        {
            return 0;
        }
        for (int j = 0; j <= n; j++)
        {
            double t = a[c][j];
            a[c][j] = a[pivot][j];
            a[pivot][j] = t;
        }
        for (int r = 0; r < n; r++)
        {
            double f = r == c ? 0 : a[r][c] / a[c][c];
            for (int j = c; j <= n; j++)
            {
                a[r][j] -= f * a[c][j];
            }
        }
    }
    for (int i = 0; i < n; i++)
    {
        v[i] = a[i][n] / a[i][i];
    }
    return 1;
}

static double LevenbergMarquardt(int n, double *p, int m, Residuals residuals)
{
    static double r[LM_MAX_RESIDUALS], trial[LM_MAX_RESIDUALS], jacobian[LM_MAX_PARAMETERS][LM_MAX_RESIDUALS];
    double lambda = 1e-3;

    residuals(p, r);
    double error = Dot(r, r, m);
    for (int iteration = 0; iteration < 200 && lambda < 1e10 && error > 0; iteration++)
    {
        double a[LM_MAX_PARAMETERS][LM_MAX_PARAMETERS + 1], step[LM_MAX_PARAMETERS], next[LM_MAX_PARAMETERS];
        for (int j = 0; j < n; j++)
        {
            double kept = p[j], h = 1e-7 * fmax(1, fabs(kept));
            p[j] = kept + h;
            residuals(p, jacobian[j]);
            p[j] = kept;
            for (int i = 0; i < m; i++)
            {
                jacobian[j][i] = (jacobian[j][i] - r[i]) / h;
            }
        }
        for (int j = 0; j < n; j++)
        {
            for (int k = 0; k < n; k++)
            {
                a[j][k] = Dot(jacobian[j], jacobian[k], m) * (j == k ? 1 + lambda : 1);
            }
            a[j][n] = -Dot(jacobian[j], r, m);
        }
        if (!Solve(n, a, step))
        {
            return -1;
        }
        for (int j = 0; j < n; j++)
        {
            next[j] = p[j] + step[j];
        }
        residuals(next, trial);
        double trialError = Dot(trial, trial, m);
        if (trialError < error)
        {
            memcpy(p, next, n * sizeof *p);
            memcpy(r, trial, m * sizeof *r);
            error = trialError;
            lambda /= 10;
        }
        else
        {
            lambda *= 10;
        }
    }
    return error;
}
