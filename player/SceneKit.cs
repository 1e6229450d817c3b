// The scene data that Unity's editor would hold: the builders' tools to make objects, wire serialized fields,
// and give every sprite, sound, font, renderer and text a script is given a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class SceneKit
    {
        /// <summary>A new object, optionally under a parent and inactive.</summary>
        public static GameObject Object(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>A new object holding one component.</summary>
        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
            => Object(name, parent, active).AddComponent<T>();

        /// <summary>Sets a serialized field, private ones too, as the scene file does.</summary>
        public static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>
        /// A sprite renderer that also writes the name of the sprite it shows as its text: no picture is drawn,
        /// so `show` reads cards and reels this way.
        /// </summary>
        public static SpriteRenderer Picture(string name, Transform parent = null, bool active = true)
        {
            var renderer = Add<SpriteRenderer>(name, parent, active);
            renderer.gameObject.AddComponent<TextMesh>();
            renderer.gameObject.AddComponent<PictureText>();
            return renderer;
        }

        sealed class PictureText : MonoBehaviour
        {
            void Update()
            {
                var renderer = GetComponent<SpriteRenderer>();
                GetComponent<TextMesh>().text = renderer.enabled && renderer.sprite != null ? renderer.sprite.name : "";
            }
        }

        /// <summary>The camera the scripts find as Camera.main.</summary>
        public static Camera Camera() => Add<Camera>("Main Camera");

        /// <summary>
        /// Gives each serialized field of the script that the scene has not set what Unity's deserializer gives:
        /// "" for a string, an empty list or array (or one of the length given), and for an engine object a blank
        /// placeholder named after the field. References to the project's own scripts stay as the builder set them.
        /// </summary>
        public static void Fill(MonoBehaviour script, params (string field, int length)[] lengths) => Fill(null, script, lengths);

        /// <summary>As Fill, with the placeholders made under a parent (a panel that hides them with it).</summary>
        public static void Fill(Transform parent, MonoBehaviour script, params (string field, int length)[] lengths)
        {
            under = parent;
            for (var t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                    var spec = lengths.Where(l => l.field == f.Name).Select(l => (int?)l.length).FirstOrDefault();
                    f.SetValue(script, Value(f.FieldType, f.GetValue(script), f.Name, spec));
                }
        }

        static object Value(Type type, object value, string name, int? length)
        {
            if (type == typeof(string)) return value ?? "";
            if (type.IsArray)
            {
                var element = type.GetElementType();
                var array = (Array)value;
                if (array == null || (length != null && array.Length != length))
                {
                    var made = Array.CreateInstance(element, length ?? 0);
                    if (array != null) Array.Copy(array, made, Math.Min(array.Length, made.Length));
                    array = made;
                }
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Value(element, array.GetValue(i), name + "_" + i, null), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)(value ?? Activator.CreateInstance(type));
                var element = type.GetGenericArguments()[0];
                while (length != null && list.Count < length) list.Add(null);
                for (int i = 0; i < list.Count; i++) list[i] = Value(element, list[i], name + "_" + i, null);
                return list;
            }
            if (value != null || !typeof(UnityEngine.Object).IsAssignableFrom(type) || type.Assembly != typeof(GameObject).Assembly || type.IsAbstract) return value;
            return Blank(type, name);
        }

        static Transform under;

        /// <summary>A blank engine object of that type: nothing to draw or play, just its name.</summary>
        public static UnityEngine.Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return Object(name, under);
            if (type == typeof(Transform)) return Object(name, under).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var component = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Object(name, under), null);
                if (component is Animation animation) animation.clip = new AnimationClip { name = name };
                return component;
            }
            var asset = (UnityEngine.Object)Activator.CreateInstance(type, type == typeof(TextAsset) ? new object[] { "" } : null);
            asset.name = name;
            if (asset is Font font) font.material = new Material { name = name };
            return asset;
        }
    }
}
