/*
 * Callbacks that write an object to a JsonWriter, in typed or untyped form.
 */
namespace LitJsonStomt {
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
