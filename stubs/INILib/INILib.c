/* Stand-in for the native INI library "INILib" (ReadString ... ReadSection) and for kernel32's
 * WritePrivateProfileString, which AudioSpy's Settings imports and which don't exist off Windows.
 * Reads and writes Windows INI files: "[Section]" and "key=value" lines, names compared without
 * case, lists joined by CRLF. Built by the build into AudioSpy's output folder as libINILib.so. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define RESULT_CAPACITY 5000

typedef struct { char **lines; int count; } ini_file;

static void path_of(const char *ini, char *path, size_t size)
{
    size_t i;
    snprintf(path, size, "%s", ini ? ini : "");
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
}

static int is_blank(const char *s)
{
    while (isspace((unsigned char)*s)) s++;
    return *s == 0;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

static void add_line(ini_file *f, int at, const char *text)
{
    f->lines = realloc(f->lines, (f->count + 1) * sizeof(char *));
    memmove(f->lines + at + 1, f->lines + at, (f->count - at) * sizeof(char *));
    f->lines[at] = strdup(text);
    f->count++;
}

static void remove_line(ini_file *f, int at)
{
    free(f->lines[at]);
    memmove(f->lines + at, f->lines + at + 1, (f->count - at - 1) * sizeof(char *));
    f->count--;
}

static ini_file load(const char *ini)
{
    ini_file f = { NULL, 0 };
    char path[4096], line[8192];
    FILE *in;
    path_of(ini, path, sizeof path);
    if ((in = fopen(path, "r")) == NULL) return f;
    while (fgets(line, sizeof line, in)) {
        line[strcspn(line, "\r\n")] = 0;
        add_line(&f, f.count, line);
    }
    fclose(in);
    return f;
}

static int save(const char *ini, ini_file *f)
{
    char path[4096];
    FILE *out;
    int i;
    path_of(ini, path, sizeof path);
    if ((out = fopen(path, "w")) == NULL) return 0;
    for (i = 0; i < f->count; i++) fprintf(out, "%s\r\n", f->lines[i]);
    return fclose(out) == 0;
}

static void release(ini_file *f)
{
    while (f->count > 0) remove_line(f, f->count - 1);
    free(f->lines);
}

/* The section's name when the line is a "[Section]" header, else NULL; kept in buffer. */
static const char *section_name(const char *line, char *buffer, size_t size)
{
    char *name, *close;
    snprintf(buffer, size, "%s", line);
    name = trim(buffer);
    if (*name != '[' || (close = strrchr(name, ']')) == NULL) return NULL;
    *close = 0;
    return trim(name + 1);
}

/* The line of the section's header, or -1. */
static int find_section(ini_file *f, const char *section)
{
    char buffer[8192];
    const char *name;
    int i;
    for (i = 0; i < f->count; i++)
        if ((name = section_name(f->lines[i], buffer, sizeof buffer)) && strcasecmp(name, section) == 0) return i;
    return -1;
}

/* The line after the section's last line. */
static int section_end(ini_file *f, int header)
{
    char buffer[8192];
    int i = header + 1;
    while (i < f->count && section_name(f->lines[i], buffer, sizeof buffer) == NULL) i++;
    return i;
}

/* Splits a "key=value" line into trimmed parts held in buffer; 0 when the line is no key. */
static int split_key(const char *line, char *buffer, size_t size, char **key, char **value)
{
    char *equals;
    snprintf(buffer, size, "%s", line);
    if ((equals = strchr(buffer, '=')) == NULL) return 0;
    *equals = 0;
    *key = trim(buffer);
    *value = trim(equals + 1);
    return **key != 0 && **key != ';';
}

static int find_key(ini_file *f, int header, const char *key)
{
    char buffer[8192], *name, *value;
    int i, end = section_end(f, header);
    for (i = header + 1; i < end; i++)
        if (split_key(f->lines[i], buffer, sizeof buffer, &name, &value) && strcasecmp(name, key) == 0) return i;
    return -1;
}

static void copy_result(char *result, const char *text)
{
    snprintf(result, RESULT_CAPACITY, "%s", text);
}

