/* Stand-in for the Listbar control: the native connection point of its DSSListbarEvents source.
 * A COM object (its first field points to the IConnectionPoint vtable), so that the runtime wraps
 * it in a real RCW, which Marshal.ReleaseComObject needs. Built by Listbar.Stubs.csproj with gcc. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define E_NOTIMPL ((int32_t)0x80004001)
#define E_NOINTERFACE ((int32_t)0x80004002)
#define CONNECT_E_NOCONNECTION ((int32_t)0x80040200)
#define CONNECT_E_ADVISELIMIT ((int32_t)0x80040201)
#define MAX_SINKS 64

typedef struct { uint8_t bytes[16]; } GUID;

typedef struct Unknown Unknown;
struct Unknown {
    const struct {
        int32_t (*QueryInterface)(Unknown *self, const GUID *iid, void **out);
        uint32_t (*AddRef)(Unknown *self);
        uint32_t (*Release)(Unknown *self);
    } *vtbl;
};

typedef struct ConnectionPoint ConnectionPoint;
typedef struct {
    int32_t (*QueryInterface)(ConnectionPoint *self, const GUID *iid, void **out);
    uint32_t (*AddRef)(ConnectionPoint *self);
    uint32_t (*Release)(ConnectionPoint *self);
    int32_t (*GetConnectionInterface)(ConnectionPoint *self, GUID *iid);
    int32_t (*GetConnectionPointContainer)(ConnectionPoint *self, void **container);
    int32_t (*Advise)(ConnectionPoint *self, Unknown *sink, uint32_t *cookie);
    int32_t (*Unadvise)(ConnectionPoint *self, uint32_t cookie);
    int32_t (*EnumConnections)(ConnectionPoint *self, void **connections);
} ConnectionPointVtbl;

struct ConnectionPoint {
    const ConnectionPointVtbl *vtbl;
    uint32_t refs;
    Unknown *sinks[MAX_SINKS]; /* the sink of cookie n is sinks[n - 1] */
};

static const GUID IID_IUnknown = {{0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
/* B196B286-BAB4-101A-B69C-00AA00341D07 */
static const GUID IID_IConnectionPoint = {{0x86, 0xB2, 0x96, 0xB1, 0xB4, 0xBA, 0x1A, 0x10,
                                           0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};

static uint32_t add_ref(ConnectionPoint *self) { return ++self->refs; }

static uint32_t release(ConnectionPoint *self)
{
    uint32_t refs = --self->refs;
    if (refs == 0) {
        for (int i = 0; i < MAX_SINKS; i++)
            if (self->sinks[i])
                self->sinks[i]->vtbl->Release(self->sinks[i]);
        free(self);
    }
    return refs;
}

static int32_t query_interface(ConnectionPoint *self, const GUID *iid, void **out)
{
    if (memcmp(iid, &IID_IUnknown, sizeof *iid) && memcmp(iid, &IID_IConnectionPoint, sizeof *iid)) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    add_ref(self);
    *out = self;
    return S_OK;
}

static int32_t get_connection_interface(ConnectionPoint *self, GUID *iid) { return E_NOTIMPL; }

static int32_t get_connection_point_container(ConnectionPoint *self, void **container) { return E_NOTIMPL; }

static int32_t enum_connections(ConnectionPoint *self, void **connections) { return E_NOTIMPL; }

static int32_t advise(ConnectionPoint *self, Unknown *sink, uint32_t *cookie)
{
    for (int i = 0; i < MAX_SINKS; i++)
        if (!self->sinks[i]) {
            sink->vtbl->AddRef(sink);
            self->sinks[i] = sink;
            *cookie = i + 1;
            return S_OK;
        }
    *cookie = 0;
    return CONNECT_E_ADVISELIMIT;
}

static int32_t unadvise(ConnectionPoint *self, uint32_t cookie)
{
    if (cookie == 0 || cookie > MAX_SINKS || !self->sinks[cookie - 1])
        return CONNECT_E_NOCONNECTION;
    Unknown *sink = self->sinks[cookie - 1];
    self->sinks[cookie - 1] = NULL;
    sink->vtbl->Release(sink);
    return S_OK;
}

static const ConnectionPointVtbl vtbl = {query_interface, add_ref, release, get_connection_interface,
                                         get_connection_point_container, advise, unadvise, enum_connections};

/* A new connection point with no sink, holding one reference for its control. */
ConnectionPoint *listbar_cp_create(void)
{
    ConnectionPoint *self = calloc(1, sizeof *self);
    self->vtbl = &vtbl;
    self->refs = 1;
    return self;
}

/* Copies the advised sinks, at most max of them, into sinks and answers how many it copied. */
int listbar_cp_sinks(ConnectionPoint *self, Unknown **sinks, int max)
{
    int count = 0;
    for (int i = 0; i < MAX_SINKS && count < max; i++)
        if (self->sinks[i])
            sinks[count++] = self->sinks[i];
    return count;
}
