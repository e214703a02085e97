// Plain stand-in for the native HDMV authoring engine (the AS_HDMV_* and AS_Object_* exports that
// the project imports). It authors nothing: it keeps what the project hands it and writes that out.
// Drives are folders under $AS_HDMV_DEVICES, each with a drive.txt of key=value lines (product,
// writes, media, capacity, tray, protected); a written disc is the streams under BDMV/STREAM/ of
// the drive's folder and a plain index, disc.txt.
#include <codecvt>
#include <cstdint>
#include <cstdlib>
#include <algorithm>
#include <cstring>
#include <filesystem>
#include <fstream>
#include <locale>
#include <map>
#include <set>
#include <sstream>
#include <string>
#include <vector>

namespace fs = std::filesystem;
typedef std::u16string ustring;

struct AS_String { const char16_t* chars; };
struct AS_Point { int x, y; };
struct Media { int present, trayOpen, writeProtected, type; uint64_t capacity; };
struct Operand { int status, kind; unsigned char payload[64]; };

struct Impl { int refs = 1; virtual ~Impl() {} };
struct Handle { Impl* impl; };  // every handle starts with its Impl*

static void retain(Impl* impl) { if (impl) ++impl->refs; }
static void release(Impl* impl) { if (impl && --impl->refs == 0) delete impl; }

enum { OK, NOT_INITIALIZED, INVALID_ARGUMENT, NO_SUCH_DEVICE, DEVICE_BUSY, STREAM_ERROR,
       CAPACITY_ERROR, HARDWARE_ERROR, CANCELLED, IMAGE_ERROR };

static const char16_t* messages[][2] = {
    { u"No error", u"Kein Fehler" },
    { u"The engine is not running", u"Die Engine läuft nicht" },
    { u"Invalid argument", u"Ungültiges Argument" },
    { u"No such device", u"Kein solches Gerät" },
    { u"The device is in use", u"Das Gerät wird bereits verwendet" },
    { u"The stream cannot be read", u"Der Stream kann nicht gelesen werden" },
    { u"The streams do not fit on the disc", u"Die Streams passen nicht auf die Disc" },
    { u"The device failed while writing", u"Das Gerät ist beim Schreiben ausgefallen" },
    { u"Cancelled", u"Abgebrochen" },
    { u"The image cannot be read", u"Das Bild kann nicht gelesen werden" },
};

static bool running;
static int language;
static int lastError;
static ustring lastNote;
static std::set<std::string> busy;  // drives selected by a live device

static std::string utf8(const char16_t* text) {
    return text ? std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>().to_bytes(text) : "";
}

static ustring utf16(const std::string& text) {
    return std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>().from_bytes(text);
}

static int fail(int code, const std::string& note = "") {
    lastError = code;
    lastNote = utf16(note);
    return code;
}

template <class T> static T* as(Handle* handle) { return handle ? dynamic_cast<T*>(handle->impl) : nullptr; }

static void put(Handle* handle, Impl* impl) {
    release(handle->impl);
    handle->impl = impl;
}

#define REQUIRE_RUNNING if (!running) return fail(NOT_INITIALIZED)

// --- devices ---

struct DeviceImpl : Impl {
    fs::path folder;
    std::string name;
    std::map<std::string, std::string> facts;
    ustring uname, uproduct;
    bool selected = false;
    ~DeviceImpl() { if (selected) busy.erase(name); }
    std::string fact(const std::string& key) { return facts.count(key) ? facts[key] : ""; }
};

static std::vector<fs::path> deviceFolders() {
    std::vector<fs::path> folders;
    const char* root = getenv("AS_HDMV_DEVICES");
    std::error_code error;
    if (root)
        for (auto& entry : fs::directory_iterator(root, error))
            if (entry.is_directory()) folders.push_back(entry.path());
    std::sort(folders.begin(), folders.end());
    return folders;
}

static int queryDevice(unsigned index, Handle* device, DeviceImpl** found) {
    REQUIRE_RUNNING;
    auto folders = deviceFolders();
    if (index >= folders.size()) return fail(NO_SUCH_DEVICE, std::to_string(index));
    auto* impl = new DeviceImpl();
    impl->folder = folders[index];
    impl->name = impl->folder.filename().string();
    std::ifstream in(impl->folder / "drive.txt");
    for (std::string line; std::getline(in, line);) {
        auto at = line.find('=');
        if (at != std::string::npos) impl->facts[line.substr(0, at)] = line.substr(at + 1);
    }
    impl->uname = utf16(impl->name);
    impl->uproduct = utf16(impl->fact("product"));
    put(device, impl);
    *found = impl;
    return OK;
}

extern "C" int AS_HDMV_GetDeviceCount(unsigned* count) {
    REQUIRE_RUNNING;
    *count = (unsigned)deviceFolders().size();
    return OK;
}

