/*
 * A reflected member, its type, and whether it is a field.
 */
using System.Reflection;

namespace LitJsonStomt {
    internal struct PropertyMetadata {
        public MemberInfo Info;
        public bool       IsField;
        public System.Type Type;
    }
}
