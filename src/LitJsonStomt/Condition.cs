/*
 * Internal JSON parse states: inside an array or object, at a property, or at a value.
 */
namespace LitJsonStomt {
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
