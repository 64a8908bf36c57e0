/*
 * Exporters write an object to a JsonWriter; importers convert one input value to another; generic
 * forms are public.
 */
using System;

namespace LitJson
{
    internal delegate void ExporterFunc (Object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);

    internal delegate Object ImporterFunc (Object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
