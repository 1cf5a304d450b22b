/*
 * Callbacks that convert a JSON input into a value, in typed or untyped form.
 */
namespace LitJsonStomt {
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal delegate object ImporterFunc(object input);
}
