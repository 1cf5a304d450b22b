/*
 * Wraps a generic enumerator of string-keyed JsonData pairs so it can be used as a non-generic
 * IDictionaryEnumerator, passing MoveNext and Reset straight through and reading Key, Value and
 * Entry from the wrapped enumerator's current pair.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJsonStomt {
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator {

	private IEnumerator<KeyValuePair<string, JsonData>>
	    list_enumerator;

        public object Current {
            get { return Entry; }
        }

        public DictionaryEntry Entry {
            get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                // A new DictionaryEntry is built on every read, so Current hands out a boxed
                // DictionaryEntry rather than the underlying KeyValuePair.
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }

        public object Key {
            get { return list_enumerator.Current.Key; }
        }

        public object Value {
            get { return list_enumerator.Current.Value; }
        }


        public OrderedDictionaryEnumerator (
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }


        public bool MoveNext ()
        {
            return list_enumerator.MoveNext ();
        }

        public void Reset ()
        {
            // Reset is passed through unchanged, so it behaves however the wrapped enumerator
            // handles Reset.
            list_enumerator.Reset ();
        }
    }
}
