/*
 * Delegate that supplies an IJsonWrapper and takes no arguments.
 */
namespace LitJsonStomt {
    public delegate IJsonWrapper WrapperFactory();
}
