/*
 * Wraps a typed enumerator of string-to-JsonData pairs so it can be read through the non-generic
 * IDictionaryEnumerator interface, and also holds a plain state record with counters and flags for
 * a writer.
 */
using System.Collections;
using System.Collections.Generic;

namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;


        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }

        public object Current {
            get { return Entry; }
        }

        /// <summary>
        /// Builds a fresh DictionaryEntry from the wrapped pair on every read, and Current returns
        /// it boxed, so MoveNext must be called first.
        /// </summary>
        public DictionaryEntry Entry {
            get {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }

        public object Key {
            get { return list_enumerator.Current.Key; }
        }

        public object Value {
            get { return list_enumerator.Current.Value; }
        }


        public bool MoveNext()
        {
            return list_enumerator.MoveNext();
        }

        /// <summary>
        /// Passes straight through, so whether resetting works depends on the wrapped enumerator.
        /// </summary>
        public void Reset()
        {
            list_enumerator.Reset();
        }
    }

    internal class WriterContext
    {
        public int Count;
        public bool InArray;
        public bool InObject;
        public bool ExpectingValue;
        public int Padding;
    }
}
