/* Stand-in for VCSConversions.dll, the scanner's native conversion library, which cannot be had
 * and does not exist under Mono. It holds the three entry points that ScannerDataViewer's
 * DataConversion (DataLoaders/DataConversion.cs) declares, written from their callers
 * (ScmDataLoader, and AlmeVel.Converter, the LCM converter that writes version-5 files with all-zero tokens):
 * - SetScannerUnitsConfiguration: the file's units setting; non-zero shows the alternate units.
 * - tok_Evaluate: the scanner's token equations are not known here, so it leaves the raw value
 *   unchanged, as an all-zero (empty) token block must.
 * - ConvertValueByParams: a numeric value is a fixed-point number with PrimaryDecimals decimals in
 *   the primary units; it is shown in the units that the movie PID's unit string (or the units
 *   setting) asks for, converted between °C/°F, km/h/mph and kPa/"Hg/psi. Text types become their
 *   text; 0x11551155 (no value) becomes "N/A".
 * Mono maps the DLL name to this library by the <dllmap> in the program's .config. */
#include <ctype.h>
#include <stddef.h>
#include <stdio.h>
#include <string.h>

#define NO_VALUE 0x11551155
#define MOVIE_PID_UNIT_STRING_LENGTH 8

/* The marshalled layout of ConversionData (sequential, natural alignment, ANSI strings). */
typedef struct
{
    short ConversionType;
    const char *PrimaryUnits;
    const char *AlternateUnits;
    unsigned char PrimaryDecimals;
    unsigned char AlternateDecimals;
    const char *Equation;
    const char *UnitsArray[200];
    unsigned char UnitsArrayItems;
    unsigned char GenericData[10];
    unsigned char BaseTokens[1000];
    char MoviePidUnitString[MOVIE_PID_UNIT_STRING_LENGTH];
} ConversionData;

_Static_assert(offsetof(ConversionData, MoviePidUnitString) == 2651 && sizeof(ConversionData) == 2664,
               "ConversionData must match its marshalled layout on a 64-bit machine");

enum
{
    VCI_CONV_STR = 3,
    VCI_CONV_ASCII = 5,
    VCI_CONV_ASCII_SP = 14,
    USE_TIME_CONVERSION = 16,
    VCI_CONV_4TO8_BYTE_STR = 20,
    VCI_CONV_VAG_STRINGLIST = 21,
    USE_RATIO_PID_CONVERSION = 33,
    VCI_CONV_BCD_ASCII = 40 + 24
};

/* Each unit: its name and the factor and offset that take it to its quantity's base unit. */
static const struct
{
    const char *name;
    int quantity;
    double factor;
    double offset;
} units[] =
{
    { "C", 1, 1.0, 0.0 }, { "F", 1, 5.0 / 9.0, -32.0 * 5.0 / 9.0 },
    { "KPH", 2, 1.0, 0.0 }, { "KM/H", 2, 1.0, 0.0 }, { "MPH", 2, 1.609344, 0.0 },
    { "KPA", 3, 1.0, 0.0 }, { "\"HG", 3, 3.386389, 0.0 }, { "INHG", 3, 3.386389, 0.0 }, { "PSI", 3, 6.894757, 0.0 }
};

static unsigned char scannerUnitsConfiguration;

void SetScannerUnitsConfiguration(unsigned char unitsConfiguration)
{
    scannerUnitsConfiguration = unitsConfiguration;
}

int tok_Evaluate(const unsigned char *tokens, int count, const int *data, void *pSP, long long *pHybridInfo)
{
    (void)tokens;
    (void)pSP;
    (void)pHybridInfo;
    return (count > 0 && data != NULL) ? data[0] : 0;
}

/* The table index of a units text, ignoring case, blanks and a degree sign; -1 if unknown. */
static int FindUnit(const char *text, size_t length)
{
    char name[16];
    size_t n = 0;
    size_t i;

    for (i = 0; text != NULL && i < length && text[i] != '\0'; i++)
    {
        unsigned char c = (unsigned char)text[i];
        if (c < 0x80 && !isspace(c) && n < sizeof(name) - 1)
        {
            name[n++] = (char)toupper(c);
        }
    }
    name[n] = '\0';
    if (n > 3 && strncmp(name, "DEG", 3) == 0)
    {
        memmove(name, name + 3, n - 2);
    }
    for (i = 0; n != 0 && i < sizeof(units) / sizeof(units[0]); i++)
    {
        if (strcmp(name, units[i].name) == 0)
        {
            return (int)i;
        }
    }
    return -1;
}

static double Scale(int value, int decimals)
{
    double scaled = value;
    while (decimals-- > 0)
    {
        scaled /= 10.0;
    }
    return scaled;
}

