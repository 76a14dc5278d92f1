// Plain stand-in for Unity's JsonUtility: public and [SerializeField] fields, nested [Serializable]
// classes, lists and arrays; properties, dictionaries and non-serialized fields are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>
    /// Serialises by reflection into System.Text.Json nodes. Fields gathers the serialisable
    /// fields, starting from the base class, and Write and Read recurse through lists, arrays and
    /// nested objects. References to Object are written as instanceID entries and skipped on
    /// reading. FromJsonOverwrite fills nested objects that already exist in place instead of
    /// replacing them.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            JsonNode node = Write(obj, obj.GetType());
            // A MonoBehaviour or ScriptableObject given itself is written field by field, as Unity does.
            if (obj is Object)
            {
                var fields = new JsonObject();
                foreach (FieldInfo f in Fields(obj.GetType())) fields[f.Name] = Write(f.GetValue(obj), f.FieldType);
                node = fields;
            }
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            Fill(objectToOverwrite, JsonNode.Parse(json) as JsonObject);
        }

        // Types without a parameterless constructor are made without running one, as Unity does.
        internal static object New(Type type) =>
            type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!ObjectCloner.IsSerializableType(f.FieldType)) continue;
                    yield return f;
                }
            }
        }

        // Unity's serializer leaves no serialized string, array, list or [Serializable] object null.
        internal static void FillSerializedDefaults(object target, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsValueType || typeof(Object).IsAssignableFrom(t)) continue;
                // An object already set by an initialiser gets its own fields filled too.
                object value = f.GetValue(target) ?? (t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t));
                if (!t.IsArray && !IsList(t) && t != typeof(string)) FillSerializedDefaults(value, depth + 1);
                f.SetValue(target, value);
            }
        }

        static JsonNode Write(object value, Type type)
        {
            if (value == null)
            {
                if (type == typeof(string)) return JsonValue.Create("");
                if (type.IsArray || IsList(type)) return new JsonArray();
                if (typeof(Object).IsAssignableFrom(type)) return new JsonObject { ["instanceID"] = 0 };
                value = New(type);
            }
            switch (value)
            {
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when type.IsPrimitive: return JsonValue.Create(Convert.ToInt64(c));
                case Object o: return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            }
            if (value is IList list)
            {
                var array = new JsonArray();
                Type element = ElementType(type);
                foreach (object item in list) array.Add(Write(item, element));
                return array;
            }
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType())) obj[f.Name] = Write(f.GetValue(value), f.FieldType);
            return obj;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        static void Fill(object target, JsonObject json)
        {
            if (json == null) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!json.TryGetPropertyValue(f.Name, out JsonNode node)) continue;
                if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(target, Read(node, f.FieldType, f.GetValue(target)));
            }
        }

        static object Read(JsonNode node, Type type, object existing)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum) return Enum.ToObject(type, (long)node.GetValue<double>());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type, CultureInfo.InvariantCulture);
            if (type.IsArray || IsList(type))
            {
                Type element = ElementType(type);
                var items = new List<object>();
                foreach (JsonNode item in node.AsArray()) items.Add(Read(item, element, null));
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object target = existing ?? New(type);
            Fill(target, node as JsonObject);
            return target;
        }
    }
}
