/*
 * Names the nesting states of a JSON writer, from Pending to Closed.
 */
using System;

namespace Jayrock.Json
{
    [Serializable]
    public enum JsonWriterBracket
    {
        Pending,
        Array,
        Object,
        Member,
        Closed
    }
}