/* Copies the option at index value of a comma-separated list; 0 when there is none. */
static int CopyOption(const char *list, int value, char *out, int outLength)
{
    const char *end;

    while (list != NULL && value-- > 0)
    {
        list = strchr(list, ',');
        list = list != NULL ? list + 1 : NULL;
    }
    if (list == NULL || value != -1)
    {
        return 0;
    }
    end = strchr(list, ',');
    snprintf(out, outLength, "%.*s", (int)(end != NULL ? (size_t)(end - list) : strlen(list)), list);
    return 1;
}

/* Writes the text of a text-type value; 0 for a numeric type, which it leaves to the caller. */
static int ConvertText(int type, int value, const ConversionData *conv, char *out, int outLength)
{
    unsigned int bits = (unsigned int)value;
    int i;
    int n = 0;

    switch (type)
    {
        case VCI_CONV_STR:
            if (!CopyOption(conv->PrimaryUnits, value, out, outLength))
            {
                snprintf(out, outLength, "%d", value);
            }
            break;
        case VCI_CONV_VAG_STRINGLIST:
            snprintf(out, outLength, "%s", value >= 0 && value < conv->UnitsArrayItems && value < 200 && conv->UnitsArray[value] != NULL
                                           ? conv->UnitsArray[value] : "");
            break;
        case VCI_CONV_ASCII:
        case VCI_CONV_ASCII_SP:
            /* Four characters, the most significant byte first; ASCII_SP shows nulls as spaces. */
            for (i = 24; i >= 0 && n < outLength - 1; i -= 8)
            {
                char c = (char)((bits >> i) & 0xff);
                if (c != '\0' || type == VCI_CONV_ASCII_SP)
                {
                    out[n++] = c != '\0' ? c : ' ';
                }
            }
            out[n] = '\0';
            break;
        case USE_TIME_CONVERSION:
            snprintf(out, outLength, "%02d:%02d:%02d", value / 3600, value / 60 % 60, value % 60);
            break;
        case VCI_CONV_4TO8_BYTE_STR:
            snprintf(out, outLength, "%08X", bits);
            break;
        case USE_RATIO_PID_CONVERSION:
            snprintf(out, outLength, "%.*f:1", conv->PrimaryDecimals, Scale(value, conv->PrimaryDecimals));
            break;
        case VCI_CONV_BCD_ASCII: /* each four bits are one digit */
            snprintf(out, outLength, "%X", bits);
            break;
        default:
            return 0;
    }
    return 1;
}

void ConvertValueByParams(int value, char *valueStr, int valueStrLen, char *unitsStr, int unitStrLen,
                          ConversionData *conv, char *szNotUsed, int bMovie, unsigned char byScannerUnitsConfig)
{
    int type = conv->ConversionType & 0xff;
    int primary = FindUnit(conv->PrimaryUnits, (size_t)-1);
    int alternate = FindUnit(conv->AlternateUnits, (size_t)-1);
    int wanted = bMovie ? FindUnit(conv->MoviePidUnitString, MOVIE_PID_UNIT_STRING_LENGTH) : -1;
    int convertible = primary != -1 && alternate != -1 && units[primary].quantity == units[alternate].quantity;
    int useAlternate;
    double number;

    (void)szNotUsed;
    if (valueStrLen > 0)
    {
        valueStr[0] = '\0';
    }
    if (unitStrLen > 0)
    {
        unitsStr[0] = '\0';
    }
    if (value == NO_VALUE)
    {
        snprintf(valueStr, valueStrLen, "N/A");
        return;
    }
    if (ConvertText(type, value, conv, valueStr, valueStrLen))
    {
        return;
    }

    /* The movie PID's own units decide; when they name neither, the units setting does. */
    if (!convertible)
    {
        useAlternate = 0;
    }
    else if (wanted != -1 && (wanted == primary || wanted == alternate))
    {
        useAlternate = wanted == alternate;
    }
    else
    {
        useAlternate = (byScannerUnitsConfig != 0 ? byScannerUnitsConfig : scannerUnitsConfiguration) != 0;
    }

    number = Scale(value, conv->PrimaryDecimals);
    if (useAlternate)
    {
        number = ((number * units[primary].factor + units[primary].offset) - units[alternate].offset) / units[alternate].factor;
    }
    snprintf(valueStr, valueStrLen, "%.*f", useAlternate ? conv->AlternateDecimals : conv->PrimaryDecimals, number);
    snprintf(unitsStr, unitStrLen, "%s", useAlternate ? conv->AlternateUnits : (conv->PrimaryUnits != NULL ? conv->PrimaryUnits : ""));
}