extern "C" int AS_HDMV_QueryDevice(unsigned index, Handle* device) {
    DeviceImpl* impl;
    return queryDevice(index, device, &impl);
}

// Selects the drive for writing: it stays busy until the device is released.
extern "C" int AS_HDMV_SelectDevice(unsigned index, Handle* device) {
    DeviceImpl* impl;
    if (int error = queryDevice(index, device, &impl)) return error;
    if (busy.count(impl->name)) {
        put(device, nullptr);
        return fail(DEVICE_BUSY, impl->name);
    }
    impl->selected = true;
    busy.insert(impl->name);
    return OK;
}

// writes: bit 1 BD, bit 2 DVD.
extern "C" int AS_HDMV_GetDeviceInfo(Handle* device, AS_String* name, AS_String* product, unsigned* writes) {
    auto* impl = as<DeviceImpl>(device);
    if (!impl) return fail(INVALID_ARGUMENT);
    std::string kinds = impl->fact("writes");
    name->chars = impl->uname.c_str();
    product->chars = impl->uproduct.c_str();
    *writes = (kinds.find("BD") != std::string::npos ? 1u : 0u) | (kinds.find("DVD") != std::string::npos ? 2u : 0u);
    return OK;
}

extern "C" int AS_HDMV_GetDeviceMedia(Handle* device, Media* media) {
    auto* impl = as<DeviceImpl>(device);
    if (!impl) return fail(INVALID_ARGUMENT);
    std::string type = impl->fact("media"), capacity = impl->fact("capacity");
    media->present = !type.empty();
    media->type = type.empty() ? 0 : atoi(type.c_str());
    media->capacity = capacity.empty() ? 0 : strtoull(capacity.c_str(), nullptr, 10);
    media->trayOpen = impl->fact("tray") == "open";
    media->writeProtected = impl->fact("protected") == "yes";
    return OK;
}

// --- engine ---

extern "C" int AS_HDMV_SetMessageLanguage(int value) {
    language = value == 1 ? 1 : 0;
    return OK;
}

// Makes the folder a project or the engine works in.
static int createFolder(AS_String* folder) {
    std::error_code error;
    fs::create_directories(utf8(folder->chars), error);
    return error ? fail(INVALID_ARGUMENT, utf8(folder->chars)) : OK;
}

extern "C" int AS_HDMV_Init(AS_String* folder) {
    if (int error = createFolder(folder)) return error;
    running = true;
    return OK;
}

extern "C" int AS_HDMV_Quit() {
    REQUIRE_RUNNING;
    running = false;
    return OK;
}

extern "C" int AS_HDMV_GetErrorMessage(AS_String* message) {
    message->chars = messages[lastError][language];
    return OK;
}

extern "C" int AS_HDMV_GetErrorNote(AS_String* note) {
    note->chars = lastNote.c_str();
    return OK;
}

extern "C" void AS_Object_Release(Handle* self) { put(self, nullptr); }

extern "C" void AS_Object_Assign(Handle* self, Handle* other) {
    retain(other->impl);
    put(self, other->impl);
}

extern "C" void AS_Object_Copy(Handle* self, Handle* other) {
    retain(other->impl);
    self->impl = other->impl;
}

// --- project ---

struct CommandImpl : Impl { int kind = 0; unsigned title = 0; };  // kind 11: jump to title; 0: stop
struct Button { AS_Point at; std::string overlay; CommandImpl* command = nullptr; };
struct PageImpl : Impl {
    std::vector<Button> buttons;
    ~PageImpl() { for (auto& button : buttons) release(button.command); }
};
struct MovieImpl : Impl { std::vector<fs::path> streams; };
struct TitleImpl : Impl {
    unsigned number = 0;
    MovieImpl* movie = nullptr;
    PageImpl* page = nullptr;
    CommandImpl* end = nullptr;
    ~TitleImpl() { release(movie); release(page); release(end); }
};
struct ProjectImpl : Impl {
    fs::path folder;
    bool avchd = false;
    std::vector<TitleImpl*> titles;
    CommandImpl* firstPlay = nullptr;
    unsigned topMenu = 0;
    ~ProjectImpl() { for (auto* title : titles) release(title); release(firstPlay); }
};

static int createProject(AS_String* folder, Handle* project, bool avchd) {
    REQUIRE_RUNNING;
    if (int error = createFolder(folder)) return error;
    auto* impl = new ProjectImpl();
    impl->folder = utf8(folder->chars);
    impl->avchd = avchd;
    put(project, impl);
    return OK;
}

extern "C" int AS_HDMV_CreateProject(AS_String* folder, void* id, Handle* project) {
    return createProject(folder, project, false);
}

extern "C" int AS_HDMV_CreateProjectAVCHD(AS_String* folder, Handle* project) {
    return createProject(folder, project, true);
}

