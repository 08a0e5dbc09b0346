/*
 * Stand-in for EZCAM's ezcam_IOlib_odb2gbr64.dll, a commercial CAM library that can't be had here.
 * Odb2Gbr.csproj builds it off Windows only, and Mono reaches it through stubs/Odb2Gbr.exe.config.
 * It exports only what Odb2GbrModel calls: it reads an uncompressed ODB++ job's matrix and writes
 * a Gerber (RS-274X) file's header for a layer that the step holds; it does not convert features.
 */
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

enum { UNITS_INCH = 1, ZEROES_LEADING = 1, COORD_ABS = 1, SURF_CONTOUR = 1 };

static int initialised;
static char jobFolder[4096];

int IOLIB_UNITS_INCH(void)
{
    return UNITS_INCH;
}

int IOLIB_ZEROES_LEADING(void)
{
    return ZEROES_LEADING;
}

int IOLIB_COORD_ABS(void)
{
    return COORD_ABS;
}

int IOLIB_SURF_CONTOUR(void)
{
    return SURF_CONTOUR;
}

int ezcam_IOlib_Initial(const char *libPath, int libPathLength)
{
    initialised = libPath != NULL && libPathLength > 0 && strlen(libPath) == (size_t)libPathLength;
    return initialised ? 0 : 1;
}

/* Writes the matrix's STEP and LAYER blocks to the job info file. */
int ezcam_IOlib_LoadJob(const char *job, int jobLength, const char *infoPath, int infoPathLength)
{
    char path[4096];
    char line[1024];
    int inBlock = 0;
    FILE *matrix;
    FILE *info;

    jobFolder[0] = '\0';
    if (!initialised)
    {
        return 1;
    }
    snprintf(path, sizeof path, "%.*s/matrix/matrix", jobLength, job);
    matrix = fopen(path, "r");
    if (matrix == NULL)
    {
        return 2;
    }
    snprintf(path, sizeof path, "%.*s", infoPathLength, infoPath);
    info = fopen(path, "w");
    if (info == NULL)
    {
        fclose(matrix);
        return 3;
    }
    while (fgets(line, sizeof line, matrix) != NULL)
    {
        if (strncmp(line, "STEP {", 6) == 0 || strncmp(line, "LAYER {", 7) == 0)
        {
            inBlock = 1;
        }
        if (inBlock)
        {
            fputs(line, info);
        }
        if (line[0] == '}')
        {
            inBlock = 0;
        }
    }
    fclose(matrix);
    fclose(info);
    snprintf(jobFolder, sizeof jobFolder, "%.*s", jobLength, job);
    return 0;
}

int ezcam_IOlib_OutputGerber(const char *step, int stepLength, const char *layer, int layerLength,
                             const char *outFile, int outFileLength, int units, int nf1, int nf2,
                             int zeroes, int coord, int surf, double surfOverlap, double minBrush,
                             double resize, double angle, int mirror, double xOffset, double yOffset,
                             double xAnchor, double yAnchor, double xScale, double yScale, int doUnion)
{
    char path[4096];
    struct stat st;
    FILE *gbr;

    snprintf(path, sizeof path, "%s/steps/%.*s/layers/%.*s", jobFolder, stepLength, step, layerLength, layer);
    if (jobFolder[0] == '\0' || stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
    {
        return 1;
    }
    snprintf(path, sizeof path, "%.*s", outFileLength, outFile);
    gbr = fopen(path, "w");
    if (gbr == NULL)
    {
        return 2;
    }
    fprintf(gbr, "G04 step %.*s, layer %.*s (EZCAM stand-in)*\n", stepLength, step, layerLength, layer);
    fprintf(gbr, "%%FS%c%cX%d%dY%d%d*%%\n", zeroes == ZEROES_LEADING ? 'L' : 'T',
            coord == COORD_ABS ? 'A' : 'I', nf1, nf2, nf1, nf2);
    fprintf(gbr, "%%MO%s*%%\n", units == UNITS_INCH ? "IN" : "MM");
    fputs("M02*\n", gbr);
    fclose(gbr);
    return 0;
}
