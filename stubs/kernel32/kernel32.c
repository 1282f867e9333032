/* Stand-in for the two INI functions of Windows' kernel32 that IniFile imports, built to
   libkernel32.so beside the assemblies so that Mono finds DllImport("kernel32"). Section and key
   names compare ignoring case, with blanks around names and values trimmed. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* The file's whole text, or NULL when it can't be read. */
static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(n + 1);
    text[fread(text, 1, n, f)] = 0;
    fclose(f);
    return text;
}

/* Trims [*s, *e) of blanks. */
static void trim(const char **s, const char **e)
{
    while (*s < *e && isspace((unsigned char)**s)) (*s)++;
    while (*e > *s && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same(const char *s, const char *e, const char *name)
{
    return strlen(name) == (size_t)(e - s) && strncasecmp(s, name, e - s) == 0;
}

/* Finds key in [section]: sets *section_end to where a new key line of the section goes (or NULL
   when the section is absent), and returns the key's line with its value in [*value, *value_end),
   or NULL. */
static const char *find(const char *text, const char *section, const char *key,
                        const char **section_end, const char **value, const char **value_end)
{
    int inside = 0;
    *section_end = NULL;
    for (const char *line = text; *line; ) {
        const char *end = strchr(line, '\n');
        const char *next = end ? end + 1 : line + strlen(line);
        if (!end) end = next;
        const char *s = line, *e = end;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *close = memchr(s, ']', e - s);
            if (close) {
                s++;
                trim(&s, &close);
                inside = same(s, close, section);
                if (inside && !*section_end) *section_end = next;
            }
        } else if (inside) {
            if (s < e) *section_end = next;
            const char *eq = memchr(s, '=', e - s);
            if (eq) {
                const char *k = eq;
                trim(&s, &k);
                if (same(s, k, key)) {
                    *value = eq + 1;
                    *value_end = e;
                    trim(value, value_end);
                    return line;
                }
            }
        }
        line = next;
    }
    return NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *defaultValue,
                            char *buffer, int size, const char *path)
{
    char *text = read_all(path);
    const char *section_end, *value = defaultValue ? defaultValue : "", *value_end = NULL;
    if (!text || !find(text, section, key, &section_end, &value, &value_end))
        value_end = value + strlen(value);
    int n = value_end - value;
    if (n > size - 1) n = size - 1;
    memcpy(buffer, value, n);
    buffer[n] = 0;
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char *text = read_all(path);
    if (!text) text = calloc(1, 1);
    const char *section_end, *old, *old_end;
    const char *line = find(text, section, key, &section_end, &old, &old_end);
    const char *cut = line ? line : section_end ? section_end : text + strlen(text);
    const char *rest = line ? strchr(line, '\n') : cut;
    if (!rest) rest = line + strlen(line);
    else if (line) rest++;
    FILE *f = fopen(path, "wb");
    if (!f) { free(text); return 0; }
    fwrite(text, 1, cut - text, f);
    if (cut > text && cut[-1] != '\n') fputc('\n', f);
    if (!line && !section_end) fprintf(f, "[%s]\n", section);
    fprintf(f, "%s=%s\n", key, value);
    fputs(rest, f);
    free(text);
    return fclose(f) == 0;
}