static void append_result(char *result, const char *text)
{
    size_t used = strlen(result);
    snprintf(result + used, RESULT_CAPACITY - used, used > 0 ? "\r\n%s" : "%s", text);
}

/* Reads the key's value into a buffer of the caller's; NULL when there is no such key. */
static const char *read_value(const char *ini, const char *section, const char *ident, char *buffer, size_t size)
{
    ini_file f = load(ini);
    char line[8192], *name, *value;
    int header = find_section(&f, section ? section : ""), at;
    const char *result = NULL;
    if (header >= 0 && ident && (at = find_key(&f, header, ident)) >= 0) {
        split_key(f.lines[at], line, sizeof line, &name, &value);
        snprintf(buffer, size, "%s", value);
        result = buffer;
    }
    release(&f);
    return result;
}

/* Writes the key (value NULL deletes it; key NULL deletes the section); 1 on success. */
static int write_value(const char *ini, const char *section, const char *key, const char *value)
{
    ini_file f = load(ini);
    char line[8192];
    int header, at, ok;
    if (section == NULL) { release(&f); return 0; }
    header = find_section(&f, section);
    if (key == NULL) {
        if (header >= 0) {
            int end = section_end(&f, header);
            while (end-- > header) remove_line(&f, header);
        }
    } else if (value == NULL) {
        if (header >= 0 && (at = find_key(&f, header, key)) >= 0) remove_line(&f, at);
    } else {
        if (header < 0) {
            snprintf(line, sizeof line, "[%s]", section);
            add_line(&f, f.count, line);
            header = f.count - 1;
        }
        snprintf(line, sizeof line, "%s=%s", key, value);
        if ((at = find_key(&f, header, key)) >= 0) {
            free(f.lines[at]);
            f.lines[at] = strdup(line);
        } else {
            at = section_end(&f, header);
            while (at > header + 1 && is_blank(f.lines[at - 1])) at--;
            add_line(&f, at, line);
        }
    }
    ok = save(ini, &f);
    release(&f);
    return ok;
}

void ReadString(const char *ini, const char *section, const char *ident, const char *defaultValue, char *result)
{
    char buffer[RESULT_CAPACITY];
    const char *value = read_value(ini, section, ident, buffer, sizeof buffer);
    copy_result(result, value ? value : (defaultValue ? defaultValue : ""));
}

void WriteString(const char *ini, const char *section, const char *ident, const char *value)
{
    write_value(ini, section, ident, value ? value : "");
}

int ReadInteger(const char *ini, const char *section, const char *ident, int defaultValue)
{
    char buffer[64], *end;
    const char *value = read_value(ini, section, ident, buffer, sizeof buffer);
    long number;
    if (value == NULL || *value == 0) return defaultValue;
    number = strtol(value, &end, 10);
    return *end == 0 ? (int)number : defaultValue;
}

void WriteInteger(const char *ini, const char *section, const char *ident, int value)
{
    char text[32];
    snprintf(text, sizeof text, "%d", value);
    write_value(ini, section, ident, text);
}

/* The section's keys (values 0) or its "key=value" lines (values 1). */
static void read_keys(const char *ini, const char *section, char *result, int values)
{
    ini_file f = load(ini);
    char buffer[8192], line[8192], *name, *value;
    int header = find_section(&f, section ? section : ""), i, end;
    copy_result(result, "");
    if (header >= 0) {
        end = section_end(&f, header);
        for (i = header + 1; i < end; i++) {
            if (!split_key(f.lines[i], buffer, sizeof buffer, &name, &value)) continue;
            snprintf(line, sizeof line, "%s=%s", name, value);
            append_result(result, values ? line : name);
        }
    }
    release(&f);
}

void ReadSection(const char *ini, const char *section, char *result)
{
    read_keys(ini, section, result, 0);
}

void ReadSectionValues(const char *ini, const char *section, char *result)
{
    read_keys(ini, section, result, 1);
}

void ReadSections(const char *ini, char *result)
{
    ini_file f = load(ini);
    char buffer[8192];
    const char *name;
    int i;
    copy_result(result, "");
    for (i = 0; i < f.count; i++)
        if ((name = section_name(f.lines[i], buffer, sizeof buffer))) append_result(result, name);
    release(&f);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    return write_value(file, section, key, value);
}
