using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>Small helpers the scene builders use to make objects and fill inspector fields.</summary>
    public static class Build
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A new active GameObject; under a parent it sits at the parent's origin with local scale 1.</summary>
        public static GameObject Obj(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

        /// <summary>Sets an instance field (private ones and base classes' too); a Type target sets a static field.
        /// Numbers and enum names are converted to the field's type.</summary>
        public static void Set(object target, string field, object value)
        {
            FieldInfo f = Field(target, field);
            Type t = f.FieldType;
            if (value != null && !t.IsInstanceOfType(value))
            {
                if (t.IsEnum) value = value is string s ? Enum.Parse(t, s, true) : Enum.ToObject(t, value);
                else if (value is IConvertible && t.IsPrimitive) value = Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            }
            f.SetValue(target is Type ? null : target, value);
        }

        public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target is Type ? null : target);

        static FieldInfo Field(object target, string field)
        {
            Type start = target as Type ?? target.GetType();
            BindingFlags flags = target is Type ? BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly : Fields;
            for (Type t = start; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, flags);
                if (f != null) return f;
            }
            throw new MissingFieldException(start.Name, field);
        }

        /// <summary>count new children of parent named name0..name{count-1}, each with a T.</summary>
        public static T[] Widgets<T>(Transform parent, string name, int count) where T : Component
        {
            T[] r = new T[count];
            for (int i = 0; i < count; i++) r[i] = Add<T>(Obj(name + i, parent));
            return r;
        }

        /// <summary>Fills each still-null inspector field of c (public and not [NonSerialized] or [HideInInspector],
        /// or [SerializeField]) whose type is a MonoBehaviour: a widget (gui_*, in_joystick) gets a new child object
        /// named after the field; any other type gets the scene's instance, if there is one.
        /// Transforms, renderers, arrays and fields already set are left to the scene code.</summary>
        public static void Wire(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    Type ft = f.FieldType;
                    bool shown = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsDefined(typeof(HideInInspector), true);
                    if (!(shown || f.IsDefined(typeof(SerializeField), true)) || !typeof(MonoBehaviour).IsAssignableFrom(ft)) continue;
                    if ((Object)f.GetValue(c) != null) continue;
                    if (ft.Name.StartsWith("gui_") || ft.Name == "in_joystick") f.SetValue(c, Obj(f.Name, c.transform).AddComponent(ft));
                    else
                    {
                        Object found = Object.FindObjectOfType(ft);
                        if (found != null) f.SetValue(c, found);
                    }
                }
        }

        /// <summary>Placeholder item/hair/head model: an empty object with children "root" and "collider",
        /// each with a MeshRenderer, registered as a prefab (not in the scene).</summary>
        public static Transform Model(string name)
        {
            GameObject go = Obj(name);
            Add<MeshRenderer>(Obj("root", go.transform));
            Add<MeshRenderer>(Obj("collider", go.transform));
            Host.Prefab(go);
            return go.transform;
        }
    }
}