// True for an MPEG transport stream: whole 188-byte packets, or 192-byte ones with a 4-byte header,
// each starting with the sync byte 0x47.
static bool isTransportStream(const fs::path& file, uintmax_t size) {
    for (unsigned packet : { 188u, 192u }) {
        if (size == 0 || size % packet) continue;
        std::ifstream in(file, std::ios::binary);
        bool synced = true;
        for (uintmax_t at = packet - 188; synced && at < size; at += packet) {
            in.seekg(at);
            synced = in.get() == 0x47;
        }
        if (synced) return true;
    }
    return false;
}

extern "C" int AS_HDMV_CreateMovie(Handle* project, AS_String* files, unsigned count, Handle* movie, int* asIs) {
    REQUIRE_RUNNING;
    if (!as<ProjectImpl>(project) || count == 0) return fail(INVALID_ARGUMENT);
    auto* impl = new MovieImpl();
    *asIs = 1;
    for (unsigned index = 0; index < count; index++) {
        fs::path file = utf8(files[index].chars);
        std::error_code error;
        uintmax_t size = fs::file_size(file, error);
        if (error || !fs::is_regular_file(file) || !std::ifstream(file, std::ios::binary)) {
            release(impl);
            return fail(STREAM_ERROR, file.string());
        }
        *asIs &= isTransportStream(file, size);
        impl->streams.push_back(file);
    }
    put(movie, impl);
    return OK;
}

extern "C" int AS_HDMV_CreateTitle(Handle* project, Handle* movie, Handle* title) {
    REQUIRE_RUNNING;
    auto* owner = as<ProjectImpl>(project);
    auto* played = as<MovieImpl>(movie);
    if (!owner || !played) return fail(INVALID_ARGUMENT);
    auto* impl = new TitleImpl();
    impl->number = (unsigned)owner->titles.size() + 1;
    retain(played);
    impl->movie = played;
    retain(impl);
    owner->titles.push_back(impl);
    put(title, impl);
    return OK;
}

extern "C" int AS_HDMV_CreatePage(Handle* title, Handle* page) {
    REQUIRE_RUNNING;
    auto* owner = as<TitleImpl>(title);
    if (!owner) return fail(INVALID_ARGUMENT);
    auto* impl = new PageImpl();
    retain(impl);
    release(owner->page);
    owner->page = impl;
    put(page, impl);
    return OK;
}

extern "C" int AS_HDMV_AddButton(Handle* page, AS_Point* at, AS_String* overlay) {
    REQUIRE_RUNNING;
    auto* impl = as<PageImpl>(page);
    if (!impl) return fail(INVALID_ARGUMENT);
    impl->buttons.push_back(Button { *at, utf8(overlay->chars) });
    return OK;
}

// A page fails when a button's overlay image can't be read.
extern "C" int AS_HDMV_CheckPage(Handle* page) {
    REQUIRE_RUNNING;
    auto* impl = as<PageImpl>(page);
    if (!impl) return fail(INVALID_ARGUMENT);
    for (auto& button : impl->buttons)
        if (!fs::is_regular_file(button.overlay) || !std::ifstream(button.overlay))
            return fail(IMAGE_ERROR, button.overlay);
    return OK;
}

// Fills an operand's payload with the title's number.
extern "C" int AS_Object_GetReference(Handle* object, unsigned char* payload) {
    auto* title = as<TitleImpl>(object);
    if (!title) return fail(INVALID_ARGUMENT);
    memcpy(payload, &title->number, sizeof title->number);
    return OK;
}

extern "C" int AS_HDMV_CreateCommand(Operand* operand, Handle* command) {
    REQUIRE_RUNNING;
    if (operand->kind != 11 && operand->kind != 0) return fail(INVALID_ARGUMENT, std::to_string(operand->kind));
    auto* impl = new CommandImpl();
    impl->kind = operand->kind;
    if (impl->kind == 11) memcpy(&impl->title, operand->payload, sizeof impl->title);
    put(command, impl);
    return OK;
}

static void keep(CommandImpl*& slot, CommandImpl* command) {
    retain(command);
    release(slot);
    slot = command;
}

// The owner is a project (its first play), a title (its end) or a page (its button `index`).
extern "C" int AS_HDMV_SetCommand(Handle* owner, unsigned index, Handle* command) {
    REQUIRE_RUNNING;
    auto* impl = as<CommandImpl>(command);
    if (!impl) return fail(INVALID_ARGUMENT);
    if (auto* project = as<ProjectImpl>(owner)) keep(project->firstPlay, impl);
    else if (auto* title = as<TitleImpl>(owner)) keep(title->end, impl);
    else if (auto* page = as<PageImpl>(owner); page && index < page->buttons.size()) keep(page->buttons[index].command, impl);
    else return fail(INVALID_ARGUMENT, std::to_string(index));
    return OK;
}

