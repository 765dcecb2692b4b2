/* Stand-in for the two kernel32 calls that IniFile makes, GetPrivateProfileString and
 * WritePrivateProfileString, which Mono on Linux lacks. The build compiles it with gcc into
 * libkernel32.so beside the assemblies that use IniFile. Strings come and go as UTF-16
 * (CharSet.Unicode); the INI file is UTF-8 text. Section and key names match without regard
 * to case; a missing file, section or key gives the default; a write adds or replaces the key,
 * creating the file or the section; a null value deletes the key; a null key deletes the
 * section. */
#define _GNU_SOURCE
#include <ctype.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct {
    char **line;
    int count;
} Lines;

static char *to_utf8(const uint16_t *text) {
    if (!text)
        return NULL;
    size_t length = 0;
    while (text[length])
        length++;
    size_t inLeft = length * 2, outLeft = length * 3;
    char *result = calloc(outLeft + 1, 1), *in = (char *)text, *out = result;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &in, &inLeft, &out, &outLeft);
    iconv_close(cd);
    return result;
}

static int to_utf16(const char *text, uint16_t *result, int size) {
    if (size <= 0)
        return 0;
    size_t inLeft = strlen(text), outLeft = (size_t)(size - 1) * 2;
    char *in = (char *)text, *out = (char *)result;
    iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
    iconv(cd, &in, &inLeft, &out, &outLeft);
    iconv_close(cd);
    int length = (int)((out - (char *)result) / 2);
    result[length] = 0;
    return length;
}

static Lines read_lines(const char *path) {
    Lines lines = {NULL, 0};
    FILE *file = fopen(path, "r");
    if (!file)
        return lines;
    char *line = NULL;
    size_t capacity = 0;
    while (getline(&line, &capacity, file) >= 0) {
        line[strcspn(line, "\r\n")] = 0;
        lines.line = realloc(lines.line, sizeof(char *) * (lines.count + 1));
        lines.line[lines.count++] = strdup(line);
    }
    free(line);
    fclose(file);
    return lines;
}

static void free_lines(Lines *lines) {
    for (int i = 0; i < lines->count; i++)
        free(lines->line[i]);
    free(lines->line);
}

/* Removes `removed` lines at `at`, then inserts `inserted` there unless it is NULL. */
static void splice(Lines *lines, int at, int removed, char *inserted) {
    for (int i = at; i < at + removed; i++)
        free(lines->line[i]);
    memmove(lines->line + at, lines->line + at + removed, sizeof(char *) * (lines->count - at - removed));
    lines->count -= removed;
    if (!inserted)
        return;
    lines->line = realloc(lines->line, sizeof(char *) * (lines->count + 1));
    memmove(lines->line + at + 1, lines->line + at, sizeof(char *) * (lines->count - at));
    lines->line[at] = inserted;
    lines->count++;
}

static char *trim(char *text) {
    while (isspace((unsigned char)*text))
        text++;
    size_t length = strlen(text);
    while (length && isspace((unsigned char)text[length - 1]))
        text[--length] = 0;
    return text;
}

static int same_name(const char *text, size_t length, const char *name) {
    while (length && isspace((unsigned char)*text)) {
        text++;
        length--;
    }
    while (length && isspace((unsigned char)text[length - 1]))
        length--;
    return length == strlen(name) && strncasecmp(text, name, length) == 0;
}

/* The line of the section's header, or -1; *end is set to the line after the section. */
static int find_section(const Lines *lines, const char *section, int *end) {
    int start = -1;
    for (int i = 0; i < lines->count; i++) {
        const char *open = lines->line[i] + strspn(lines->line[i], " \t");
        const char *close = strchr(open, ']');
        if (*open != '[' || !close)
            continue;
        if (start >= 0) {
            *end = i;
            return start;
        }
        if (same_name(open + 1, close - open - 1, section))
            start = i;
    }
    *end = lines->count;
    return start;
}

/* The line of the key between the section's header at start and end, or -1. */
static int find_key(const Lines *lines, int start, int end, const char *key) {
    for (int i = start + 1; i < end; i++) {
        const char *equals = strchr(lines->line[i], '=');
        if (equals && same_name(lines->line[i], equals - lines->line[i], key))
            return i;
    }
    return -1;
}

int GetPrivateProfileString(const uint16_t *section16, const uint16_t *key16, const uint16_t *default16,
                            uint16_t *result, int size, const uint16_t *path16) {
    char *section = to_utf8(section16), *key = to_utf8(key16), *defaultValue = to_utf8(default16),
         *path = to_utf8(path16);
    Lines lines = read_lines(path);
    int end, start = find_section(&lines, section, &end);
    int at = start < 0 ? -1 : find_key(&lines, start, end, key);
    const char *value = defaultValue ? defaultValue : "";
    if (at >= 0)
        value = trim(strchr(lines.line[at], '=') + 1);
    int length = to_utf16(value, result, size);
    free_lines(&lines);
    free(section);
    free(key);
    free(defaultValue);
    free(path);
    return length;
}

long WritePrivateProfileString(const uint16_t *section16, const uint16_t *key16, const uint16_t *value16,
                               const uint16_t *path16) {
    char *section = to_utf8(section16), *key = to_utf8(key16), *value = to_utf8(value16), *path = to_utf8(path16);
    char *entry = NULL;
    if (key && value && asprintf(&entry, "%s=%s", key, value) < 0)
        entry = NULL;
    Lines lines = read_lines(path);
    int end, start = find_section(&lines, section, &end);
    if (!key) {
        if (start >= 0)
            splice(&lines, start, end - start, NULL);
    } else if (start < 0) {
        if (entry) {
            char *header = NULL;
            if (asprintf(&header, "[%s]", section) >= 0)
                splice(&lines, lines.count, 0, header);
            splice(&lines, lines.count, 0, entry);
        }
    } else {
        int at = find_key(&lines, start, end, key);
        if (at >= 0) {
            splice(&lines, at, 1, entry);
        } else if (entry) {
            while (end > start + 1 && !lines.line[end - 1][strspn(lines.line[end - 1], " \t")])
                end--;
            splice(&lines, end, 0, entry);
        }
    }
    FILE *file = fopen(path, "w");
    if (file) {
        for (int i = 0; i < lines.count; i++)
            fprintf(file, "%s\n", lines.line[i]);
        fclose(file);
    }
    free_lines(&lines);
    free(section);
    free(key);
    free(value);
    free(path);
    return file != NULL;
}
