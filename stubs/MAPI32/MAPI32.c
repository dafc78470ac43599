/* Stand-in for the mail client behind Simple MAPI's MAPI32.DLL, of which TALTANOR.Common's
 * MAPIMailMessage calls MAPISendMail. No mail client runs here, so the message is handed to a
 * mail outbox folder instead: it is written as one MIME file (.eml) with its recipients, subject,
 * body and attachments (base64) into $HOME/Outbox. Returns 0, or the MAPI code of the failure:
 * 11 an attachment not found, 4 the file not written. Mono maps the DLL name to this library by
 * the <dllmap> in TALTANOR.Common.dll.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/stat.h>

typedef struct
{
    unsigned int reserved;
    unsigned int recipClass;
    char *name;
    char *address;
    unsigned int eidSize;
    void *entryID;
} MapiRecipDesc;

typedef struct
{
    unsigned int reserved;
    unsigned int flags;
    unsigned int position;
    char *pathName;
    char *fileName;
    void *fileType;
} MapiFileDesc;

typedef struct
{
    unsigned int reserved;
    char *subject;
    char *noteText;
    char *messageType;
    char *dateReceived;
    char *conversationID;
    unsigned int flags;
    MapiRecipDesc *originator;
    unsigned int recipCount;
    MapiRecipDesc *recips;
    unsigned int fileCount;
    MapiFileDesc *files;
} MapiMessage;

/* Windows paths keep their backslashes in the message; the files are read by their Linux path. */
static void LocalPath(const char *path, char *local, size_t size)
{
    size_t i;

    for (i = 0; i + 1 < size && path[i] != '\0'; i++)
    {
        local[i] = path[i] == '\\' ? '/' : path[i];
    }
    local[i] = '\0';
}

static void WriteBase64(FILE *out, FILE *in)
{
    static const char digits[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    unsigned char block[57];
    size_t count, i;

    while ((count = fread(block, 1, sizeof(block), in)) > 0)
    {
        for (i = 0; i < count; i += 3)
        {
            unsigned int bits = block[i] << 16 | (i + 1 < count ? block[i + 1] << 8 : 0) | (i + 2 < count ? block[i + 2] : 0);
            fputc(digits[bits >> 18 & 63], out);
            fputc(digits[bits >> 12 & 63], out);
            fputc(i + 1 < count ? digits[bits >> 6 & 63] : '=', out);
            fputc(i + 2 < count ? digits[bits & 63] : '=', out);
        }
        fputc('\n', out);
    }
}

unsigned int MAPISendMail(void *session, void *uiParam, MapiMessage *message, unsigned int flags, unsigned int reserved)
{
    static const char *headers[] = { "To", "To", "Cc", "Bcc" };
    static const char boundary[] = "MAPI32-stand-in";
    char folder[4096], file[4200], local[4096];
    const char *name;
    unsigned int i;
    FILE *out, *in;

    for (i = 0; i < message->fileCount; i++)
    {
        LocalPath(message->files[i].pathName, local, sizeof(local));
        if (access(local, R_OK) != 0)
        {
            return 11;
        }
    }

    snprintf(folder, sizeof(folder), "%s/Outbox", getenv("HOME") ? getenv("HOME") : ".");
    mkdir(folder, 0777);
    snprintf(file, sizeof(file), "%s/%ld-%d.eml", folder, (long)time(NULL), (int)getpid());
    for (i = 1; access(file, F_OK) == 0; i++)
    {
        snprintf(file, sizeof(file), "%s/%ld-%d-%u.eml", folder, (long)time(NULL), (int)getpid(), i);
    }
    out = fopen(file, "w");
    if (out == NULL)
    {
        return 4;
    }

    for (i = 0; i < message->recipCount; i++)
    {
        MapiRecipDesc *recip = &message->recips[i];
        fprintf(out, "%s: %s", headers[recip->recipClass <= 3 ? recip->recipClass : 1], recip->name ? recip->name : "");
        fprintf(out, recip->address ? " <%s>\n" : "\n", recip->address);
    }
    fprintf(out, "Subject: %s\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"%s\"\n\n", message->subject ? message->subject : "", boundary);
    fprintf(out, "--%s\nContent-Type: text/plain; charset=utf-8\n\n%s\n", boundary, message->noteText ? message->noteText : "");
    for (i = 0; i < message->fileCount; i++)
    {
        LocalPath(message->files[i].fileName ? message->files[i].fileName : message->files[i].pathName, local, sizeof(local));
        name = strrchr(local, '/') ? strrchr(local, '/') + 1 : local;
        fprintf(out, "--%s\nContent-Type: application/octet-stream; name=\"%s\"\n", boundary, name);
        fprintf(out, "Content-Disposition: attachment; filename=\"%s\"\nContent-Transfer-Encoding: base64\n\n", name);
        LocalPath(message->files[i].pathName, local, sizeof(local));
        in = fopen(local, "rb");
        if (in != NULL)
        {
            WriteBase64(out, in);
            fclose(in);
        }
    }
    fprintf(out, "--%s--\n", boundary);
    return fclose(out) == 0 ? 0 : 4;
}
