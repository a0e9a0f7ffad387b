// Stand-in for the engine (Unity): Instantiate, which copies a whole object tree with its components' field values.
#pragma warning disable SYSLIB0050 // IsNotSerialized and TypeAttributes.Serializable mark what the engine copies
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 pos, Quaternion rot, bool worldSpace = false)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // An asset (material, texture, clip): a copy with the same fields.
                var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                var map0 = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                for (var t = original.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields)) f.SetValue(copy, f.GetValue(original));
                copy.NewId();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Vector3 worldPos = src.transform.position;
            Quaternion worldRot = src.transform.rotation;
            GameObject root = CopyTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component c && kv.Value is Component d)
                {
                    CopyFields(c, d, c.GetType(), typeof(Object), map, 0);
                    try { d.AfterClone(c); } catch (Exception e) { Engine.Report(e); }
                }
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.transform.parentTr = parent;
                parent.children.Add(root.transform);
            }
            if (hasPose) { root.transform.position = pos; root.transform.rotation = rot; }
            else if (parent == null || worldSpace) { root.transform.position = worldPos; root.transform.rotation = worldRot; }
            if (root.activeInHierarchy) Engine.Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var d = Engine.CreateComponent(c.GetType(), go);
                if (d != null) map[c] = d;
            }
            foreach (var child in src.transform.children.ToArray())
            {
                if (child.destroyed) continue;
                var cg = CopyTree(child.gameObject, map);
                cg.transform.parentTr = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Type type, Type stopAt, Dictionary<object, object> map, int depth)
        {
            for (var t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    // Private fields without SerializeField are copied here as well, unlike Unity,
                    // whose Instantiate copies only serialized fields and leaves the rest as the
                    // clone's own initializers set them; only NonSerialized fields, constants and
                    // readonly fields declared in the engine's assembly are skipped.
                    if (f.IsNotSerialized || f.IsLiteral || f.IsInitOnly && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                    object v = f.GetValue(src);
                    if (Copy(v, map, depth, out object nv)) f.SetValue(dst, nv);
                }
        }

        // Returns false when the destination should keep its own (constructor-made) value.
        static bool Copy(object v, Dictionary<object, object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            // Delegate fields are carried into the clone here, rebound to the copied target when
            // the delegate has one target and that target was copied, unlike Unity, which does not
            // serialize plain C# delegates and leaves them as the clone's constructor made them.
            if (v is Delegate d)
            {
                if (d.Target != null && map.TryGetValue(d.Target, out var target) && d.GetInvocationList().Length == 1)
                    result = Delegate.CreateDelegate(d.GetType(), target, d.Method, false) ?? d;
                return true;
            }
            Type t = v.GetType();
            if (t.IsValueType) return true;
            if (depth > 8) return true;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { Copy(a.GetValue(i), map, depth + 1, out object e); na.SetValue(e, i); }
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { Copy(e, map, depth + 1, out object ne); nl.Add(ne); }
                result = nl;
                return true;
            }
            // Plain [Serializable] classes of the game are copied deeply, as the engine does; other objects stay the clone's own.
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && t.Namespace?.StartsWith("System") != true)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, t, null, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