extern "C" int AS_HDMV_SetTopMenu(Handle* project, Handle* title) {
    REQUIRE_RUNNING;
    auto* owner = as<ProjectImpl>(project);
    auto* menu = as<TitleImpl>(title);
    if (!owner || !menu) return fail(INVALID_ARGUMENT);
    owner->topMenu = menu->number;
    return OK;
}

// --- write ---

typedef void (*MessageCallback)(void*, const char16_t*);
typedef void (*ProgressCallback)(void*, double, unsigned, unsigned);
typedef int (*CancelQuery)(void*);

static std::string jump(CommandImpl* command) {
    if (!command) return "none";
    return command->kind == 11 ? "jump title " + std::to_string(command->title) : "stop";
}

// Steps: 1 the capacity check, 2 the streams, 3 disc.txt, 4 the tray opened (when ejecting).
extern "C" int AS_HDMV_Write(Handle* project, Handle* device, AS_String* label, int videoSystem, int eject,
                             MessageCallback message, ProgressCallback progress, CancelQuery cancelled, void* context) {
    REQUIRE_RUNNING;
    auto* source = as<ProjectImpl>(project);
    auto* drive = as<DeviceImpl>(device);
    if (!source || !drive || !drive->selected) return fail(INVALID_ARGUMENT);
    unsigned steps = eject ? 4 : 3;
    auto say = [&](const std::string& text) { message(context, utf16(text).c_str()); };

    progress(context, 0.0, 1, steps);
    say("Checking the disc capacity");
    std::vector<std::pair<fs::path, std::string>> streams;  // source, name on the disc
    std::map<unsigned, std::vector<std::string>> names;      // by title
    uintmax_t total = 0;
    for (auto* title : source->titles)
        for (auto& file : title->movie->streams) {
            char name[32];
            snprintf(name, sizeof name, source->avchd ? "%05zu.MTS" : "%05zu.m2ts", streams.size() + 1);
            streams.push_back({ file, name });
            names[title->number].push_back(name);
            std::error_code error;
            total += fs::file_size(file, error);
            if (error) return fail(STREAM_ERROR, file.string());
        }
    uint64_t capacity = strtoull(drive->fact("capacity").c_str(), nullptr, 10);
    if (total > capacity)
        return fail(CAPACITY_ERROR, std::to_string(total) + " > " + std::to_string(capacity) + " bytes");
    progress(context, 1.0, 1, steps);

    fs::path target = drive->folder / "BDMV" / "STREAM";
    std::error_code error;
    fs::create_directories(target, error);
    if (error) return fail(HARDWARE_ERROR, target.string());
    for (size_t index = 0; index < streams.size(); index++) {
        if (cancelled(context)) return fail(CANCELLED);
        say("Writing " + streams[index].second);
        fs::copy_file(streams[index].first, target / streams[index].second, fs::copy_options::overwrite_existing, error);
        if (error) return fail(HARDWARE_ERROR, (target / streams[index].second).string());
        progress(context, double(index + 1) / streams.size(), 2, steps);
    }

    if (cancelled(context)) return fail(CANCELLED);
    say("Writing the disc index");
    std::ostringstream index;
    index << "format " << (source->avchd ? "AVCHD" : "BDMV") << "\n"
          << "label " << utf8(label->chars) << "\n"
          << "video " << (videoSystem == 0 ? "NTSC" : "PAL") << "\n";
    for (auto* title : source->titles) {
        index << "title " << title->number << (title->page ? " menu" : " movie");
        for (auto& name : names[title->number]) index << " " << name;
        index << " end " << jump(title->end) << "\n";
        if (title->page)
            for (size_t at = 0; at < title->page->buttons.size(); at++) {
                auto& button = title->page->buttons[at];
                index << "  button " << at + 1 << " at " << button.at.x << "," << button.at.y << " overlay "
                      << fs::path(button.overlay).filename().string() << " " << jump(button.command) << "\n";
            }
    }
    index << "first play " << jump(source->firstPlay) << "\n"
          << "top menu " << (source->topMenu ? "title " + std::to_string(source->topMenu) : "none") << "\n";
    std::ofstream out(drive->folder / "disc.txt");
    if (!(out << index.str()) || !out.flush()) return fail(HARDWARE_ERROR, (drive->folder / "disc.txt").string());
    progress(context, 1.0, 3, steps);

    if (eject) {
        say("Opening the tray");
        drive->facts["tray"] = "open";
        std::ofstream facts(drive->folder / "drive.txt");
        for (auto& fact : drive->facts) facts << fact.first << "=" << fact.second << "\n";
        if (!facts.flush()) return fail(HARDWARE_ERROR, (drive->folder / "drive.txt").string());
        progress(context, 1.0, 4, steps);
    }
    return OK;
}
