// Stand-in for UnityEngine.JsonUtility on System.Text.Json: the fields Unity serializes (public or [SerializeField]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using StandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            // Any type is built here, Object subclasses included, while Unity's FromJson throws an
            // ArgumentException for MonoBehaviour and ScriptableObject types and needs
            // FromJsonOverwrite for them.
            object target = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, target);
            return target;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            // JSON whose top level is not an object, such as an array, becomes null here and
            // leaves the target unchanged, whereas Unity throws an ArgumentException.
            ReadInto(JsonNode.Parse(json) as JsonObject, objectToOverwrite);
        }

        static JsonNode Write(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case Object o: return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            }
            if (value.GetType().IsPrimitive) return JsonValue.Create(Convert.ToInt64(value));
            if (value is IList list)
            {
                var array = new JsonArray();
                foreach (object item in list) array.Add(Write(item));
                return array;
            }
            var obj = new JsonObject();
            foreach (FieldInfo f in Cloner.SerializedFields(value.GetType())) obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }

        static void ReadInto(JsonObject json, object target)
        {
            if (json == null) return;
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
                if (json.TryGetPropertyValue(f.Name, out JsonNode node) && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(target, Read(node, f.FieldType, f.GetValue(target)));
        }

        static object Read(JsonNode node, Type type, object existing)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<JsonElement>().ToString();
            if (type == typeof(bool)) return node.GetValue<JsonElement>().GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<JsonElement>().GetInt64());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<JsonElement>().GetDouble(), type, CultureInfo.InvariantCulture);
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (JsonNode item in node.AsArray()) items.Add(Read(item, element, null));
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object target = existing ?? Activator.CreateInstance(type, true);
            ReadInto(node as JsonObject, target);
            return target;
        }
    }
}
