/* Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, which Mono lacks.
   Tools.IniFile calls them through DllImport("kernel32"); the dllmap in the program's .config maps
   that name to this library (libinifile.so, built with the program) on systems other than Windows.
   Sections and keys are matched without regard to letter case, values are trimmed, and a backslash
   in the path is a folder separator. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct
{
    const char *a;
    size_t n;
} Teil;

static Teil trimmen(const char *a, const char *e)
{
    Teil t;
    while (a < e && isspace((unsigned char)*a))
        a++;
    while (e > a && isspace((unsigned char)e[-1]))
        e--;
    t.a = a;
    t.n = (size_t)(e - a);
    return t;
}

static int gleich(Teil t, const char *s)
{
    return strlen(s) == t.n && strncasecmp(t.a, s, t.n) == 0;
}

/* 1: section header, name in *name; 2: key=value in *name and *wert; 0: empty or other line */
static int zeile(const char *a, const char *e, Teil *name, Teil *wert)
{
    Teil t = trimmen(a, e);
    const char *zeichen;
    if (t.n == 0 || t.a[0] == ';')
        return 0;
    if (t.a[0] == '[' && (zeichen = memchr(t.a, ']', t.n)) != NULL)
    {
        *name = trimmen(t.a + 1, zeichen);
        return 1;
    }
    if ((zeichen = memchr(t.a, '=', t.n)) == NULL)
        return 0;
    *name = trimmen(t.a, zeichen);
    *wert = trimmen(zeichen + 1, t.a + t.n);
    return 2;
}

static char *pfad(const char *datei)
{
    char *p = strdup(datei), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* The whole file, or NULL with *laenge 0 when it can't be read. */
static char *lesen(const char *datei, size_t *laenge)
{
    char *p = pfad(datei), *text = NULL;
    FILE *f = fopen(p, "rb");
    *laenge = 0;
    if (f != NULL)
    {
        fseek(f, 0, SEEK_END);
        *laenge = (size_t)ftell(f);
        fseek(f, 0, SEEK_SET);
        text = malloc(*laenge + 1);
        *laenge = fread(text, 1, *laenge, f);
        fclose(f);
    }
    free(p);
    return text;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *datei)
{
    size_t laenge;
    char *text = lesen(datei, &laenge);
    const char *a, *e, *ende = text + laenge;
    Teil name, wert, gefunden;
    int drin = 0, art;
    gefunden.a = def != NULL ? def : "";
    gefunden.n = strlen(gefunden.a);
    for (a = text; a < ende; a = e + 1)
    {
        if ((e = memchr(a, '\n', (size_t)(ende - a))) == NULL)
            e = ende;
        art = zeile(a, e, &name, &wert);
        if (art == 1)
            drin = gleich(name, section);
        else if (art == 2 && drin && gleich(name, key))
        {
            gefunden = wert;
            break;
        }
    }
    /* cut to the buffer, which also holds the closing zero */
    if (gefunden.n > (size_t)size - 1)
        gefunden.n = (size_t)size - 1;
    memcpy(ret, gefunden.a, gefunden.n);
    ret[gefunden.n] = '\0';
    free(text);
    return (int)gefunden.n;
}

/* Replaces the key's line, or adds it after the section's last entry, or adds the section at the
   end; every other line stays as it was. */
long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *datei)
{
    size_t laenge, a, e, von, bis;
    char *text = lesen(datei, &laenge), *p = pfad(datei);
    const char *z;
    Teil name, wert;
    int drin = 0, art, stufe = 0;   /* 0: no such section, 1: section without the key, 2: key found */
    FILE *f;
    von = bis = laenge;
    for (a = 0; a < laenge; a = e + 1)
    {
        z = memchr(text + a, '\n', laenge - a);
        e = z != NULL ? (size_t)(z - text) : laenge;
        art = zeile(text + a, text + e, &name, &wert);
        if (art == 1 && (drin = gleich(name, section)))
            stufe = 1;
        else if (art == 2 && drin && gleich(name, key))
        {
            von = a;
            bis = e;
            stufe = 2;
            break;
        }
        if (drin && art != 0)
            von = bis = e < laenge ? e + 1 : laenge;
    }
    f = fopen(p, "wb");
    free(p);
    if (f == NULL)
    {
        free(text);
        return 0;
    }
    fwrite(text, 1, von, f);
    if (stufe < 2 && von > 0 && text[von - 1] != '\n')
        fputc('\n', f);
    if (stufe == 0)
        fprintf(f, "[%s]\n", section);
    fprintf(f, stufe == 2 ? "%s=%s" : "%s=%s\n", key, val);
    fwrite(text + bis, 1, laenge - bis, f);
    fclose(f);
    free(text);
    return 1;
}
